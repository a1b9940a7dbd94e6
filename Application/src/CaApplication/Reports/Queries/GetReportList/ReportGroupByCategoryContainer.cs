/*
 * One category with the report briefs grouped under it by the list handler.
 */
namespace Application.CaApplication.Reports.Queries.GetReportList
{
    public class ReportGroupByCategoryContainer
    {
        public string Category { get; set; }
        public ICollection<ReportBrief> Reports { get; set; }
    }
}
