/*
 * Returns the current company's non-deleted directory configurations as a tree, with each node
 * carrying its slash-joined path from the root. The flat list is loaded once without tracking. The
 * tree is then built in memory, starting from entries with no parent and recursing through a local
 * function. CompanyId must be present, because reading Value on a null nullable throws
 * InvalidOperationException. An entry is reachable only through its ancestors, so children of a
 * deleted or missing parent never appear.
 */
using Application.Abstractions;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.FileManagerDirectoryConfigurations.Queries.GetFileManagerDirectories;

/// <summary>
/// Tree node whose Path joins the ancestor names, e.g. "Root/Docs"; Children starts empty so nodes
/// can be appended directly.
/// </summary>
public class FileManagerDirectoryBrief
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Path { get; set; }
    public List<FileManagerDirectoryBrief> Children { get; set; } = new();
}
public class GetFileManagerDirectoryQueryHandler : IRequestHandler<GetFileManagerDirectoryQuery, ICollection<FileManagerDirectoryBrief>>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public GetFileManagerDirectoryQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<ICollection<FileManagerDirectoryBrief>> Handle(GetFileManagerDirectoryQuery request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.CompanyId!.Value;

        var directories = await _context.FileManagerDirectoryConfigurations.AsNoTracking()
            .Where(x => x.CompanyId == companyId && !x.Deleted)
            .ToListAsync(cancellationToken);

        var separator = "/";
        var foldersTree = new List<FileManagerDirectoryBrief>();
        
        foreach (var x in directories.Where(x => !x.ParentId.HasValue))
        {
            var folder = new FileManagerDirectoryBrief
            {
                Id = x.Id,
                Name = x.Name,
                Path = x.Name
            };
            
            FillFolderTree(folder);
            foldersTree.Add(folder);
        }
        
        return foldersTree;

        // Gives each child of directory a path built from the parent's Path, e.g. "Root" plus
        // "Docs" gives "Root/Docs". Each child is filled recursively before it is added, so the
        // whole subtree is complete when the call returns.
        void FillFolderTree(FileManagerDirectoryBrief directory)
        {
            foreach (var folder in directories.Where(x => x.ParentId == directory.Id)
                         .Select(x => new FileManagerDirectoryBrief
                         {
                             Id = x.Id,
                             Name = x.Name,
                             Path = $"{directory.Path}{separator}{x.Name}"
                         })
                         .ToList())
            {
                FillFolderTree(folder);
                directory.Children.Add(folder);
            }
        }
    }
}
