using Domain.Abstractions;

namespace Application.Core.Repositories.Calendar;

public static class DatesExtensions
{
    /// <summary>
    /// Items whose days overlap the days from startDate to endDate, both included; times of day are
    /// ignored.
    /// </summary>
    public static IEnumerable<T> GetBetweenDates<T>(this IEnumerable<T> items, DateTime startDate, DateTime endDate) where T : IDates
    {
        return items.Where(c => c.StartDate.Date <= endDate.Date && c.EndDate.Date >= startDate.Date);
    }
}
