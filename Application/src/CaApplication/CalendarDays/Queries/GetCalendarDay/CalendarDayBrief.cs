using System.ComponentModel.DataAnnotations;
using Domain;

namespace Application.CaApplication.CalendarDays.Queries.GetCalendarDay;

/// <summary>
/// Subset of a calendar day record returned by the API.
/// </summary>
public class CalendarDayBrief
{
    /// <summary>
    /// Work schedule event (event name).
    /// </summary>
    [Display(Name = "Nazwa zdarzenia grafiku")]
    public string? ScheduleEventName { get; init; }

    /// <summary>
    /// Work schedule description (day name).
    /// </summary>
    [Display(Name = "Nazwa dnia grafiku")]
    public string? ScheduleDayName { get; init; }

    /// <summary>
    /// Shift start time in "HH:mm" format.
    /// </summary>
    [Display(Name = "Uruchomienie grafiku")]
    public string? ScheduleStart { get; init; }

    /// <summary>
    /// Shift end time in "HH:mm" format.
    /// </summary>
    [Display(Name = "Zakończenie grafiku")]
    public string? ScheduleEnd { get; init; }

    /// <summary>
    /// Day off.
    /// </summary>
    [Display(Name = "Dzień wolny")]
    public bool IsDayOff { get; init; }
}
