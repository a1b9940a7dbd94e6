/*
 * Carries one calendar day name, which may be null, as a query result.
 */
namespace Application.CaApplication.CalendarDays.Queries.GetCalendarDayNames;

public class CalendarDayNameBrief
{
    public string? Name { get; set; }
}
