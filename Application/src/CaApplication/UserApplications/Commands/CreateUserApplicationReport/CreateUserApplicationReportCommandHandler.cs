using Application.Abstractions;
using Application.Core;
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.CreateUserApplicationReport;

/// <summary>
/// The repository's upload checks that the user sees the application and that its type takes the
/// file's attachment definition (named "definitionId|file name").
/// </summary>
public class CreateUserApplicationReportCommandHandler(ICurrentUserService currentUserService, IRepositoryWrapper repository)
    : IRequestHandler<CreateUserApplicationReportCommand>
{
    public async Task Handle(CreateUserApplicationReportCommand request, CancellationToken cancellationToken)
    {
        var (companyId, userId) = currentUserService.GetCompanyAndUserIdOrThrow();

        if (request.File == null)
            throw new InvalidOperationException("No report file was sent");

        await repository.UserApplication.UploadAttachment(request.File, request.UserApplicationId, companyId, userId);
    }
}
