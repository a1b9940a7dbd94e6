/*
 * Value holding a break's start and end times plus a work-time span.
 */
namespace Domain.CalendarDays;

public readonly record struct BreakEntry(TimeSpan StartTime, TimeSpan EndTime, TimeSpan WorkTime);
