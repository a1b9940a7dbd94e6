namespace Application.Core.StartupTasks;

/// <summary>
/// The few schedule fields of a user's day that the work-model CSV export reads.
/// </summary>
public class MinimumSchedule
{
    public string Id { get; set; }
    public DateOnly Date { get; set; }
    public TimeOnly? ScheduleStart { get; set; }
    public TimeOnly? ScheduleEnd { get; set; }
    public bool ScheduleFreeDay { get; set; }
    public bool ScheduleHoliday { get; set; }
}
