namespace Domain;

/// <summary>
/// A file attached to a request; the content is stored in Attachment.
/// </summary>
public class UserApplicationAttachment
{
    public int Id { get; set; }
    public string FileName { get; set; }
    public string? Description { get; set; }
    public DateTime CreatedDate { get; set; } = DateTime.Now;
    public string? CreatedBy { get; set; }

    public int AttachmentId { get; set; }
    public Attachment Attachment { get; set; }

    public int? UserApplicationId { get; set; }
    public UserApplication? UserApplication { get; set; }
}
