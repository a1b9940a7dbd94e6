/*
 * A MediatR request for the Reports operation returns one row of news engagement totals, which may
 * be null, with a derived engagement percentage.
 */
using Application.Common.Authorization;
using MediatR;

namespace Application.CaApplication.Reports.Queries.GetNewsEngagementReport;

public class GetNewsEngagementSummaryQuery : IRequest<NewsEngagementSummaryRow?>, IOperationContextRequest
{
    public ApplicationOperation Operation => ApplicationOperation.Reports;
}

public sealed record NewsEngagementSummaryRow(
    int ClickedUsersCount,
    int ViewedWithoutClickUsersCount,
    int NotReadUsersCount,
    int EngagedUsersCount,
    int TotalUsersCount
)
{
    /// <summary>
    /// Zero users gives 0 instead of dividing by zero; for example, 1 engaged of 8 gives 12.5.
    /// </summary>
    public double EngagementPercent => TotalUsersCount == 0
        ? 0
        : Math.Round((double)EngagedUsersCount / TotalUsersCount * 100, 2);
}
