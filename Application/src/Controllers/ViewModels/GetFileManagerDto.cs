/*
 * Lists a file-manager entry's id, name, size, last update, optional file and parent ids,
 * favourite flag and an integer Badge.
 */
using Domain.Common;

namespace Application.Controllers.ViewModels;

public class GetFileManagerDto
{
    public int Id { get; set; }
    public string Name { get; set; }
    public long Size { get; set; }
    public UnixTimestamp LastUpdated { get; set; }
    public int? FileId { get; set; }
    public int? ParentId { get; set; }
    public bool Favourite { get; set; }
    public int Badge { get; set; }
}
