namespace Application.Controllers.Requests;

/// <summary>Contractor request that also books the day's work time (daily start and end as hh:mm).</summary>
public class UserWorkTimeApplicationRequest
{
    public int ApplicationId { get; set; }
    public int? ApplicationType { get; set; }
    public bool CompanyApplication { get; set; }
    public string? ContractorId { get; set; }
    public string DailyStartTime { get; set; }
    public string DailyEndTime { get; set; }
    public DateTime DateStart { get; set; }
    public DateTime? DateEnd { get; set; }
    public string? Description { get; set; }
    public decimal? DurationWorkValue { get; set; }
    public List<Guid> FileAttachmentId { get; set; } = new();
    public string? PositionHierarchyText { get; set; }
    public int? PositionId { get; set; }
    public string? UserPosition { get; set; }
}
