/*
 * An event carrying the calendar day whose hours changed; the day is set once, in the constructor.
 */
using Domain.Abstractions;

namespace Domain.CalendarDays;

public class CalendarDayHoursChangedEvent : BaseEvent
{
    public CalendarDay CalendarDay { get; }

    public CalendarDayHoursChangedEvent(CalendarDay calendarDay)
    {
        CalendarDay = calendarDay;
    }
}
