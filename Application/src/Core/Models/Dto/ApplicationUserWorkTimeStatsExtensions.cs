/*
 * Sums the worked and scheduled time of the per-date stats whose Date falls between from and to,
 * both ends included. The result echoes the requested range, even when no stats match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Models.Dto;

public static class ApplicationUserWorkTimeStatsExtensions
{
    public static ApplicationUserWorkTimeBetweenDatesStats AggregateByDates(
        this IEnumerable<ApplicationUserWorkTimeDateStats> stats, DateOnly from, DateOnly to)
    {
        var totalWorkedTime = TimeSpan.Zero;
        var totalScheduledTime = TimeSpan.Zero;

        // If from is after to, nothing matches and both totals stay zero.
        foreach (var stat in stats.Where(x => x.Date >= from && x.Date <= to))
        {
            totalWorkedTime += stat.TotalWorkedTime;
            totalScheduledTime += stat.TotalScheduledTime;
        }

        return new ApplicationUserWorkTimeBetweenDatesStats
        {
            Start = from,
            End = to,
            TotalWorkedTime = totalWorkedTime,
            TotalScheduledTime = totalScheduledTime,
        };
    }
}
