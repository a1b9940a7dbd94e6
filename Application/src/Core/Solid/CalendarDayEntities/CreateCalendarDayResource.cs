/*
 * Input for creating a calendar day; both the Mapperly and AutoMapper mappers turn it into a
 * CalendarDay.
 */
namespace Application.Core.Solid.CalendarDayEntities;

public class CreateCalendarDayResource
{
    public string UserId { get; set; }
    public DateTime Day { get; set; }
    public DateTime? ScheduleStart { get; set; }
    public DateTime? ScheduleEnd { get; set; }
    public long ScheduleWorkHoursTicks { get; set; }
}
