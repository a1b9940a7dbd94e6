/*
 * Soft-deletes one directory configuration of the current company. It sets the Deleted flag and
 * records a deleted domain event on the entity before a single save.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.FileManagerDirectoryConfigurations.Commands.DeleteFileManagerDirectory;

public class DeleteFileManagerDirectoryCommandHandler : IRequestHandler<DeleteFileManagerDirectoryCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public DeleteFileManagerDirectoryCommandHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task Handle(DeleteFileManagerDirectoryCommand request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.CompanyId!.Value;
        var directory = await _context.FileManagerDirectoryConfigurations
            .Include(x => x.Parent)
            .FirstOrDefaultAsync(x => x.Id == request.Id && x.CompanyId == companyId, cancellationToken);

        // An id that belongs to another company is reported as not found, the same as an unknown
        // id.
        if (directory == null)
        {
            throw new NotFoundException(nameof(Domain.FileManagerDirectoryConfiguration), request.Id);
        }

        // The row stays in the table, so the create handler can later find it by name and parent
        // and revive it.
        directory.Deleted = true;
        directory.AddDomainEvent(new Domain.FileManagerDirectory.FileManagerDirectoryDeleted(directory));

        await _context.SaveChangesAsync(cancellationToken);
    }
}
