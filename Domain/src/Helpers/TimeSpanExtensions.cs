namespace Domain.Helpers;

public static class TimeSpanExtensions
{
    /// <summary>
    /// Parses a decimal hours string (e.g., "8.20") into TimeSpan where the fractional part is a fraction of an hour.
    /// Returns true if parsing succeeded; otherwise false.
    /// </summary>
    public static bool TryParseDecimalHours(this string input, out TimeSpan result)
    {
        result = TimeSpan.Zero;
        // Comma input such as "8,20" is normalised first so the invariant-culture parse accepts
        // it.
        input = input.NumberStringCommaToDot();

        if (!double.TryParse(input, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var v))
            return false;

        // The cast truncates toward zero, so the fraction is a fraction of an hour, not minutes:
        // 8.20 gives 8h 12m.
        var hours = (int)v;
        var fractional = v - hours;
        var minutes = (int)Math.Round(fractional * 60);
        // 7.995 gives round(59.7) = 60 minutes, carried over into 8h 00m.
        if (minutes == 60) // carry rounding
        {
            hours += 1;
            minutes = 0;
        }

        result = new TimeSpan(hours, minutes, 0);
        return true;
    }

    /// <summary>
    /// Rounds the TimeSpan to the nearest minute. With detectNegativeTime a negative span is rounded
    /// by its length and keeps its sign, so -1:30:20 gives -1:30.
    /// </summary>
    public static TimeSpan RoundToNearestMinute(this TimeSpan time, bool roundUp = true, bool detectNegativeTime = false)
    {
        if (detectNegativeTime && time < TimeSpan.Zero)
            return -time.Negate().RoundToNearestMinute(roundUp);

        // Floor drops the seconds; the branches below decide whether to add one minute back.
        var totalMinutes = (int)Math.Floor(time.TotalMinutes);

        if (roundUp)
        {
            // With roundUp, exactly 30 seconds rounds up; without it, exactly 30 rounds down.
            if (time.Seconds < 30)
                return TimeSpan.FromMinutes(totalMinutes);
            else
                return TimeSpan.FromMinutes(totalMinutes + 1);
        }
        else
        {
            if (time.Seconds > 30)
                return TimeSpan.FromMinutes(totalMinutes + 1);
            else
                return TimeSpan.FromMinutes(totalMinutes);
        }
    }
}
