/*
 * Describes one file attached to a request: its bytes, name, size, type, order and creator, linked
 * to the request and to an HR component with an optional parent component.
 */
namespace Domain;

/// <summary>
/// A file attached to one HR value of a request.
/// </summary>
public class UserApplicationHrValueAttachment
{
    public int Id { get; set; }
    public string FileName { get; set; }
    public long Size { get; set; }
    public string? Type { get; set; }
    public byte[] File { get; set; }
    public int Order { get; set; }
    public int? AttachmentDefinitionId { get; set; }

    public int HrComponentModelId { get; set; }
    public int? HrComponentModelParentId { get; set; }

    public int UserApplicationId { get; set; }
    public UserApplication UserApplication { get; set; }

    public string? CreatedBy { get; set; }
}
