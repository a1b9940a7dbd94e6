/*
 * Renames a file manager directory configuration for the current user's company and applies the
 * new name to the matching folders and stored paths. Handle stores the command in Request, which
 * the private helpers read, so it must be set before they run. The configuration tree is loaded
 * and linked in memory, and the directory's slash-separated path is built by walking up its
 * parents. Folders on that path are then renamed and paths beneath it are rewritten, and one
 * SaveChangesAsync persists all of it.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.FileManagerDirectoryConfigurations.Commands.UpdateFileManagerDirectory;

public sealed class UpdateFileManagerDirectoryCommandHandler : IRequestHandler<UpdateFileManagerDirectoryCommand>
{
    private IAppDbContext _context;
    private ICurrentUserService _currentUserService;

    public UpdateFileManagerDirectoryCommandHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    /// <summary>
    /// Set at the start of Handle. GetFileManagerDirStructure and
    /// UpdateAllPathsInFileManagersAndSaveChangesAsync read Id and Name from it.
    /// </summary>
    private UpdateFileManagerDirectoryCommand Request { get; set; } = null!;
    
    public async Task Handle(UpdateFileManagerDirectoryCommand request, CancellationToken cancellationToken)
    {
        Request = request;

        var trimmedName = request.Name.Trim();

        var configurationToUpdate = await GetFileManagerDirStructure(cancellationToken);

        // Null when no configuration has the requested Id, or when it belongs to a company other
        // than the current user's.
        if (configurationToUpdate == null)
        {
            throw new NotFoundException(nameof(configurationToUpdate), request.Id);
        }

        var path = CreatePathFromDirConfiguration(configurationToUpdate);

        var companyId = configurationToUpdate.CompanyId;

        var fileManagerFoldersToUpdate = 
            await FindFileManagerFoldersToUpdate(path, companyId, cancellationToken);

        foreach (var f in fileManagerFoldersToUpdate)
            f.Name = trimmedName;

        configurationToUpdate.Name = trimmedName;
        
        await UpdateAllPathsInFileManagersAndSaveChangesAsync(path, companyId, cancellationToken);
    }

    /// <summary>
    /// Walks from the given node up to the root, prepending each name and a slash before every name
    /// that has a parent; for C under B under root A it yields "A/B/C". Requires a non-null
    /// configuration whose Parent chain is already linked.
    /// </summary>
    private static string CreatePathFromDirConfiguration(FileManagerDirectoryConfiguration? configuration)
    {
        var path = string.Empty;

        do
        {
            path = path.Insert(0, configuration!.Name);
            if (configuration.Parent is not null)
            {
                path = path.Insert(0, "/");
            }

            configuration = configuration.Parent;
        } while (configuration is not null);

        return path;
    }

    /// <summary>
    /// Loads every configuration and sets each Parent from the same array, so
    /// CreatePathFromDirConfiguration can walk parent chains in memory without further queries.
    /// </summary>
    private async Task<FileManagerDirectoryConfiguration> GetFileManagerDirStructure(CancellationToken cancellationToken)
    {
        var dirConfigurations = 
            await _context.FileManagerDirectoryConfigurations.ToArrayAsync(cancellationToken);

        foreach (var configuration in dirConfigurations)
        {
            if (configuration.ParentId.HasValue)
            {
                configuration.Parent = dirConfigurations
                    .FirstOrDefault(x => x.Id == configuration.ParentId);
            }
        }
        
        return dirConfigurations.FirstOrDefault(x => x.Id == Request.Id && x.CompanyId == _currentUserService.CompanyId);
    }

    /// <summary>
    /// Starts with root folders named after the first path element. For each later element it keeps
    /// folders with that name whose parent was kept on the previous step, so only folders at the
    /// exact path remain. The filtering runs when ToArray is called.
    /// </summary>
    private async Task<FileManager[]> FindFileManagerFoldersToUpdate(string path, Guid companyId, CancellationToken cancellationToken)
    {
        var allNecessaryFileManagerFolders = 
            await _context.FileManagers
                .Include(x => x.Parent)
                .Where(x => x.FileId == null && x.CompanyId == companyId)
                .ToArrayAsync(cancellationToken);

        var pathElements = path.Split("/");

        var foundFolders = allNecessaryFileManagerFolders
            .Where(x => x.Name == pathElements.FirstOrDefault() && !x.ParentId.HasValue);

        foreach (var pathElement in pathElements.Skip(1))
        {
            var folderIds = foundFolders.Select(x => x.Id);

            foundFolders = allNecessaryFileManagerFolders
                .Where(x => 
                {
                    if (x.Name == pathElement && x.ParentId.HasValue)
                    {
                        return folderIds.Contains(x.ParentId.Value);
                    }

                    return false;
                });
        }
        
        return foundFolders.ToArray();
    }

    private async Task UpdateAllPathsInFileManagersAndSaveChangesAsync(string oldPath, Guid companyId, CancellationToken cancellationToken)
    {
        // For oldPath "A/B/C" and name "D" the new path is "A/B/D"; a root directory "A" has no
        // separator and becomes just "D".
        var lastSeparatorIndex = oldPath.LastIndexOf('/');
        var newPath = (lastSeparatorIndex < 0 ? string.Empty : oldPath[..lastSeparatorIndex] + "/") + Request.Name.Trim();
        // The trailing slash limits the match to entries beneath the directory, so a sibling such
        // as "A/B/CC" is not picked up.
        var oldPathWithSeparator = oldPath + "/";
        
        var managersContainingOldPath = await _context.FileManagers
            .Where(x => x.Path.StartsWith(oldPathWithSeparator) &&
                        x.CompanyId == companyId)
            .ToArrayAsync(cancellationToken);

        foreach (var pathContainingOldPath in managersContainingOldPath)
        {
            // Replaces only the leading oldPath, so "A/B/C/x" becomes "A/B/D/x".
            pathContainingOldPath.Path = newPath + pathContainingOldPath.Path.Substring(oldPath.Length);
        }

        await _context.SaveChangesAsync(cancellationToken);
    }
}
