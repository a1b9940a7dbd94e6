/*
 * Carries the filters for a news engagement report as a MediatR request answered with a
 * NewsEngagementReportResponse.
 */
using System.Collections.Generic;
using Domain.Common;
using MediatR;

namespace Application.CaApplication.Reports.Queries.GetNewsEngagementReport;

public sealed class GetNewsEngagementReportQuery
    : IRequest<NewsEngagementReportResponse>
{
    public int? Id { get; set; }

    public UnixTimestamp? StartDate { get; set; }

    public UnixTimestamp? EndDate { get; set; }

    public string NewsTitle { get; set; } = string.Empty;

    public bool IncludeAllDepartments { get; set; } = true;

    /// <summary>
    /// Starts empty rather than null, so callers can add department ids without a null check.
    /// </summary>
    public List<int> DepartmentIds { get; set; } = new();
}
