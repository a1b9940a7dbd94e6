/*
 * A file or folder entry in a listing, where folders derive their Badge from the files beneath
 * them.
 */
using Domain.Common;
using System.Collections.Generic;
using System.Linq;

namespace Application.Controllers.Resources;


public class FilesResource
{
    public int Id { get; set; }
    public string Name { get; set; }
    public long Size { get; set; }
    public UnixTimestamp LastUpdated { get; set; }
    public int? FileId { get; set; }
    public int? ParentId { get; set; }
    public bool Favourite { get; set; }

    public int Badge { get; set; }

    public bool Folder { get; set; }


    /// <summary>
    /// Only folders are changed; a file keeps whatever Badge it was given.
    /// </summary>
    public void SetBadges(List<FilesResource> allItems)
    {
        if (Folder)
        {
            Badge = CalculateClosedFiles(Id, allItems);
        }
    }

    /// <summary>
    /// Counts files with Badge 1 directly under parentId, then recurses into children whose FileId
    /// is null, treating them as subfolders. For example, a folder holding one such file plus a
    /// subfolder holding two gives 3. Because file badges are read, not written, calling order
    /// across folders does not change the result.
    /// </summary>
    private static int CalculateClosedFiles(int parentId, List<FilesResource> allItems)
    {
        int count = allItems.Count(x => x.ParentId == parentId && x.Badge == 1 && !x.Folder);

        foreach (var folder in allItems.Where(x => x.ParentId == parentId && x.FileId == null))
        {
            count += CalculateClosedFiles(folder.Id, allItems);
        }
        return count;
    }
}
