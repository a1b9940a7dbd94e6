namespace Domain;

/// <summary>
/// A file attached to one HR value of a request; the content is stored in Attachment.
/// </summary>
public class UserApplicationHrValueAttachment
{
    public int Id { get; set; }

    public int AttachmentId { get; set; }
    public Attachment Attachment { get; set; }

    public int UserApplicationHrValueId { get; set; }
    public UserApplicationHrValue UserApplicationHrValue { get; set; }
}
