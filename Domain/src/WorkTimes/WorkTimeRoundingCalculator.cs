/*
 * Snaps a clock time to a scheduled time using a rounding mode and a step in minutes. The After
 * modes act only on times later than the schedule and the Before modes only on earlier ones. The
 * three Round modes choose one of those by which side of the schedule the time falls on, then
 * recurse once. The out value holds the result, and the method returns true only when that value
 * moved.
 */
using Domain.Helpers;

namespace Domain.WorkTimes;

public static class WorkTimeRoundingCalculator
{
    public static bool TryRound(TimeSpan schedule, TimeSpan time, WorkTimeRounding rounding, int step, out TimeSpan roundedTime)
    {
        // Start from the input so every false return leaves the time unchanged.
        roundedTime = time;

        // A time already on the schedule needs no rounding in any mode.
        if (time == schedule)
            return false;


        switch (rounding)
        {
            case WorkTimeRounding.None:
                return false;

            case WorkTimeRounding.AfterRound:
            {
                var maxTime = schedule.Add(TimeSpan.FromMinutes(step));
                // Halfway point; dividing by 2d keeps fractions, so a step of 5 gives 2.5 minutes.
                var minTime = schedule.Add(TimeSpan.FromMinutes(step / 2d));

                // Example with schedule 09:00 and step 10: 09:03 falls back to 09:00, 09:07 goes
                // up to 09:10, and 09:10 or later is left alone.
                if (time > schedule && time < minTime)
                {
                    roundedTime = schedule;
                    return time != roundedTime;
                }

                if (time >= minTime && time < maxTime)
                {
                    roundedTime = maxTime;
                    return time != roundedTime;
                }

                return false;
            }

            case WorkTimeRounding.AfterRoundForward:
            {
                var maxTime = schedule.Add(TimeSpan.FromMinutes(step));

                if (time > schedule && time < maxTime)
                {
                    roundedTime = maxTime;
                    return time != roundedTime;
                }

                return false;
            }

            case WorkTimeRounding.AfterRoundBackward:
            {
                var maxTime = schedule.Add(TimeSpan.FromMinutes(step));

                // Unlike the forward mode, the upper bound is inclusive, so exactly schedule plus
                // step also drops back to the schedule.
                if (time > schedule && time <= maxTime)
                {
                    roundedTime = schedule;
                    return time != roundedTime;
                }

                return false;
            }

            case WorkTimeRounding.BeforeRound:
            {
                var minTime = schedule.Subtract(TimeSpan.FromMinutes(step));
                var maxTime = schedule.Subtract(TimeSpan.FromMinutes(step / 2d));

                // Example with schedule 09:00 and step 10: 08:52 goes back to 08:50 and 08:57 goes
                // up to 09:00, while 08:50 itself and earlier times are untouched.
                if (time > minTime && time < maxTime)
                {
                    roundedTime = minTime;
                    return time != roundedTime;
                }

                if (time >= maxTime && time < schedule)
                {
                    roundedTime = schedule;
                    return time != roundedTime;
                }

                return false;
            }

            case WorkTimeRounding.BeforeRoundForward:
            {
                var minTime = schedule.Subtract(TimeSpan.FromMinutes(step));

                // Here the lower bound is inclusive: with step 10, 08:50 is moved to 09:00.
                if (time >= minTime && time < schedule)
                {
                    roundedTime = schedule;
                    return time != roundedTime;
                }

                return false;
            }

            case WorkTimeRounding.BeforeRoundBackward:
            {
                var minTime = schedule.Subtract(TimeSpan.FromMinutes(step));

                if (time > minTime && time < schedule)
                {
                    roundedTime = minTime;
                    return time != roundedTime;
                }

                return false;
            }

            case WorkTimeRounding.Round:
            {
                var minTime = schedule.Subtract(TimeSpan.FromMinutes(step));
                var maxTime = schedule.Add(TimeSpan.FromMinutes(step));

                // Times outside the window from one step before to one step after the schedule are
                // left as they are.
                if (!time.Between(minTime, maxTime))
                    return false;

                // Equal times returned earlier, so the second branch sees only later times; the
                // recursive call sets roundedTime itself.
                return time < schedule
                    ? TryRound(schedule, time, WorkTimeRounding.BeforeRound, step, out roundedTime)
                    : TryRound(schedule, time, WorkTimeRounding.AfterRound, step, out roundedTime);
            }

            case WorkTimeRounding.RoundForward:
            {
                var minTime = schedule.Subtract(TimeSpan.FromMinutes(step));
                var maxTime = schedule.Add(TimeSpan.FromMinutes(step));

                if (!time.Between(minTime, maxTime))
                    return false;

                return time < schedule
                    ? TryRound(schedule, time, WorkTimeRounding.BeforeRoundForward, step, out roundedTime)
                    : TryRound(schedule, time, WorkTimeRounding.AfterRoundForward, step, out roundedTime);
            }

            case WorkTimeRounding.RoundBackward:
            {
                var minTime = schedule.Subtract(TimeSpan.FromMinutes(step));
                var maxTime = schedule.Add(TimeSpan.FromMinutes(step));

                if (!time.Between(minTime, maxTime))
                    return false;

                return time < schedule
                    ? TryRound(schedule, time, WorkTimeRounding.BeforeRoundBackward, step, out roundedTime)
                    : TryRound(schedule, time, WorkTimeRounding.AfterRoundBackward, step, out roundedTime);
            }
            default:
                // An undefined mode value is rejected rather than silently ignored.
                throw new ArgumentOutOfRangeException(nameof(rounding), rounding, null);
        }
    }
}
