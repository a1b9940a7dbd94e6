/*
 * Declares an empty work-time report view model that has only a parameterless constructor.
 */
namespace Application.CaApplication.Reports.Queries.GetReportData
{
    public class GetReportWorkTimeViewModel
    {
        public GetReportWorkTimeViewModel()
        {
        }
    }
}
