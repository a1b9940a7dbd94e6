/*
 * Cached attachment record holding its own id, the attachment id, the file name and the creation
 * time.
 */
namespace Application.Core.Repositories.Calendar;

public class UserApplicationAttachmentCacheModel
{
    public int Id { get; set; }
    public string FileName { get; set; }
    public DateTime CreatedDate { get; set; }
    public int AttachmentId { get; set; }
}
