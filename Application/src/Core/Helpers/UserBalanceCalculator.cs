/*
 * The Add methods and SetSchedule only record data, and the Get methods recompute from it on every
 * call. Calls may therefore come in any order, and each result reflects everything added so far.
 * GetTotalBalance adds the merged worked time to GetBalanceFromApplications.
 */
using Domain;

namespace Application.Core.Helpers;

/// <summary>
/// Sums a user's time on one day: work times (overlaps counted once) and the time that
/// applications credit. An application credits its balance at most for the part of its span that
/// no work time covers; an optional one only for the part inside the day's schedule.
/// </summary>
public class UserBalanceCalculator
{
    private readonly List<(DateTime Start, DateTime End)> _workTimes = new();
    private readonly List<(DateTime Start, DateTime End, TimeSpan Balance, bool Optional)> _applications = new();
    private CalendarDay? _schedule;

    public void AddBalanceFromApplication(DateTime start, DateTime end, TimeSpan balance, bool optional)
    {
        _applications.Add((start, end, balance, optional));
    }

    public void AddBalanceFromWorkTimes(DateTime start, DateTime end)
    {
        // Empty or reversed work intervals are dropped.
        if (end > start)
            _workTimes.Add((start, end));
    }

    public void SetSchedule(CalendarDay? calendarDay)
    {
        _schedule = calendarDay;
    }

    public TimeSpan GetBalanceFromApplications()
    {
        var work = Merge(_workTimes);
        var total = TimeSpan.Zero;

        foreach (var application in _applications)
        {
            var start = application.Start;
            var end = application.End;

            if (application.Optional && _schedule?.ScheduleStart is { } scheduleStart && _schedule.ScheduleEnd is { } scheduleEnd)
            {
                // A schedule ending at or before its start crosses midnight, so 22:00 to 06:00
                // becomes 22:00 to 06:00 the next day.
                if (scheduleEnd <= scheduleStart)
                    scheduleEnd = scheduleEnd.AddDays(1);
                start = start > scheduleStart ? start : scheduleStart;
                end = end < scheduleEnd ? end : scheduleEnd;
                if (end <= start)
                    continue;
            }

            // A span with no length credits its full balance; an optional span clipped to nothing
            // never reaches this point.
            if (end <= start)
            {
                total += application.Balance;
                continue;
            }

            // Example: an application from 08:00 to 16:00 with 8 hours of balance, against work
            // from 10:00 to 12:00, leaves 6 hours uncovered, so 6 hours are credited.
            var uncovered = end - start - Overlap(work, start, end);
            total += uncovered < application.Balance ? uncovered : application.Balance;
        }

        return total;
    }

    public TimeSpan GetTotalBalance()
    {
        var worked = Merge(_workTimes).Aggregate(TimeSpan.Zero, (sum, c) => sum + (c.End - c.Start));
        return worked + GetBalanceFromApplications();
    }

    private static List<(DateTime Start, DateTime End)> Merge(IEnumerable<(DateTime Start, DateTime End)> intervals)
    {
        var merged = new List<(DateTime Start, DateTime End)>();
        // After sorting by start, intervals that overlap or touch are joined, so 08-10, 09-12 and
        // 12-13 become 08-13.
        foreach (var interval in intervals.OrderBy(c => c.Start))
        {
            if (merged.Count > 0 && interval.Start <= merged[^1].End)
            {
                if (interval.End > merged[^1].End)
                    merged[^1] = (merged[^1].Start, interval.End);
            }
            else
            {
                merged.Add(interval);
            }
        }
        return merged;
    }

    /// <summary>
    /// Expects merged, non-overlapping intervals, so no stretch of work is subtracted twice.
    /// </summary>
    private static TimeSpan Overlap(List<(DateTime Start, DateTime End)> merged, DateTime start, DateTime end)
    {
        var overlap = TimeSpan.Zero;
        foreach (var interval in merged)
        {
            var s = interval.Start > start ? interval.Start : start;
            var e = interval.End < end ? interval.End : end;
            if (e > s)
                overlap += e - s;
        }
        return overlap;
    }
}
