/*
 * Read model for one attachment returned by the attachments query.
 */
namespace Application.CaApplication.UserApplicationHrValueAttachments.Queries.GetUserApplicationHrValueAttachments;

public class UserApplicationHrValueAttachmentBrief
{
    /// <summary>
    /// Holds a data URI built from data:, the MIME type, ;base64, and then the base64-encoded file
    /// bytes.
    /// </summary>
    public string Blob { get; set; } = null!;

    public long Size { get; set; }

    public string Type { get; set; } = null!;

    public string FileName { get; set; } = null!;

    public int HrComponentModelId { get; set; }

    public int? HrComponentModelParentId { get; set; }

    public int Order { get; set; }
}
