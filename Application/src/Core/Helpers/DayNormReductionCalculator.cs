using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Helpers;

/// <summary>
/// How much of a day's work norm is already taken by requests that conflict with work time, and
/// how much of it remains to be worked.
/// </summary>
public static class DayNormReductionCalculator
{
    /// <summary>
    /// Ticks of the requests that lie inside the schedule before the entrance; a request crossing
    /// the entrance or a schedule edge counts only with its part inside.
    /// </summary>
    public static long CalculateUsedBeforeEntrance(DateTime entrance, DateTime? scheduleStart, DateTime? scheduleEnd,
        IEnumerable<(DateTime StartTime, DateTime EndTime)> conflicts)
    {
        var from = scheduleStart ?? entrance.Date;
        var to = scheduleEnd.HasValue && scheduleEnd.Value < entrance ? scheduleEnd.Value : entrance;

        return conflicts
            .Select(c => (Start: c.StartTime > from ? c.StartTime : from, End: c.EndTime < to ? c.EndTime : to))
            .Where(c => c.End > c.Start)
            .Sum(c => (c.End - c.Start).Ticks);
    }

    /// <summary>
    /// The norm less what is taken, never below zero.
    /// </summary>
    public static long RemainingNormTicks(long normTicks, long usedTicks) => Math.Max(0, normTicks - usedTicks);
}
