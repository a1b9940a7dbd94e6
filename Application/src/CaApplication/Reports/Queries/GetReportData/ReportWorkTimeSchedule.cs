/*
 * Groups work-time items under one day, which is set at construction, while the item list starts
 * empty.
 */
namespace Application.CaApplication.Reports.Queries.GetReportData
{
    public class ReportWorkTimeSchedule
    {
        public ReportWorkTimeSchedule(DateTime day)
        {
            Day = day;
        }

        public DateTime Day { get; set; }

        public List<ReportWorkTimeItem> Items { get; set; } = new();
    }
}
