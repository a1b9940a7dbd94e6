/*
 * Holds one work-time report entry: a user id, name, value and time kept as strings, a nullable
 * flag and its day.
 */
namespace Application.CaApplication.Reports.Queries.GetReportData
{
    public class ReportWorkTimeItem
    {
        public string? UserId { get; set; }
        public string? Name { get; set; }
        public string? Value { get; set; }
        public bool? TimeValidate { get; set; }
        public string? Time { get; set; }
        public DateTime Day { get; set; }
    }
}
