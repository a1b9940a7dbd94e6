/*
 * Reacts to a deleted directory configuration by marking the current company's matching folders as
 * deleted and unlinking attachment definitions that point at the directory's name. The query first
 * narrows folders by name, company and parent name, or by being a root. The directory's full chain
 * of parent names is then checked in memory.
 */
using Application.Abstractions;
using Domain.FileManagerDirectory;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.FileManagerDirectoryConfigurations.EventHandlers;

public class FileManagerDirectoryDeletedEventHandler : INotificationHandler<FileManagerDirectoryDeleted>
{
    private readonly ILogger<FileManagerDirectoryDeletedEventHandler> _logger;
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public FileManagerDirectoryDeletedEventHandler(ILogger<FileManagerDirectoryDeletedEventHandler> logger,
        IAppDbContext context, ICurrentUserService currentUserService)
    {
        _logger = logger;
        _context = context;
        _currentUserService = currentUserService;
    }
    
    public async Task Handle(FileManagerDirectoryDeleted notification, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Domain Event: {DomainEvent}", notification.GetType().Name);

        var companyId = _currentUserService.CompanyId;

        // Without a company id there is nothing to scope the changes to, so the handler returns
        // without changing anything.
        if (companyId == null)
        {
            return;  
        }
                
        var fileManager = _context.FileManagers
            .Include(x => x.Parent)
            .Where(x => x.Name == notification.DirectoryConfiguration.Name &&
                        x.CompanyId == companyId.Value);
        
        // Compares only the immediate parent's name; deeper ancestors are checked by SameBranch
        // after the loads below.
        fileManager = notification.DirectoryConfiguration.Parent is not null ? 
            fileManager.Where(x => x.Parent.Name == notification.DirectoryConfiguration.Parent.Name) :
            fileManager.Where(x => x.ParentId == null);
        
        var foundFileManagers = await fileManager.ToListAsync(cancellationToken);

        // The company's folders and directories are loaded so that each one is linked to its whole
        // chain of parents; only folders on the deleted directory's own branch are marked.
        await _context.FileManagers.Where(x => x.CompanyId == companyId.Value && x.FileId == null).LoadAsync(cancellationToken);
        await _context.FileManagerDirectoryConfigurations.Where(x => x.CompanyId == companyId.Value).LoadAsync(cancellationToken);
        
        foreach (var fileManagerEntity in foundFileManagers.Where(x => SameBranch(x.Parent, notification.DirectoryConfiguration.Parent)))
        {
            fileManagerEntity.Deleted = true;
        }

        var attachmentDefinition = await _context.AttachmentDefinitions
            .Where(x => x.Application.Category.CompanyId == companyId.Value &&
                        x.CloudDir == notification.DirectoryConfiguration.Name)
            .ToListAsync(cancellationToken);
        
        // Clearing CloudDir detaches each definition from the removed directory's name.
        foreach (var attachmentDefinitionEntity in attachmentDefinition)
        {
            attachmentDefinitionEntity.CloudDir = null;
        }
    }

    /// <summary>
    /// Recursively compares names up both chains and is true only when both chains reach the root
    /// at the same step. A folder whose parents are X/Y matches a directory under X/Y, but not one
    /// under Z/X/Y.
    /// </summary>
    private static bool SameBranch(Domain.FileManager? folder, Domain.FileManagerDirectoryConfiguration? directory) =>
        directory is null ? folder is null : folder is not null && folder.Name == directory.Name && SameBranch(folder.Parent, directory.Parent);
}
