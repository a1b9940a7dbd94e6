/*
 * Carries one user's calendar day by id, with its optional schedule start and end times.
 */
namespace Application.CaApplication.CalendarDays.Queries.GetCalendarDays;

public class CalendarDayItemBrief
{
    public int Id { get; set; }
    public string UserId { get; set; }
    public DateTime Day { get; set; }
    public DateTime? ScheduleStart { get; set; }
    public DateTime? ScheduleEnd { get; set; }
}
