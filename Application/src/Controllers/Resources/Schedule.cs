using Domain.Enums;

namespace Application.Controllers.Resources;

/// <summary>
/// One time block of a scheduled day as shown in the calendar: times as "HH:mm" text and the work
/// time both as text and as ticks.
/// </summary>
public class Schedule
{
    public int Id { get; set; }

    public string Name { get; set; }

    public string StartTime { get; set; }

    public string EndTime { get; set; }

    public string WorkTime { get; set; }

    public long WorkTimeTicks { get; set; }

    public bool OnlyWorkTime { get; set; }

    public bool Break { get; set; }

    public ScheduleBelongs BelongsToWorkTime { get; set; }
}
