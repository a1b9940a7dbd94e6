using MediatR;

namespace Application.CaApplication.Reports.Queries.GetReportData;

/// <summary>
/// The dates come as text in the form yyyy-MM-dd.
/// </summary>
public class GetReportDataQuery : IRequest<GetReportDataViewModel>
{
    public int ReportId { get; set; }
    public string StartDate { get; set; }
    public string EndDate { get; set; }
}
