/*
 * Adds an IsEmpty check to any collection; it is true when Count is zero.
 */
namespace Infrastructure;

internal static class ListExtensions
{
    public static bool IsEmpty<T>(this ICollection<T> items) => items.Count == 0;
}
