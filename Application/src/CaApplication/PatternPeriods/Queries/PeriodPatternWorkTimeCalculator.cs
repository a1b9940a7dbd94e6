/*
 * Sums the work time over any day and time-definition types through caller-supplied accessors,
 * then formats the total with ToShortTime. A day whose definitions are null adds nothing.
 */
using Domain.Helpers;

namespace Application.CaApplication.PatternPeriods.Queries;

public static class PeriodPatternWorkTimeCalculator
{
    public static string CalculateTotalDaysWorkTime<TDay, TTimeDefinition>(
        IEnumerable<TDay> days,
        Func<TDay, IEnumerable<TTimeDefinition>?> getTimeDefinitions,
        Func<TTimeDefinition, TimeSpan> getStartTime,
        Func<TTimeDefinition, TimeSpan> getEndTime)
    {
        long totalTicks = 0L;

        foreach (var day in days)
        {
            var timeDefinitions = getTimeDefinitions(day);
            if (timeDefinitions is null)
                continue;

            foreach (var entry in timeDefinitions)
            {
                totalTicks += GetDurationInTicks(getStartTime(entry), getEndTime(entry));
            }
        }

        return TimeSpan.FromTicks(totalTicks).ToShortTime();
    }

    private static long GetDurationInTicks(TimeSpan startTime, TimeSpan endTime)
    {
        // An end at or before the start is read as crossing midnight: 22:00 to 06:00 becomes 22:00
        // to 30:00, or 8 hours. Equal times count as a full 24 hours.
        if (startTime >= endTime)
        {
            endTime = endTime.Add(TimeSpan.FromDays(1));
        }
        return (endTime - startTime).Ticks;
    }
}
