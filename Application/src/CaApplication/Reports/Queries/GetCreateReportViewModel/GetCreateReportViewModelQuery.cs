/*
 * MediatR request answered with a CreateReportViewModel; ReportId is null unless given.
 */
using MediatR;

namespace Application.CaApplication.Reports.Queries.GetCreateReportViewModel
{
    public record GetCreateReportViewModelQuery(int? ReportId = null) : IRequest<CreateReportViewModel>;
}
