/*
 * Calendar table column view modes, numbered explicitly from zero to three.
 */
namespace Application.Controllers.Resources
{
    public enum CalendarTableColumnViewType
    {
        Default = 0,
        ScheduleBoth = 1,
        ScheduleTopHeight = 2,
        ScheduleTopWidth = 3
    }
}
