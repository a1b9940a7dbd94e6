/*
 * Holds an attachment's content as a string; DelegationAttachmentHistory rows pair an attachment
 * with a user and a timestamp.
 */
namespace Domain;

public class DelegationAttachmentFile
{
  public int Id { get; set; }
  public string File { get; set; }
}

public class DelegationAttachmentHistory
{
  public int Id { get; set; }
  public DelegationAttachment Attachment { get; set; }
  public int AttachmentId { get; set; }
  public DateTime DateTime { get; set; }
  public ApplicationUser User { get; set; }
  public string UserId { get; set; }
}
