using System.Numerics;

namespace Domain.Abstractions;

/// <summary>
/// Overlap and containment checks between intervals. Intervals that only touch do not overlap.
/// </summary>
public static class IntervalValidationExtensions
{
    public static bool IntervalsOverlap<T>(this Interval<T> a, Interval<T> b) where T : IComparable<T>
        => a.Start.CompareTo(b.End) < 0 && b.Start.CompareTo(a.End) < 0;

    public static bool IntervalsOverlap<T>(this Interval<T> a, ref Interval<T> b) where T : IComparable<T>
        => IntervalsOverlap(a, b);

    public static bool IntervalsOverlap<T>(this IInterval<T> a, Interval<T> b) where T : IComparable<T>
        => IntervalsOverlap(a.GetInterval(), b);

    public static bool IntervalsOverlap<T>(this Interval<T> a, IInterval<T> b) where T : IComparable<T>
        => IntervalsOverlap(a, b.GetInterval());

    /// <summary>
    /// True when any two of the intervals overlap.
    /// </summary>
    public static bool IsIntervalsOverlapping<T>(this IEnumerable<IInterval<T>> items) where T : IComparable<T>
    {
        var intervals = items.Select(x => x.GetInterval()).ToList();
        for (var i = 1; i < intervals.Count; i++)
        {
            for (var j = 0; j < i; j++)
            {
                if (intervals[j].IntervalsOverlap(intervals[i]))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when inner lies wholly within outer, ends included.
    /// </summary>
    public static bool IntervalContains<T>(Interval<T> outer, Interval<T> inner) where T : IComparable<T>
        => outer.Start.CompareTo(inner.Start) <= 0 && inner.End.CompareTo(outer.End) <= 0;

    /// <summary>
    /// Drops the intervals whose length does not exceed the tolerance.
    /// </summary>
    public static IEnumerable<Interval<T>> ExcludingZeroLength<T>(this IEnumerable<Interval<T>> intervals, T zeroTolerance)
        where T : IComparable<T>, ISubtractionOperators<T, T, T>, IComparisonOperators<T, T, bool>
        => intervals.Where(i => i.End - i.Start > zeroTolerance);
}
