/*
 * Describes one file-manager entry for display: its ids, history, type, creator, name, timestamps,
 * parent, favourite flag, size and download permission.
 */
using Application.Controllers.Resources;
using Domain.Common;

namespace Application.Controllers.ViewModels;

public class FileManagerView
{
    public int Id { get; set; }
    /// <summary>
    /// FileId and ParentId are nullable, so an entry can exist without a file or without a parent.
    /// </summary>
    public int? FileId { get; set; }
    public IEnumerable<FileHistoryDto> Histories { get; set; }
    public bool Opened { get; set; }
    public string Type { get; set; }
    public string CreatedByUser { get; set; }
    public string Name { get; set; }
    public UnixTimestamp CreatedDate { get; set; }
    public UnixTimestamp LastUpdated { get; set; }
    public int? ParentId { get; set; }
    public bool Favourite { get; set; }
    public long Size { get; set; }
    public bool CanDownload { get; set; }
}
