using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Models;

/// <summary>
/// Represents element that has made defined order ( as in database when order is priority <see cref="ElementModel.Order"/>)
/// </summary>
/// <typeparam name="T"></typeparam>
public interface OrderElement<T>
{
    /// <summary>
    /// Used only as a sort key; the shown code never enforces that values are unique or positive.
    /// </summary>
    public int Order { get; set; }
}

/// <summary>
/// Provides helper methods for helping with pattern priority
/// </summary>
public static class OrderElementExtensions
{
    /// <summary>
    /// Order elements by <see cref="OrderElement{T}.Order"/>
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="elements"></param>
    /// <param name="ascending">Order direction</param>
    /// <returns></returns>
    public static IEnumerable<OrderElement<T>> Reorder<T>(this IEnumerable<OrderElement<T>> elements, bool ascending = true)
    {
        if (!ascending)
        {
            // OrderBy and OrderByDescending are stable sorts, so elements that share an Order
            // value keep their input order in both directions.
            return elements.OrderByDescending(element => element.Order);
        }

        return elements.OrderBy(element => element.Order);
    }
}
