/*
 * A MediatR request for the Reports operation returns one row of news engagement counts per
 * department, and each row computes its own engagement percentage.
 */
using Application.Common.Authorization;
using MediatR;

namespace Application.CaApplication.Reports.Queries.GetNewsEngagementReport;

public class GetNewsEngagementDepartmentReportQuery : IRequest<IList<NewsEngagementDepartmentRow>>, IOperationContextRequest
{
    public ApplicationOperation Operation => ApplicationOperation.Reports;
}

public sealed record NewsEngagementDepartmentRow(
    int DepartmentId,
    string DepartmentName,
    int ClickedUsersCount,
    int ViewedWithoutClickUsersCount,
    int NotReadUsersCount,
    int EngagedUsersCount,
    int TotalUsersCount
)
{
    /// <summary>
    /// Zero users gives 0 instead of dividing by zero; otherwise the share is rounded to two
    /// places, so 2 engaged of 3 gives 66.67.
    /// </summary>
    public double EngagementPercent => TotalUsersCount == 0
        ? 0
        : Math.Round((double)EngagedUsersCount / TotalUsersCount * 100, 2);
}
