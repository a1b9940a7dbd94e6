/*
 * Reuses StringBuilder instances through a concurrent bag: Acquire takes a pooled builder or makes
 * one, and ReturnToPool clears a builder and keeps it when the bag's count is below 32.
 */
using System.Collections.Concurrent;
using System.Text;

namespace Domain.StringBuilderPools;

/// <summary>
/// Reuses StringBuilder instances; dispose the PooledStringBuilder to hand its builder back.
/// </summary>
public static class StringBuilderPool
{
    private const int MaxPooled = 32;
    private static readonly ConcurrentBag<StringBuilder> Pool = new();

    public static PooledStringBuilder Acquire()
    {
        var builder = Pool.TryTake(out var pooled) ? pooled : new StringBuilder();
        return new PooledStringBuilder(builder);
    }

    public static void ReturnToPool(StringBuilder builder)
    {
        builder.Clear();
        // A builder returned when the count is at the cap is not kept, and the garbage collector
        // reclaims it.
        if (Pool.Count < MaxPooled)
            Pool.Add(builder);
    }
}
