namespace Domain;

/// <summary>
/// A work-time entry reduced to its owner, day and times.
/// </summary>
public class WorkTimeShortModel
{
    public int Id { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public Guid CompanyId { get; set; }
    public DateTime Day { get; set; }
    public string UserId { get; set; }
}
