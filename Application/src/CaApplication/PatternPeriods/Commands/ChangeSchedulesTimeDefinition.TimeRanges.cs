/*
 * Turns the record's start, end and break times into ordered ranges; ComputeTimeRanges works on
 * offsets that may pass 24 hours, and Range turns each back into a time of day through
 * NormalizeToDay.
 */
namespace Application.CaApplication.PatternPeriods.Commands
{
   public sealed partial record ChangeSchedulesTimeDefinition
   {
        /// <summary>
        /// Splits the day from StartTime to EndTime into work and break ranges in time order; an end
        /// at or before the start runs past midnight. Breaks are cut to the day; a day without a
        /// start or end has no ranges.
        /// </summary>
        private TimeRange[] ComputeTimeRanges()
        {
            if (StartTime is null || EndTime is null)
                return [];

            var day = TimeSpan.FromDays(1);
            var start = StartTime.Value.ToTimeSpan();
            var end = EndTime.Value.ToTimeSpan();
            // For example, 22:00 to 06:00 becomes 22:00 to 30:00, a length of 8 hours.
            if (end <= start)
                end += day;
            var length = end - start;

            var breaks = (Breaks ?? [])
                .Select(b =>
                {
                    var breakStart = b.BreakStart.ToTimeSpan();
                    // A break earlier than the start belongs to the next day: with a 22:00 start,
                    // a 01:00 break becomes 25:00.
                    if (breakStart < start)
                        breakStart += day;
                    var breakEnd = b.BreakEnd.ToTimeSpan();
                    if (breakEnd < breakStart)
                        breakEnd += day;
                    return (Start: start + Clamp(breakStart - start, length), End: start + Clamp(breakEnd - start, length), b.WorkTime);
                })
                .Where(b => b.End > b.Start)
                .OrderBy(b => b.Start)
                .ToList();

            var ranges = new List<TimeRange>();
            // The cursor marks where the last range ended; a break overlapping an earlier one
            // starts at the cursor, so ranges never overlap.
            var cursor = start;
            foreach (var b in breaks)
            {
                // The gap before a break counts fully as work time.
                if (b.Start > cursor)
                    ranges.Add(Range(cursor, b.Start, false, b.Start - cursor, day));
                var breakFrom = b.Start > cursor ? b.Start : cursor;
                if (b.End > breakFrom)
                    ranges.Add(Range(breakFrom, b.End, true, b.WorkTime, day));
                if (b.End > cursor)
                    cursor = b.End;
            }

            // The stretch after the last break closes the day as work time.
            if (cursor < end)
                ranges.Add(Range(cursor, end, false, end - cursor, day));

            return [.. ranges];
        }

        private static TimeRange Range(TimeSpan from, TimeSpan to, bool isBreak, TimeSpan workTime, TimeSpan day) =>
            new(TimeOnly.FromTimeSpan(NormalizeToDay(from, day)), TimeOnly.FromTimeSpan(NormalizeToDay(to, day)), isBreak, workTime);
   }
}
