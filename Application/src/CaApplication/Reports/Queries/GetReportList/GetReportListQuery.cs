/*
 * Parameterless request for the reports, grouped by category.
 */
using MediatR;

namespace Application.CaApplication.Reports.Queries.GetReportList
{
    public class GetReportListQuery : IRequest<ICollection<ReportGroupByCategoryContainer>>
    {
    }
}
