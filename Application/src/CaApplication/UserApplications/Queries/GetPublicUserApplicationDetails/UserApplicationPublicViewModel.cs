using Domain.Enums;

namespace Application.CaApplication.UserApplications.Queries.GetPublicUserApplicationDetails;

/// <summary>
/// The part of an application that any user of the company may see: no note, no acceptors.
/// </summary>
public class UserApplicationPublicViewModel
{
    public int Id { get; set; }
    public string ApplicationName { get; set; }
    public string OwnerId { get; set; }
    public ApplicationStatus Status { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public DateTime? StartTime { get; set; }
    public DateTime? EndTime { get; set; }
}
