using Domain.Abstractions;

namespace Domain.Helpers;

public static class CollectionExtensions
{
    /// <summary>
    /// Gives each item the position of its id in ids; items whose id is not listed keep their order.
    /// </summary>
    public static void OrderList<T>(this IEnumerable<T> items, IList<int> ids) where T : IOrdered
    {
        foreach (var item in items)
        {
            var index = ids.IndexOf(item.Id);
            if (index >= 0)
                item.Order = (short)index;
        }
    }

    /// <summary>
    /// The items whose date range shares at least one day with the range from start to end.
    /// </summary>
    public static IEnumerable<T> GetBetweenDates<T>(this IEnumerable<T> items, DateTime start, DateTime end) where T : IDates
        => items.Where(x => x.StartDate.Date <= end.Date && x.EndDate.Date >= start.Date);
}
