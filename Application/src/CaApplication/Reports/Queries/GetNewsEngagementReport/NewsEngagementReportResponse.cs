/*
 * The result shape of the news engagement report: the news count, rows per department and a
 * summary row.
 */
using System.Collections.Generic;

namespace Application.CaApplication.Reports.Queries.GetNewsEngagementReport
{
    public sealed class NewsEngagementReportResponse
    {
        public int NewsCount { get; init; }
        public List<NewsEngagementDepartmentRow> Departments { get; init; } = new List<NewsEngagementDepartmentRow>();
        /// <summary>
        /// Defaults to a summary of zeros, so an empty report still has a summary.
        /// </summary>
        public NewsEngagementSummaryRow Summary { get; init; } = new NewsEngagementSummaryRow(0, 0, 0, 0, 0);
    }
}
