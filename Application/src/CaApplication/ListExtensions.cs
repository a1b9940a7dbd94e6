namespace Application.CaApplication;

/// <summary>
/// List helper the CaApplication handlers call; declared in the root namespace so every
/// Application.CaApplication.* file sees it without a using.
/// </summary>
internal static class ListExtensions
{
    /// <summary>Moves the item to the given index; an item not in the list is left out.</summary>
    public static void Move<T>(this List<T> list, T item, int index)
    {
        if (!list.Remove(item))
        {
            return;
        }

        list.Insert(Math.Min(index, list.Count), item);
    }
}
