/*
 * Sums durations and work time over a day's time definitions and over cached period times, and
 * collects break entries. An entry counts as a break when its Break flag is set or its Name
 * contains BreakKey, ignoring case. Clock spans come from GetDiff, which treats an end at or
 * before the start as falling on the next day. The work-time sums read each entry's ticks through
 * ScheduleTimeModelExtensions.GetWorkTimeTicks and skip entries that have no WorkTimeTicks.
 */
using Application.Core.Repositories.Calendar;
using Domain;
using Domain.CalendarDays;
using Domain.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Models;

public static class PatternDayTimeDefinitionExtensions
{
    /// <summary>
    /// Matched inside entry names with a case-insensitive Contains, so any name containing it
    /// counts as a break even without the Break flag.
    /// </summary>
    private const string BreakKey = "przerwa";

    /// <summary>
    /// Calculates sum work time of each definition. Work time must be filled. 
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public static string CalculateWorkTimeOfTimeDefinitions(this ICollection<PatternDayTimeDefinition> list)
    {
        var total = list.CalculateWorkTimeOfTimeDefinitionsTimeSpan();

        // The result stays null when the list is empty, because the TimeSpan sum is null in that
        // case.
        return total?.ToShortTime();
    }

    /// <summary>
    /// Represents total break hours based on <see cref="PatternPeriodTimeCacheModel.Break"/> == true flag
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public static TimeSpan CalculateBreakHours(this List<PatternPeriodTimeCacheModel> list)
    {
        if (list.Count == 0)
        {
            return TimeSpan.Zero;
        }

        var sumOfBreakTimes = TimeSpan.Zero;
        foreach (var model in list)
        {
            // Break length here is the clock span from StartTime to EndTime, not WorkTimeTicks.
            // For example, 23:30 to 00:15 adds 45 minutes through the midnight wrap in GetDiff.
            if (model.Break || model.Name.Contains(BreakKey, StringComparison.OrdinalIgnoreCase) )
            {
                var diff = GetDiff(model.StartTime, model.EndTime);
                sumOfBreakTimes += diff;
            }
        }

        return sumOfBreakTimes;
    }

    /// <summary>
    /// Represents total worktime for break
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public static TimeSpan CalculateBreakWorkHours(this List<PatternPeriodTimeCacheModel> list)
    {
        if (list.Count == 0)
        {
            return TimeSpan.Zero;
        }

        var sumOfBreakTimes = TimeSpan.Zero;
        foreach (var model in list)
        {
            if (model.Break || model.Name.Contains(BreakKey, StringComparison.OrdinalIgnoreCase) )
            {
                // Breaks with no WorkTimeTicks add nothing, so a list of such breaks sums to zero
                // rather than to their clock span.
                if (model.WorkTimeTicks.HasValue)
                {
                    sumOfBreakTimes += TimeSpan.FromTicks(ScheduleTimeModelExtensions.GetWorkTimeTicks(model));
                }
            }
        }

        return sumOfBreakTimes;
    }

    /// <summary>
    /// Wraps over midnight: a start of 22:00 and an end of 06:00 give 30:00 - 22:00 = 8 hours. An
    /// equal start and end count as a full 24 hours, not zero.
    /// </summary>
    private static TimeSpan GetDiff(TimeSpan start, TimeSpan end)
    {
        if (start >= end)
        {
            end = end.Add(TimeSpan.FromDays(1));
        }
        return end - start;
    }

    /// <summary>
    /// Calculates sum timespan of each definition
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public static TimeSpan CalculateTimeDefinitionsTimeSpan(this ICollection<PatternDayTimeDefinition> list)
    {
        // Empty input gives zero. Unlike CalculateWorkTimeOfTimeDefinitionsTimeSpan, this method
        // never returns null.
        if (list.Count == 0)
        {
            return default(TimeSpan);
        }

        var total = new TimeSpan();
        foreach (var model in list)
        {
            var diff = GetDiff(model.StartTime, model.EndTime);
            total += diff;
        }

        return total;
    }

    /// <summary>
    /// Gets break timespans.
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public static List<BreakEntry> GetListOfBreaks(this List<PatternPeriodTimeCacheModel> list)
    {
        var periodBreaks = new List<BreakEntry>();

        foreach (var item in list)
        {
            // An entry with a null Name can only match through its Break flag.
            if (item.Break || (item.Name != null && item.Name.Contains(BreakKey, StringComparison.OrdinalIgnoreCase)))
            {
                // The raw WorkTimeTicks value is stored, or zero when it is unset, not the value
                // from GetWorkTimeTicks that the sums use.
                var ticks = item.WorkTimeTicks.HasValue ? TimeSpan.FromTicks(item.WorkTimeTicks.Value) : TimeSpan.Zero;
                var period = new BreakEntry(item.StartTime, item.EndTime, ticks);

                periodBreaks.Add(period);
            }
        }

        return periodBreaks;
    }

    /// <summary>
    /// Calculates sum timespan of each definition with property <see cref="PatternDayTimeDefinition.WorkTimeTicks"/> filled
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public static TimeSpan? CalculateWorkTimeOfTimeDefinitionsTimeSpan(this ICollection<PatternDayTimeDefinition> list)
    {
        // Null marks an empty list. A non-empty list where no entry has WorkTimeTicks returns
        // zero, so the two cases give different results.
        if (list.Count == 0)
        {
            return null;
        }

        var total = new TimeSpan();
        foreach (var model in list)
        {
            if (model.WorkTimeTicks.HasValue)
            {
                total += TimeSpan.FromTicks(ScheduleTimeModelExtensions.GetWorkTimeTicks(model));
            }
        }

        return total;
    }
}
