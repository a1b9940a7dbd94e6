/*
 * One row of the application list: id, owner id and full name, status, and start and end dates.
 */
using Domain.Enums;

namespace Application.CaApplication.UserApplications.Queries.GetUserApplicationList;

public class UserApplicationListViewModel
{
    public int Id { get; set; }
    public string OwnerId { get; set; }
    public string OwnerName { get; set; }
    public ApplicationStatus Status { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
}
