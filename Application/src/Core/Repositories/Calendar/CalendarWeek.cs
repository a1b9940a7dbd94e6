/*
 * Holds one grid week; Days starts empty and is filled in order.
 */
namespace Application.Core.Repositories.Calendar;

public class CalendarWeek<T>
{
    public List<CalendarDay<T>> Days { get; set; }

    public CalendarWeek()
    {
        Days = [];
    }
}
