/*
 * Creates a file entry by packing the command's bytes, size, type and file name into a
 * CreateFileResource marked as DeclarationType.AnyFile and passing it to the cloud repository's
 * ImportDeclarations. The current user's company scopes the import, and the request's UserId
 * becomes the only recipient.
 */
using Application.Abstractions;
using Application.Core.Repositories.File;
using MediatR;

namespace Application.CaApplication.FileManagers.Commands.CreateFileManagerFile;

public class CreateFileManagerFileCommand : IRequest
{
    public string? Path { get; set; }
    public string UserId { get; set; } = null!;
    public long Size { get; set; }
    public byte[]? Bytes { get; set; }
    public string? Type { get; set; }
    public string? FileName { get; set; }
    public string? CreatedBy { get; set; }
}

public class CreateFileManagerFileCommandHandler(
    ICloudRepository cloudRepository,
    ICurrentUserService currentUserService) : IRequestHandler<CreateFileManagerFileCommand>

{
    public async Task Handle(CreateFileManagerFileCommand request, CancellationToken cancellationToken)
    {
        var createFile = new CreateFileResource
        {
            Bytes = request.Bytes,
            Size = request.Size,
            Type = request.Type,
            DeclarationType = DeclarationType.AnyFile,
            FileName = request.FileName
        };

        // CompanyId!.Value throws if the current user has no company. The file and the user id are
        // each wrapped in a one-element collection because ImportDeclarations takes lists of both.
        await cloudRepository.ImportDeclarations(currentUserService.CompanyId!.Value, request.CreatedBy, request.Path,
            [createFile],
            [request.UserId]);
    }
}
