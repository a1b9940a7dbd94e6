/*
 * Describes a file attached to a delegation: a required name of up to 255 characters, a
 * description, the creator and date, a section, a size and a type. The content sits in a
 * DelegationAttachmentFile linked through FileId, and Histories starts as an empty list.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain;

public class DelegationAttachment
{
  public int Id { get; set; }
  [Required, StringLength(255)] public string Name { get; set; }
  [MaxLength(255)] public string Description { get; set; }
  public DateTime CreatedDate { get; set; }
  [Required] public string CreatedUser { get; set; }

  public DelegationAttachmentDefinitionSection Section { get; set; }
  public long Size { get; set; }
  public string Type { get; set; }
  public int FileId { get; set; }
  public DelegationAttachmentFile File { get; set; }
  public ICollection<DelegationAttachmentHistory> Histories { get; set; } = new List<DelegationAttachmentHistory>();
}
