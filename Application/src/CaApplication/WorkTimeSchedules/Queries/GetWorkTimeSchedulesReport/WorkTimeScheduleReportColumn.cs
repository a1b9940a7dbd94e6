/*
 * Describes one report column: a display name and its data key.
 */
namespace Application.CaApplication.WorkTimeSchedules.Queries.GetWorkTimeSchedulesReport;

public class WorkTimeScheduleReportColumn
{
    public string Name { get; set; }
    public string Key { get; set; }
}
