namespace Application.Core.StartupTasks;

/// <summary>
/// One row of the work-model CSV: a user's schedule on a day beside one of that day's work times.
/// </summary>
public class CsvWorkModel
{
    public string Id { get; set; }
    public DateOnly Date { get; set; }
    public int Group { get; set; }
    public TimeOnly? ScheduleStart { get; set; }
    public TimeOnly? ScheduleEnd { get; set; }
    public bool ScheduleFreeDay { get; set; }
    public bool ScheduleHoliday { get; set; }
    public TimeOnly? WorkStart { get; set; }
    public TimeOnly? WorkEnd { get; set; }
}
