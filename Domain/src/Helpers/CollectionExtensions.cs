using System.Globalization;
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

    /// <summary>
    /// The requests whose time range overlaps the range from start to end; requests without times are left out.
    /// </summary>
    public static IEnumerable<T> GetBetweenTimes<T>(this IEnumerable<T> items, DateTime start, DateTime end) where T : UserApplicationCore
        => items.Where(x => x.StartTime.HasValue && x.EndTime.HasValue && x.StartTime.Value < end && x.EndTime.Value > start);

    /// <summary>
    /// The days from start (included) to end (excluded).
    /// </summary>
    public static IEnumerable<T> InterDates<T>(this IEnumerable<T> days, DateTime start, DateTime end) where T : CalendarDay
        => days.Where(x => x.Day >= start && x.Day < end);

    /// <summary>
    /// Sorts by a text key with Polish collation (ą after a, ł after l, ...).
    /// </summary>
    public static IOrderedEnumerable<T> OrderByPolishCulture<T>(this IEnumerable<T> items, Func<T, string?> key)
        => items.OrderBy(key, StringComparer.Create(CultureInfo.GetCultureInfo("pl-PL"), false));

    /// <summary>
    /// Adds the item unless an equal one is already there.
    /// </summary>
    public static void AddSafety<T>(this ICollection<T> items, T item)
    {
        if (!items.Contains(item))
            items.Add(item);
    }

    public static IEnumerable<T[]> Batch<T>(this IEnumerable<T> items, int size) => items.Chunk(size);

    /// <summary>
    /// The value under the key; when there is none, the given value is added under it and returned.
    /// </summary>
    public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value) where TKey : notnull
    {
        if (!dictionary.TryGetValue(key, out var existing))
        {
            existing = value;
            dictionary.Add(key, existing);
        }

        return existing;
    }

    /// <summary>
    /// The smallest and largest value; false when there are none.
    /// </summary>
    public static bool TryMinMax<T>(this IEnumerable<T> items, out (T Min, T Max) result) where T : IComparable<T>
    {
        result = default;
        var any = false;
        foreach (var item in items)
        {
            if (!any)
            {
                result = (item, item);
                any = true;
                continue;
            }
            if (item.CompareTo(result.Min) < 0)
                result.Min = item;
            if (item.CompareTo(result.Max) > 0)
                result.Max = item;
        }
        return any;
    }
}
