namespace Domain.Delegations;

/// <summary>
/// Work time on one day of a delegation leg.
/// </summary>
public class DelegationTripWorkTime
{
    public int Id { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public TimeSpan Entrance { get; set; }
    public TimeSpan Exit { get; set; }
    public string? Description { get; set; }

    public int? WorkTimeId { get; set; }
    public WorkTime? WorkTime { get; set; }

    public int DelegationTripId { get; set; }
    public DelegationTrip DelegationTrip { get; set; }
}
