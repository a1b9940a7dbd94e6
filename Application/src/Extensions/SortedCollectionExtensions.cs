/*
 * Binary search over a list already sorted by a selected key. It returns the index of a match or,
 * as List.BinarySearch does, the bitwise complement of the insertion point.
 */
namespace Application.Extensions;

public static class SortedCollectionExtensions
{
    public static int BinarySearchByKey<T, TKey>(this IList<T> collection, TKey key, Func<T, TKey> keySelector, IComparer<TKey>? comparer = null)
    {
        ArgumentNullException.ThrowIfNull(collection);
        ArgumentNullException.ThrowIfNull(keySelector);

        comparer ??= Comparer<TKey>.Default;

        int low = 0;
        int high = collection.Count - 1;

        while (low <= high)
        {
            // This midpoint form avoids the int overflow that low + high could cause.
            int mid = low + ((high - low) >> 1);
            T midItem = collection[mid];
            TKey midKey = keySelector(midItem);
            int cmp = comparer.Compare(midKey, key);

            if (cmp < 0)
            {
                low = mid + 1;
            }
            else if (cmp > 0)
            {
                high = mid - 1;
            }
            else
            {
                return mid;
            }
        }

        // For example, searching 4 in keys 1, 3, 5 ends with low = 2 and returns -3; ~result gives
        // the insertion index. With duplicate keys, any matching index may be returned.
        return ~low;
    }
}
