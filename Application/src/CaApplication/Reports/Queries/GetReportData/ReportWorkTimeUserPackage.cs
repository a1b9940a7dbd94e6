/*
 * Bundles a user id with that user's day schedules, so report data nests as user, then day, then
 * item.
 */
namespace Application.CaApplication.Reports.Queries.GetReportData
{
    public class ReportWorkTimeUserPackage
    {
        public ReportWorkTimeUserPackage(string userId)
        {
            UserId = userId;
        }

        public string UserId { get; set; }

        public List<ReportWorkTimeSchedule> Schedules { get; set; } = new();
    }
}
