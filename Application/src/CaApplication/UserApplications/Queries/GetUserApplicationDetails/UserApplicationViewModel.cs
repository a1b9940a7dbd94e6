/*
 * Full view of one user application: its dates and optional times, status, deputy, substantiation,
 * and the acceptance user or role.
 */
using Domain.Enums;

namespace Application.CaApplication.UserApplications.Queries.GetUserApplicationDetails;

public class UserApplicationViewModel
{
    public int Id { get; set; }
    public int ApplicationId { get; set; }
    public string ApplicationName { get; set; }
    public string OwnerId { get; set; }
    public string DeputyId { get; set; }
    public ApplicationStatus Status { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public DateTime? StartTime { get; set; }
    public DateTime? EndTime { get; set; }
    public string Substantiation { get; set; }
    public string AcceptanceUserId { get; set; }
    public int? AcceptanceRoleId { get; set; }

    /// <summary>
    /// An expression rather than a delegate, so EF Core can translate it into SQL inside Select. It
    /// is shared by the details and latest queries, so any property added here must map to
    /// something the database can compute.
    /// </summary>
    public static readonly System.Linq.Expressions.Expression<Func<Domain.UserApplication, UserApplicationViewModel>> Projection = a => new UserApplicationViewModel
    {
        Id = a.Id,
        ApplicationId = a.ApplicationId,
        ApplicationName = a.Application.Name,
        OwnerId = a.OwnerId,
        DeputyId = a.DeputyId,
        Status = a.Status,
        StartDate = a.StartDate,
        EndDate = a.EndDate,
        StartTime = a.StartTime,
        EndTime = a.EndTime,
        Substantiation = a.Substantiation,
        AcceptanceUserId = a.AcceptanceUserId,
        AcceptanceRoleId = a.AcceptanceRoleId,
    };
}
