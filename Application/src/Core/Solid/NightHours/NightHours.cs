/*
 * Counts how much of a work period falls inside a nightly window that runs from nightStart past
 * midnight to nightEnd. Periods within one date are resolved directly. Longer periods add up the
 * partial nights at both ends, then add one whole night for each full day in between.
 */
namespace Application.Core.Solid.NightHours;

public static class NightHours
{
    public static TimeSpan Calculate(DateTime start, DateTime end, TimeSpan nightStart, TimeSpan nightEnd)
    {
        if (start > end)
        {
            return TimeSpan.Zero;
        }

        if (start.Date == end.Date && start.TimeOfDay >= nightEnd && end.TimeOfDay <= nightStart)
        {
            return TimeSpan.Zero;
        }

        // optimize performance basic case
        if (start.Date == end.Date)
        {
            // Both times fall in a single night segment, so the whole span counts. For example,
            // 23:00–23:30 with a 22:00–06:00 window gives 30 minutes.
            if (start.TimeOfDay > nightStart || end.TimeOfDay < nightEnd)
            {
                return end - start;
            }

            // The span crosses daytime, so the early-morning part and the late-evening part are
            // added. For example, 05:00–23:00 gives 1h + 1h.
            var bottomSpan = TimeSpan.Zero;
            if (start.TimeOfDay < nightEnd)
            {
                bottomSpan += (nightEnd - start.TimeOfDay);
            }

            if (end.TimeOfDay > nightStart)
            {
                bottomSpan += (end.TimeOfDay - nightStart);
            }

            return bottomSpan;
        }

        var hoursWorked = TimeSpan.Zero;

        // work time starts within night hours
        if (start.TimeOfDay < nightEnd)
        {
            hoursWorked += (nightEnd - start.TimeOfDay);
        }
        if (start.TimeOfDay < nightStart)
        {
            hoursWorked += (new TimeSpan(24, 0, 0) - nightStart);
        }
        else
        {
            hoursWorked += (new TimeSpan(24, 0, 0) - start.TimeOfDay);
        }

        // work time ends within night hours
        if (end.TimeOfDay > nightStart)
        {
            hoursWorked += (end.TimeOfDay - nightStart);
        }

        if (end.TimeOfDay > nightEnd)
        {
            hoursWorked += nightEnd;
        }
        else
        {
            hoursWorked += end.TimeOfDay;
        }

        // reduce full days
        var diff = (end - start).Days;
        // A full middle day is counted only when the end clock time is earlier than the start
        // clock time. For example, 20:00 to 07:00 two days later: the two ends give 2h + 6h, Days
        // is 1, and one 8h night is added, for 16h in total.
        if (end.TimeOfDay >= start.TimeOfDay)
        {
            diff--;
        }

        if (diff > 0)
        {
            var nightHour = new TimeSpan(24, 0, 0) - nightStart + nightEnd;
            hoursWorked += (nightHour * diff);
        }

        return hoursWorked;
    }
}
