/*
 * Three calendar event kinds: Rcp, Application and Schedule.
 */
namespace Application.Controllers.Resources
{
    public enum CalendarEventType
    {
        Rcp,
        Application,
        Schedule
    }
}
