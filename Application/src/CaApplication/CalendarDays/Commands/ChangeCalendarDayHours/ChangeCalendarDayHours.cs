/*
 * A MediatR request with no response value that carries a user, a day, start and end times,
 * optional pattern and schedule values, and users and ranges to copy to. A private flag, set only
 * through Decrement, is read back through DecrementPriority.
 */
using MediatR;

namespace Application.CaApplication.CalendarDays.Commands.ChangeCalendarDayHours;

public record ChangeCalendarDayHoursCommand : IRequest
{
    public string UserId { get; set; }
    public string Day { get; set; }
    public string StartTime { get; set; }
    public string EndTime { get; set; }
    public int? UpdatedScheduleId { get; set; } = null;
    public int? PatternOffset { get; set; } = null;
    public DateTime? PatternCreatedDate { get; set; } = null;
    public DateTime? PatternGlobalStartDate { get; set; } = null;
    public bool CopyToOtherUsers { get; set; } = false;
    public ICollection<string> FilteredUsers { get; set; } = new List<string>();
    /// <summary>
    /// Starts false. Decrement sets it to true, and no shown member resets it.
    /// </summary>
    private bool _decrementPriority = false;

    public void Decrement() => _decrementPriority = true;
    public bool DecrementPriority()
        => _decrementPriority;
    
    /// <summary>
    /// Starts as an empty list, so it is not null unless a caller assigns null.
    /// </summary>
    public ICollection<ChangeCalendarDayHoursRangeParameters> SchedulesToCopy { get; set; } = new List<ChangeCalendarDayHoursRangeParameters>();
}

/// <summary>
/// Each entry pairs one user ID with a collection of day strings.
/// </summary>
public record ChangeCalendarDayHoursRangeParameters(string UserId, ICollection<string> Days);
