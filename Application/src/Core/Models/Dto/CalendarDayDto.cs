/*
 * Flattens a CalendarDay into a serializable view. The day and the schedule start and end become
 * strings via ToIso8601, while the id, user id, color and work-hour ticks are copied as they are.
 */
using Domain;
using Domain.Helpers;
using System.Collections.Generic;

namespace Application.Core.Models.Dto;

public class CalendarDayDto
{
    public CalendarDayDto()
    {
    }

    public CalendarDayDto(CalendarDay calendarDay, string userDisplayName, IReadOnlyDictionary<string, string> translations = null)
    : this()
    {
        this.Id = calendarDay.Id;
        this.UserId = calendarDay.UserId;
        this.Day = calendarDay.Day.ToIso8601();
        // A description is built only when the display name is not blank; otherwise it stays null.
        // The translations may be null, which is their default.
        this.ScheduleDescription = !string.IsNullOrWhiteSpace(userDisplayName) ? Extensions.CalendarDayExtensions.BuildScheduleDescription(calendarDay, userDisplayName, translations) : null;
        this.ScheduleBackgroundColor = calendarDay.ScheduleBackgroundColor;
        // A missing schedule start or end stays null instead of being formatted.
        this.ScheduleStart = calendarDay.ScheduleStart?.ToIso8601();
        this.ScheduleEnd = calendarDay.ScheduleEnd?.ToIso8601();
        this.ScheduleWorkHoursTicks = calendarDay.ScheduleWorkHoursTicks;
    }

    public int Id { get; init; }
    public string UserId { get; init; }
    public string Day { get; init; }
    public string ScheduleDescription { get; init; }
    public string ScheduleBackgroundColor { get; init; }
    public string ScheduleStart { get; init; }
    public string ScheduleEnd { get; init; }
    public long ScheduleWorkHoursTicks { get; init; }
}
