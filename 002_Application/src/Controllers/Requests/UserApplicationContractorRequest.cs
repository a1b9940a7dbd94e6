namespace Application.Controllers.Requests;

/// <summary>Request filed for a contractor, with the position it concerns and its attachments.</summary>
public class UserApplicationContractorRequest
{
    public int ApplicationId { get; set; }
    public int? ApplicationType { get; set; }
    public string? ContractorId { get; set; }
    public string? Description { get; set; }
    public List<Guid> FileAttachmentId { get; set; } = new();
    public bool NotificationEnabled { get; set; }
    public string? PositionHierarchyText { get; set; }
    public int? PositionId { get; set; }
    public string? UserPosition { get; set; }
}
