using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Numerics;

namespace Domain.Abstractions;

/// <summary>
/// Provides extension methods for working with intervals over comparable and numeric types.
/// </summary>
/// <remarks>The IntervalExtensions class offers utility methods to facilitate common interval operations,
/// such as creating intervals from sequences, detecting interval intersections, calculating overlaps, and identifying
/// gaps between intervals. These extensions are designed to work with a variety of data types, including dates, numeric
/// values, and custom types that implement the required comparison and arithmetic interfaces. This enables efficient
/// scheduling, range analysis, and set operations across a broad range of application scenarios.</remarks>
public static class IntervalExtensions
{
    /// <summary>
    /// Creates a sequence of intervals by grouping consecutive dates that fall within the specified tolerance.
    /// </summary>
    /// <param name="dates">The sequence of dates to be grouped into intervals. Must not be null.</param>
    /// <param name="tolerance">The maximum allowed time difference between consecutive dates for them to be included in the same interval.</param>
    /// <returns>An enumerable collection of <see cref="Interval{T}"/> objects, each representing a range of dates where consecutive entries are within the specified tolerance.</returns>
    public static IEnumerable<Interval<DateTime>> CreateIntervals([NotNull] this IEnumerable<DateTime> dates, TimeSpan tolerance)
    {
        ArgumentNullException.ThrowIfNull(dates, nameof(dates));
        // Sorting first makes the input order irrelevant and makes every difference between
        // neighbours non-negative; duplicates yield a zero difference and stay in the same
        // interval.
        using var enumerator = dates.Order().GetEnumerator();
        if (!enumerator.MoveNext())
        {
            yield break; // no data - no intervals
        }

        DateTime start = enumerator.Current;
        DateTime previous = enumerator.Current;

        while (enumerator.MoveNext())
        {
            DateTime current = enumerator.Current;
            // The gap is measured only to the previous value, so a chain of close dates can grow
            // one interval without limit: with a 1h tolerance, 10:00, 10:50 and 11:40 give one
            // interval from 10:00 to 11:40.
            if (current - previous <= tolerance)  // continues interval
            {
                previous = current;
                continue;
            }
            // The finished interval ends at the last value that belonged to it, not at the value
            // that broke the chain.
            yield return new(start, previous); // interval finished

            start = previous = current;  // new interval starts
        }

        // Reached for every non-empty input, so one input value gives one interval whose start
        // equals its end.
        yield return new(start, previous); // last
    }

    /// <summary>
    /// Creates a sequence of intervals from the specified values, grouping consecutive values that are within the given
    /// tolerance of each other.
    /// </summary>
    /// <remarks>Each interval in the returned sequence spans from the beginning to the end of a group of
    /// values, where each value is within the specified tolerance of the previous one. This method is useful for
    /// segmenting numeric data into clusters based on proximity, such as grouping measurements or timestamps.</remarks>
    /// <typeparam name="T">The type of the values. Must implement IComparable<T>, ISubtractionOperators<T,T,T>, and IComparisonOperators<T,T,bool>
    /// to support arithmetic and comparison operations.</typeparam>
    /// <param name="values">A sequence of values to be grouped into intervals. Must not be null.</param>
    /// <param name="tolerance">The maximum allowed difference between consecutive values for them to be included in the same interval.</param>
    /// <returns>An enumerable collection of intervals, where each interval represents a contiguous group of input values whose
    /// difference does not exceed the specified tolerance.</returns>
    public static IEnumerable<Interval<T>> CreateIntervals<T>(this IEnumerable<T> values, T tolerance)
      where T : IComparable<T>, ISubtractionOperators<T, T, T>, IComparisonOperators<T, T, bool>
    {
        ArgumentNullException.ThrowIfNull(values);
        // Same grouping as the DateTime overload; the tolerance is compared with the difference of
        // two sorted neighbours, so with tolerance 2, values 5, 1 and 3 give one interval [1, 5],
        // while 1 and 4 give two.
        using var enumerator = values.Order().GetEnumerator();
        if (!enumerator.MoveNext())
        {
            yield break; // no data - no intervals
        }

        T start = enumerator.Current;
        T previous = enumerator.Current;

        while (enumerator.MoveNext())
        {
            T current = enumerator.Current;
            // The subtraction runs on the generic operator, so for bounded integer types a very
            // wide spread between neighbours can overflow before the comparison.
            if (current - previous <= tolerance)  // continues interval
            {
                previous = current;
                continue;
            }
            yield return new(start, previous); // interval finished

            start = previous = current;  // new interval starts
        }

        yield return new(start, previous); // last
    }

    /// <summary>
    /// Builds an expression that determines whether an entity’s key property falls within any of the specified ranges or
    /// matches any of the specified single values.
    /// </summary>
    /// <remarks>This method is typically used to construct dynamic LINQ queries that filter entities based
    /// on multiple ranges and/or individual key values. The returned expression can be used with LINQ providers that
    /// support expression trees, such as Entity Framework.</remarks>
    /// <typeparam name="TEntity">The type of the entity to filter. Must contain a property specified by the key selector.</typeparam>
    /// <typeparam name="TKey">The type of the key property in the entity. Must implement <see cref="IComparable{TKey}"/> to support range
    /// comparisons.</typeparam>
    /// <param name="ranges">A collection of key ranges, where each range specifies an inclusive start and end value. Entities are included
    /// if their key falls within at least one of these ranges or is equal to any single value defined by a range with
    /// identical start and end.</param>
    /// <param name="keySelector">An expression that extracts the key property from an entity. This property is tested against the specified ranges
    /// and single values.</param>
    /// <returns>An expression that evaluates to <see langword="true"/> if the key property of an entity is within any of the
    /// specified ranges or equals any of the single values; otherwise, <see langword="false"/>. If no ranges or values
    /// are specified, the resulting expression always evaluates to <see langword="false"/>.</returns>
    public static Expression<Func<TEntity, bool>> BuildPredicate<TEntity, TKey>(
        this IEnumerable<Interval<TKey>> ranges,
        Expression<Func<TEntity, TKey>> keySelector) where TKey : IComparable<TKey>
    {
        var parameter = keySelector.Parameters[0];
        var body = keySelector.Body;

        var comparer = EqualityComparer<TKey>.Default;
        // Zero-length ranges become one set lookup rather than a separate pair of comparisons
        // each; duplicates collapse in the set.
        var singles = new HashSet<TKey>(comparer);
        var ranges_ = new List<Interval<TKey>>();

        foreach (var r in ranges)
        {
            if (comparer.Equals(r.Start, r.End))
                singles.Add(r.Start);
            else
                ranges_.Add(r);
        }

        Expression? setPart = null;
        if (singles.Count > 0)
        {
            // The set is embedded as a constant, so a query provider must be able to translate
            // Contains on it, as it does for a collection-contains filter.
            var setExpr = Expression.Constant(singles, typeof(HashSet<TKey>));
            var containsMethod = typeof(HashSet<TKey>).GetMethod("Contains", [typeof(TKey)])
                                 ?? throw new InvalidOperationException("Cannot find Contains method");
            setPart = Expression.Call(setExpr, containsMethod, [body]); // singles.Contains(x.Key)
        }

        Expression? rangesPart = null;
        foreach (var r in ranges_)
        {
            var startConst = Expression.Constant(r.Start, typeof(TKey));
            var endConst = Expression.Constant(r.End, typeof(TKey));

            // GreaterThanOrEqual needs the key type to define the comparison operators; a type
            // that only implements IComparable fails here at build time of the expression.
            var ge = Expression.GreaterThanOrEqual(body, startConst); // x.Key >= start
            var le = Expression.LessThanOrEqual(body, endConst); // x.Key <= end

            var and = Expression.AndAlso(ge, le); // (x.Key >= start && x.Key <= end)

            // Ranges are chained with OrElse in input order, so the tree depth grows with the
            // number of ranges.
            rangesPart = rangesPart is null ? and : Expression.OrElse(rangesPart, and);
        }

        Expression final;
        if (setPart is not null && rangesPart is not null)
            final = Expression.OrElse(rangesPart, setPart);
        else if (rangesPart is not null)
            final = rangesPart;
        else if (setPart is not null)
            final = setPart;
        else
            final = Expression.Constant(false);

        return Expression.Lambda<Func<TEntity, bool>>(final, parameter);
    }


    /// <summary>
    /// Tries to get the common part of all the given intervals.
    /// </summary>
    /// <typeparam name="T">Type of values in intervals.</typeparam>
    /// <param name="intervals">Collection of intervals; at least two are required.</param>
    /// <param name="intersection">The common part of all intervals when it exists and has non-zero length.</param>
    /// <returns><see langword="true"/> if the intervals have a common part of non-zero length; otherwise <see langword="false"/>.</returns>
    /// <exception cref="ArgumentNullException">Indicates than input <paramref name="intervals"/> is null.</exception>
    public static bool TryGetIntersection<T>(this IEnumerable<Interval<T>> intervals, out Interval<T> intersection)
                    where T : IComparable<T>
    {
        ArgumentNullException.ThrowIfNull(intervals);
        using var enumerator = intervals.GetEnumerator();

        // Normalization: check [end, start] (it's tempting to check [start, end] because of the way to write the ranges [from, to] - but [end, start] is also valid - symmetry works here)
        static Interval<T> Normalize(Interval<T> x) =>
            x.Start.CompareTo(x.End) <= 0 ? x : new Interval<T>(x.End, x.Start);

        // Max and Min return the first argument on a tie, so equal bounds keep the existing value.
        static T Max(T a, T b) => a.CompareTo(b) >= 0 ? a : b;
        static T Min(T a, T b) => a.CompareTo(b) <= 0 ? a : b;

        if (!enumerator.MoveNext())
        {
            intersection = default;
            return false;
        }

        var current = Normalize(enumerator.Current);

        // A single interval has no intersection here; at least two are needed for true.
        if (!enumerator.MoveNext())
        {
            intersection = default;
            return false;
        }

        var next = Normalize(enumerator.Current);

        T start = Max(current.Start, next.Start);
        T end = Min(current.End, next.End);

        // Touching intervals such as [1, 3] and [3, 5] give start equal to end, which counts as no
        // intersection.
        if (start.CompareTo(end) >= 0)
        {
            intersection = default;
            return false;
        }

        while (enumerator.MoveNext())
        {
            var i = Normalize(enumerator.Current);

            if (i.Start.CompareTo(start) > 0)
                start = i.Start;

            if (i.End.CompareTo(end) < 0)
                end = i.End;

            // Stops at the first interval that empties the running intersection, leaving later
            // items unread.
            if (start.CompareTo(end) >= 0)
            {
                intersection = default;
                return false;
            }
        }

        intersection = new Interval<T>(start, end);
        return true;
    }

    /// <summary>
    /// Calculates the total duration during which at least two intervals overlap, using the specified distance
    /// function.
    /// </summary>
    /// <remarks>Only segments covered by at least two intervals contribute to the result. Intervals
    /// with zero length are ignored. For example, if three intervals overlap, the method sums the durations of all
    /// segments where two or more intervals are present.</remarks>
    /// <typeparam name="T">The type representing a point in time or sequence within each interval. Must implement IComparable{T} to support
    /// sorting and comparison.</typeparam>
    /// <param name="intervals">A collection of intervals to evaluate for overlap. Each interval is represented by its start and end points.</param>
    /// <param name="distance">A function that computes the duration between two points of type T, used to measure overlap segments.</param>
    /// <returns>A TimeSpan representing the total duration during which at least two intervals overlap. Returns <see
    /// cref="TimeSpan.Zero"/> if fewer than two intervals provided non-zero length, or if no overlaps occur.</returns>
    /// <exception cref="ArgumentNullException">Thrown if <paramref name="intervals"/> or <paramref name="distance"/> is null.</exception>
    public static TimeSpan TotalCommonOverlap<T>(this IEnumerable<Interval<T>> intervals, Func<T, T, TimeSpan> distance)
        where T : IComparable<T>
    {
        ArgumentNullException.ThrowIfNull(intervals);
        ArgumentNullException.ThrowIfNull(distance);

        var events = new List<(T Time, int Type)>();

        foreach (var interval in intervals)
        {
            var i = Normalize(interval);

            // A zero-length interval adds nothing to coverage and would otherwise take two event
            // slots towards the minimum count.
            if (i.Start.CompareTo(i.End) == 0) // length == 0 - ignore
                continue;

            events.Add((i.Start, +1)); // +1 - begin
            events.Add((i.End, -1)); // -1 - end
        }

        // Four events mean at least two non-empty intervals; fewer cannot overlap.
        if (events.Count < 4)
            return TimeSpan.Zero; // there must be at least two different intervals

        events.Sort((a, b) =>
        {
            // order first by time, then ends - begins (-1 before +1)
            int cmp = a.Time.CompareTo(b.Time);
            if (cmp != 0)
                return cmp;

            // Ends sort before begins at the same time, so [1, 3] and [3, 5] do not count as
            // overlapping at 3.
            return a.Type.CompareTo(b.Type);
        });

        static Interval<T> Normalize(Interval<T> x) =>
            x.Start.CompareTo(x.End) <= 0 ? x : new Interval<T>(x.End, x.Start);

        TimeSpan total = TimeSpan.Zero;
        int activeCount = 0;
        T prevTime = events[0].Time;

        foreach (var ev in events)
        {
            T currTime = ev.Time;
            int type = ev.Type;

            // The count before applying this event describes the segment from the previous event
            // up to this one; with [0, 10], [5, 15] and [8, 12], the segment 5 to 15... gives 5
            // counted from 5 to 10 plus 2 from 10 to 12, total 7.
            if (activeCount >= 2) // more active intervals -> add
                total += distance(prevTime, currTime);

            activeCount += type;

            prevTime = currTime;
        }

        return total;
    }

    /// <summary>
    /// Calculates the total duration during which at least two intervals overlap.
    /// </summary>
    /// <remarks>Intervals with zero length are ignored. The method is optimized for <see
    /// cref="DateTime"/> values and uses their natural ordering.</remarks>
    /// <param name="intervals">A sequence of intervals represented by their start and end times. Each interval is considered to start at its
    /// <see cref="Interval{T}.Start"/> and end at its <see cref="Interval{T}.End"/>.  The order of the intervals does not
    /// matter.</param>
    /// <returns>A <see cref="TimeSpan"/> representing the total duration during which at least two intervals overlap. Returns
    /// <see cref="TimeSpan.Zero"/> if fewer than two intervals overlap.</returns>
    public static TimeSpan TotalCommonOverlap(this IEnumerable<Interval<DateTime>> intervals)
        => TotalCommonOverlap(intervals, (a, b) => b - a);

    /// <inheritdoc cref="TotalCommonOverlap(IEnumerable{Interval{DateTime}})"/>
    public static TimeSpan TotalCommonOverlap(this IEnumerable<IInterval<DateTime>> intervals)
        => TotalCommonOverlap(intervals.Select(x => x.GetInterval()), (a, b) => b - a);

    /// <inheritdoc cref="TotalCommonOverlap(IEnumerable{Interval{DateTime}})"/>
    public static TimeSpan TotalCommonOverlap(this IEnumerable<Interval<DateTimeOffset>> intervals)
        => TotalCommonOverlap(intervals, (a, b) => b - a);

    /// <inheritdoc cref="TotalCommonOverlap(IEnumerable{Interval{DateTime}})"/>
    public static TimeSpan TotalCommonOverlap(this IEnumerable<IInterval<DateTimeOffset>> intervals)
        => TotalCommonOverlap(intervals.Select(x => x.GetInterval()), (a, b) => b - a);

    /// <summary>
    /// Gets the gaps between the input intervals. Resulted gap intervals are unied and ordered by ascending order.
    /// </summary>
    /// <typeparam name="T">Type of values in intervals.</typeparam>
    /// <param name="intervals">Collection of intervals.</param>
    /// <returns>Restulted gaps.</returns>
    /// <exception cref="ArgumentNullException">Indicates than input <paramref name="intervals"/> is null.</exception>
    public static IEnumerable<Interval<T>> Gaps<T>([NotNull] this IEnumerable<Interval<T>> intervals)
                        where T : IComparable<T>
    {
        ArgumentNullException.ThrowIfNull(intervals, nameof(intervals));

        static Interval<T> Normalize(Interval<T> d) =>
            d.Start.CompareTo(d.End) <= 0 ? d : new Interval<T>(d.End, d.Start);

        // Ordering by start lets one pass merge overlapping intervals; normalizing first makes
        // reversed intervals behave like their forward form.
        List<Interval<T>> ordered = [.. intervals.Select(x => Normalize(x)).OrderBy(g => g.Start).ThenBy(o => o.End)];

        // Fewer than two intervals cannot leave a gap between them.
        if (ordered.Count <= 1)
            yield break;

        Interval<T> current = ordered[0];

        for (int i = 1; i < ordered.Count; i++)
        {
            var next = ordered[i];
            // A gap exists only when the next start lies strictly after the merged end; touching
            // intervals produce no gap.
            if (next.Start.CompareTo(current.End) > 0)
            {
                yield return new(current.End, next.Start);
                current = next;
                continue;
            }
            // A contained interval must not shrink the merged end, so only a later end extends it.
            if (next.End.CompareTo(current.End) > 0)
            {
                current = new(current.Start, next.End);
            }
        }
    }

    /// <summary>
    /// Gets the gaps between the input intervals. Resulted gap intervals are unied and ordered by ascending order.
    /// </summary>
    /// <typeparam name="T">Type of values in intervals.</typeparam>
    /// <param name="intervals">Collection of intervals.</param>
    /// <param name="zeroTolerance">The flag indicates the how less than zero is small enough to count it as just zero.</param>
    /// <returns>Restulted gaps.</returns>
    /// <exception cref="ArgumentNullException">Indicates than input <paramref name="intervals"/> is null.</exception>
    public static IEnumerable<Interval<T>> Gaps<T>([NotNull] this IEnumerable<Interval<T>> intervals, T zeroTolerance)
                        where T : IComparable<T>, ISubtractionOperators<T, T, T>, IComparisonOperators<T, T, bool>
    {
        // Gaps whose length is within the tolerance are dropped after the gaps are computed.
        foreach (var g in Gaps(intervals).ExcludingZeroLength(zeroTolerance))
            yield return g;
    }

    /// <inheritdoc cref="Gaps{T}(IEnumerable{Interval{T}})"/>
    public static IEnumerable<Interval<T>> Gaps<T>([NotNull] this IEnumerable<IInterval<T>> intervals)
                        where T : IComparable<T>
        => Gaps(intervals.Select(i => i.GetInterval()));

}
