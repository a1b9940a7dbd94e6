/*
 * Two year orderings: by date or by day of week.
 */
namespace Application.Controllers.Resources
{
    public enum YearSort
    {
        ByDate,
        ByDayOfWeek
    }
}
