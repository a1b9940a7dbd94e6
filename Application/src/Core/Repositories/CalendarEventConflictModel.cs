namespace Application.Core.Repositories;

/// <summary>
/// An event about to be written to a user's calendar: its day range, its times and, when it is
/// edited, its own id so it does not clash with itself.
/// </summary>
public class CalendarEventConflictModel
{
    public ValidatorType Type { get; set; }
    public string UserId { get; set; }
    public int? EventId { get; set; }
    public DateTime EventStart { get; set; }
    public DateTime EventEnd { get; set; }
    public DateTime? StartTime { get; set; }
    public DateTime? EndTime { get; set; }

    /// <summary>
    /// EventId names a work time.
    /// </summary>
    public bool IsWorkTime() => Type is ValidatorType.FromWorkTime or ValidatorType.WorkTime or ValidatorType.Users or ValidatorType.FromDelegation;

    /// <summary>
    /// EventId names a user application.
    /// </summary>
    public bool IsApplication() => Type is ValidatorType.FromUserApplication or ValidatorType.ApplicationOnWorkingDay;
}
