namespace Application.Core.Solid.Cache;

/// <summary>
/// Calendar settings (section "CalendarOptions"); all default to off or zero.
/// </summary>
public class CalendarOptions
{
    /// <summary>
    /// Days back from today whose month start opens the window of work times recalculated.
    /// </summary>
    public int RecalculateWorkTimeDayTolerance { get; set; }

    /// <summary>
    /// Minutes by which a day's work may differ from its schedule and still validate.
    /// </summary>
    public int ScheduleValidateDayTolerance { get; set; }

    /// <summary>
    /// Reminder mails reuse the work-time data cached for a day.
    /// </summary>
    public bool EnableMailingCache { get; set; }
}
