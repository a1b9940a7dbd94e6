/*
 * Adds the items one at a time. Items already in the set are ignored.
 */
namespace Application.Extensions;

public static class HashSetExtensions
{
    public static void AddRange<T>(this HashSet<T> hashSet, IEnumerable<T> items)
    {
        foreach (T item in items)
        {
            hashSet.Add(item);
        }
    }
}
