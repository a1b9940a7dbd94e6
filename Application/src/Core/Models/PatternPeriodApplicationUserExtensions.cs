/*
 * Collapses each user's consecutive schedule assignments into single spans and filters assignments
 * by a date range. MergeNeighbours sorts by StartDate, groups by UserId and walks each group in
 * date order. It joins a record to the previous one when the record starts exactly one day after
 * the previous ends and points to the same pattern period. With validateHours it also requires
 * that the pattern days picked by each record's Offset have the same time definitions, checked
 * through HaveSameWorkingHours, GetPatternDayForOffset and HaveSameTimeDefinitions. Results are
 * produced lazily, so the argument check runs only during enumeration.
 */
using Domain;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Models;

public static class PatternPeriodApplicationUserExtensions
{
    /// <summary>
    /// Merges any neighbour schedules that are with same pattern period ID
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    public static IEnumerable<PatternPeriodApplicationUser> MergeNeighbours(this IEnumerable<PatternPeriodApplicationUser> items)
    {
        return MergeNeighbours(items, false);
    }

    /// <summary>
    /// Merges neighbour schedules that are with same pattern period ID
    /// </summary>
    /// <param name="items"></param>
    /// <param name="validateHours">When true, validates if the neighboring pattern's working hours are the same before merging</param>
    /// <returns></returns>
    public static IEnumerable<PatternPeriodApplicationUser> MergeNeighbours(this IEnumerable<PatternPeriodApplicationUser> items, bool validateHours)
    {
        // Adjacency means StartDate minus the previous EndDate is exactly one day, so a record
        // ending on some date joins one starting on the next date. A gap, an overlap or any
        // time-of-day difference breaks the chain.
        var daySpan = TimeSpan.FromDays(1);
        var sources = items
                        .OrderBy(x => x.StartDate);

        // GroupBy keeps the StartDate order inside each group, which the walk below relies on.
        // Groups come out in the order each user first appears.
        var groupedByUser = sources
                                .GroupBy(x => x.UserId);

        foreach (var sameUserSchedules in groupedByUser)
        {
            PatternPeriodApplicationUser merged = null;
            PatternPeriodApplicationUser last = null;
            foreach (var userSchedule in sameUserSchedules)
            {
                // A record must name its pattern by Id or by instance, otherwise the sameness test
                // below has nothing to compare.
                if (userSchedule.PatternPeriod == null && userSchedule.PatternPeriodId == 0)
                {
                    throw new ArgumentException("Both PatternPeriod instance and PatternPeriodId cannot be default value.");
                }

                // The same pattern means an equal non-zero PatternPeriodId or an equal non-null
                // PatternPeriod instance.
                bool same = last != null && userSchedule.StartDate - last.EndDate == daySpan &&
                                ((last.PatternPeriodId == userSchedule.PatternPeriodId && last.PatternPeriodId != 0) ||
                                (last.PatternPeriod == userSchedule.PatternPeriod && last.PatternPeriod != null));

                if (same && validateHours)
                {
                    same = HaveSameWorkingHours(last, userSchedule);
                }

                if (same)
                {
                    // A chain starts from a clone of its first record, which keeps that record's
                    // StartDate. Each later link raises Priority to the highest seen so far and
                    // moves EndDate forward. For example, a span from day 1 to day 10 with
                    // priority 1 followed by one from day 11 to day 20 with priority 3 gives day 1
                    // to day 20 with priority 3.
                    merged ??= last.Clone();

                    merged.Priority = Math.Max(merged.Priority, userSchedule.Priority);
                    merged.EndDate = userSchedule.EndDate;
                }
                else if (last != null)
                {
                    // A chain just broke, so the merged span is emitted, or the previous record
                    // unchanged if nothing was merged, and the current record starts a new chain.
                    if (merged != null)
                    {
                        yield return merged;
                        merged = null;
                    }
                    else
                    {
                        yield return last;
                    }
                }

                // Each comparison uses the latest raw record, not merged, so every link is checked
                // against its direct predecessor.
                last = userSchedule;
            }

            // Every group has at least one record, so this emits the user's final span or record.
            yield return merged ?? last;
            merged = null;
        }
    }

    private static bool HaveSameWorkingHours(PatternPeriodApplicationUser first, PatternPeriodApplicationUser second)
    {
        var firstPattern = first.PatternPeriod;
        var secondPattern = second.PatternPeriod;

        if (firstPattern == null || secondPattern == null)
        {
            // Without both patterns loaded their hours can't be read, so matching falls back to
            // equal ids.
            return first.PatternPeriodId == second.PatternPeriodId;
        }

        var firstDay = GetPatternDayForOffset(firstPattern, first.Offset);
        var secondDay = GetPatternDayForOffset(secondPattern, second.Offset);

        if (firstDay == null || secondDay == null)
        {
            return false;
        }

        return HaveSameTimeDefinitions(firstDay, secondDay);
    }

    private static PatternDay GetPatternDayForOffset(PatternPeriod pattern, int offset)
    {
        if (pattern?.Days == null || !pattern.Days.Any())
        {
            return null;
        }

        // Offset wraps around the pattern length, and negative values are brought into range. With
        // 3 days and an offset of -1, -1 % 3 = -1, which becomes 2, the last day by Index.
        var totalDaysInPattern = pattern.Days.Count;

        var dayIndex = offset % totalDaysInPattern;
        if (dayIndex < 0)
        {
            dayIndex += totalDaysInPattern;
        }

        // Days are taken in Index order, so dayIndex is a position in that order, not an Index
        // value.
        return pattern.Days
            .OrderBy(d => d.Index)
            .Skip(dayIndex)
            .FirstOrDefault()?
            .PatternDay;
    }

    private static bool HaveSameTimeDefinitions(PatternDay firstDay, PatternDay secondDay)
    {
        if (firstDay == null || secondDay == null)
        {
            return false;
        }

        if (firstDay.DayOff != secondDay.DayOff)
        {
            return false;
        }

        // Two day-off days match whatever their time definitions are.
        if (firstDay.DayOff && secondDay.DayOff)
        {
            return true;
        }

        // A missing definition collection counts as empty, and both lists are sorted by Index
        // before being paired by position.
        var firstDefinitions = firstDay.TimeDefinitions?
            .OrderBy(td => td.Index)
            .ToList() ?? new List<PatternDayTimeDefinition>();

        var secondDefinitions = secondDay.TimeDefinitions?
            .OrderBy(td => td.Index)
            .ToList() ?? new List<PatternDayTimeDefinition>();

        if (firstDefinitions.Count != secondDefinitions.Count)
        {
            return false;
        }

        for (int i = 0; i < firstDefinitions.Count; i++)
        {
            var first = firstDefinitions[i];
            var second = secondDefinitions[i];

            if (first.StartTime != second.StartTime ||
                first.EndTime != second.EndTime ||
                first.WorkTimeTicks != second.WorkTimeTicks ||
                first.BelongsToWorkTime != second.BelongsToWorkTime)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Keeps the schedules whose period overlaps the given dates, in their original order. A null
    /// EndDate is open-ended.
    /// </summary>
    public static IEnumerable<PatternPeriodApplicationUser> GetSchedulesBetweenDates(this IEnumerable<PatternPeriodApplicationUser> items, DateTime startDate, DateTime endDate)
    {
        // Both bounds are inclusive, so a schedule that ends on startDate or starts on endDate is
        // kept.
        return items.Where(c => c.StartDate <= endDate && (c.EndDate == null || c.EndDate >= startDate));
    }
}
