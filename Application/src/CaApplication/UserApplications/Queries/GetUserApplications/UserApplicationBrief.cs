/*
 * Flat result row for one user application: its id, owner, dates, and optional times.
 */
namespace Application.CaApplication.UserApplications.Queries.GetUserApplications;

public class UserApplicationBrief
{
    public int Id { get; set; }
    public string OwnerId { get; set; } = null!;
    public DateTime? StartTime { get; set; }
    public DateTime? EndTime { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
}
