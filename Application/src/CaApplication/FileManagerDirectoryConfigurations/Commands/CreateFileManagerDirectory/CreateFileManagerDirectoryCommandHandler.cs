/*
 * Creates a directory configuration for the current company, or revives a soft-deleted one with
 * the same name and parent. It may also revive a matching deleted file manager entry, and it
 * returns the configuration's id.
 */
using Application.Abstractions;
using Application.Core.Exceptions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.FileManagerDirectoryConfigurations.Commands.CreateFileManagerDirectory;

public class CreateFileManagerDirectoryCommandHandler : IRequestHandler<CreateFileManagerDirectoryCommand, int?>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public CreateFileManagerDirectoryCommandHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<int?> Handle(CreateFileManagerDirectoryCommand request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.CompanyId!.Value;
        var existingDirectoryConfig = await _context.FileManagerDirectoryConfigurations
            .Include(x => x.Parent)
            .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.ParentId == request.ParentId && x.Name == request.Name, cancellationToken);

        var query = _context.FileManagers
            .Include(x => x.Parent)
            .Where(x => x.Name == request.Name)
            .Where(x => x.CompanyId == companyId);

        // The file manager entry is matched by the parent name of the found configuration. With no
        // configuration, or a configuration without a parent, it is matched at root level.
        query = existingDirectoryConfig?.Parent != null ? query.Where(x => x.Parent.Name == existingDirectoryConfig.Parent.Name) : query.Where(x => x.ParentId == null);

        var existingDirectory = await query.FirstOrDefaultAsync(cancellationToken);

        // A live configuration with the same name under the same parent is an error. A deleted one
        // falls through to be revived.
        if (existingDirectoryConfig != null && existingDirectoryConfig.Deleted == false)
        {
            throw new SepException("Folder już istnieje");
        }

        var entity = new Domain.FileManagerDirectoryConfiguration
        {
            Name = request.Name,
            ParentId = request.ParentId,
            CompanyId = companyId
        };

        // When a configuration already exists, the new entity is built but never added, and its id
        // is not returned.
        if (existingDirectoryConfig == null)
        {
            _context.FileManagerDirectoryConfigurations.Add(entity);
        }

        // For example, ParentId 5 with no existing configuration leaves a deleted entry alone. At
        // root, or when a configuration exists, the entry is undeleted.
        if (existingDirectory?.Deleted == true && (existingDirectoryConfig != null || request.ParentId == null))
        {
            existingDirectory.Deleted = false;
        }

        if (existingDirectoryConfig?.Deleted == true)
        {
            existingDirectoryConfig.Deleted = false;
        }

        await _context.SaveChangesAsync(cancellationToken);

        return existingDirectoryConfig?.Id ?? entity.Id;
    }
}
