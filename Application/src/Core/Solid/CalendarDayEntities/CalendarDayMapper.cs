/*
 * Mapperly generates this method's body at compile time, building a CalendarDay from a
 * CreateCalendarDayResource.
 */
using Domain;

namespace Application.Core.Solid.CalendarDayEntities;

using Riok.Mapperly.Abstractions;

[Mapper]
public static partial class CalendarDayMapper
{
    public static partial CalendarDay ToCalendarDay(this CreateCalendarDayResource calendarDay);
}
