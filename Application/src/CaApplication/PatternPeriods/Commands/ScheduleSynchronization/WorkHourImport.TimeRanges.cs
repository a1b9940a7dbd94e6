namespace Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization;

public partial class WorkHourImport
{
    /// <summary>
    /// Splits the day from StartTime to EndTime into work and break ranges in time order; an end
    /// at or before the start runs past midnight. Breaks are cut to the day; a day without a start
    /// or end has no ranges.
    /// </summary>
    private TimeRange[] ComputeTimeRanges()
    {
        if (StartTime is null || EndTime is null)
            return [];

        var day = TimeSpan.FromDays(1);
        var start = StartTime.Value;
        var end = EndTime.Value;
        if (end <= start)
            end += day;
        var length = end - start;

        var breaks = (Breaks ?? [])
            .Select(b =>
            {
                var breakStart = b.StartTime;
                if (breakStart < start)
                    breakStart += day;
                var breakEnd = b.EndTime;
                if (breakEnd < breakStart)
                    breakEnd += day;
                return (Start: start + Clamp(breakStart - start, length), End: start + Clamp(breakEnd - start, length), b.WorkTime);
            })
            .Where(b => b.End > b.Start)
            .OrderBy(b => b.Start)
            .ToList();

        var ranges = new List<TimeRange>();
        var cursor = start;
        foreach (var b in breaks)
        {
            if (b.Start > cursor)
                ranges.Add(new TimeRange(ToDayTime(cursor, day), ToDayTime(b.Start, day), false, b.Start - cursor));
            var breakFrom = b.Start > cursor ? b.Start : cursor;
            if (b.End > breakFrom)
                ranges.Add(new TimeRange(ToDayTime(breakFrom, day), ToDayTime(b.End, day), true, b.WorkTime));
            if (b.End > cursor)
                cursor = b.End;
        }

        if (cursor < end)
            ranges.Add(new TimeRange(ToDayTime(cursor, day), ToDayTime(end, day), false, end - cursor));

        return [.. ranges];
    }
}
