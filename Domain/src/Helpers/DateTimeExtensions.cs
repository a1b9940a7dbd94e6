using System.Globalization;
using Domain.Common;
using Domain.Enums;

namespace Domain.Helpers;

/// <summary>
/// Date and time helpers: short "H:mm" texts, month starts, date parts and Unix timestamps.
/// </summary>
public static class DateTimeExtensions
{
    /// <summary>
    /// Hours and minutes of a span, e.g. "37:05" or "-1:30"; hours are not wrapped at 24.
    /// </summary>
    public static string ToShortTime(this TimeSpan time)
    {
        var sign = time < TimeSpan.Zero ? "-" : string.Empty;
        var abs = time.Duration();
        return $"{sign}{(long)abs.TotalHours}:{abs.Minutes:00}";
    }

    public static string? ToShortTime(this TimeSpan? time) => time?.ToShortTime();

    /// <summary>
    /// A number of hours as "H:mm".
    /// </summary>
    public static string ToShortTime(this double hours) => TimeSpan.FromHours(hours).ToShortTime();

    /// <summary>
    /// The time of day as "HH:mm"; null stays null.
    /// </summary>
    public static string? ToShortTime(this DateTime? date) => date?.ToString("HH:mm");

    public static string ToShortTime(this DateTime date) => date.ToString("HH:mm");

    public static DateTime GetFirstDayOfMonth(this DateTime date) => new(date.Year, date.Month, 1, 0, 0, 0, date.Kind);

    /// <summary>
    /// The same day at the given time of day.
    /// </summary>
    public static DateTime SetTimeSpan(this DateTime date, TimeSpan time) => date.Date.Add(time);

    public static DateOnly ToDateOnly(this DateTime date) => DateOnly.FromDateTime(date);

    public static TimeSpan TicksToTimeSpan(this long ticks) => TimeSpan.FromTicks(ticks);

    /// <summary>
    /// Milliseconds since the Unix epoch, the unit UnixTimestamp holds.
    /// </summary>
    public static long ToUnixTimestamp(this DateTime date) => new DateTimeOffset(date).ToUnixTimeMilliseconds();

    public static long? ToUnixTimestamp(this DateTime? date) => date?.ToUnixTimestamp();

    /// <summary>
    /// Midnight (local time) of the date as a Unix timestamp.
    /// </summary>
    public static long ToUnixTimestamp(this DateOnly date) => date.ToDateTime(TimeOnly.MinValue).ToUnixTimestamp();

    /// <summary>
    /// True when the time lies within the range, ends included.
    /// </summary>
    public static bool Between(this TimeSpan time, TimeSpan min, TimeSpan max) => time >= min && time <= max;

    /// <summary>
    /// The length from start to end, or null when either is missing.
    /// </summary>
    public static TimeSpan? CalculateWorkTime(TimeSpan? start, TimeSpan? end)
        => start.HasValue && end.HasValue ? end.Value - start.Value : null;

    public const string DateOnlyFormat = "yyyy-MM-dd";

    /// <summary>
    /// Reads a date in the given format; null, empty or other text gives null.
    /// </summary>
    public static DateTime? TryParse(string? value, string format)
        => DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : null;

    /// <summary>
    /// A date that is already read keeps its day; the format is not needed.
    /// </summary>
    public static DateTime? TryParse(DateTime? value, string format) => value?.Date;

    public static DateTime? ToDateTime(this string? value, string format) => TryParse(value, format);

    /// <summary>
    /// Reads a date in any standard form; unreadable text gives null.
    /// </summary>
    public static DateTime? ToDateTime(this string? value)
        => DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : null;

    public static DateTime? ToDateTime(this UnixTimestamp? timestamp) => timestamp?.ToDateTime();

    /// <summary>
    /// Reads a time of day such as "08:30", or hours as "H:mm" (as ToShortTime writes them, such as
    /// "152:00" or "-495:30"); unreadable text gives null.
    /// </summary>
    public static TimeSpan? TryToTimeSpan(this string? value)
        => TimeSpan.TryParse(value, CultureInfo.InvariantCulture, out var time) ? time
        : value?.Split(':') is [var hours, var minutes]
            && int.TryParse(hours, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var h)
            && int.TryParse(minutes, NumberStyles.None, CultureInfo.InvariantCulture, out var m) && m < 60
            ? TimeSpan.FromHours(h) + TimeSpan.FromMinutes(hours.StartsWith('-') ? -m : m) : null;

    public static TimeSpan ToTimeSpan(this string? value) => value.TryToTimeSpan() ?? TimeSpan.Zero;

    public static TimeSpan ToTimeSpan(this double milliseconds) => TimeSpan.FromMilliseconds(milliseconds);

    public static TimeOnly? ToTimeOnly(this string? value)
        => TimeOnly.TryParse(value, CultureInfo.InvariantCulture, out var time) ? time : null;

    public static double HoursToMilliseconds(this double hours) => hours * 3_600_000;

    /// <summary>
    /// A number of minutes as "H:mm".
    /// </summary>
    public static string MinutesToTime(this short minutes) => TimeSpan.FromMinutes(minutes).ToShortTime();

    /// <summary>
    /// An "H:mm" text (hours not wrapped at 24, optionally negative) as minutes; empty is 0.
    /// </summary>
    public static int TimeToMinutes(this string? time)
    {
        if (string.IsNullOrWhiteSpace(time))
            return 0;
        var text = time.Trim();
        var negative = text.StartsWith('-');
        var parts = text.TrimStart('-').Split(':');
        var minutes = int.Parse(parts[0], CultureInfo.InvariantCulture) * 60
                      + (parts.Length > 1 ? int.Parse(parts[1], CultureInfo.InvariantCulture) : 0);
        return negative ? -minutes : minutes;
    }

    /// <summary>
    /// An elapsed time in milliseconds as "H:mm:ss.fff".
    /// </summary>
    public static string MillisecondsToTime(this long milliseconds) => ((UnixTimestamp)milliseconds).MillisecondsToTime();

    public static string MillisecondsToTime(this UnixTimestamp milliseconds)
    {
        var time = TimeSpan.FromMilliseconds(milliseconds.Value);
        return $"{(long)time.TotalHours}:{time.Minutes:00}:{time.Seconds:00}.{time.Milliseconds:000}";
    }

    public static DateTime GetLastDayOfMonth(this DateTime date)
        => new(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month), 0, 0, 0, date.Kind);

    public static DateTime GetFirstDayOfYear(this DateTime date) => new(date.Year, 1, 1, 0, 0, 0, date.Kind);

    public static DateTime TruncateSeconds(this DateTime date)
        => new(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0, date.Kind);

    public static DateTime ToUnspecified(this DateTime date) => DateTime.SpecifyKind(date, DateTimeKind.Unspecified);

    /// <summary>
    /// The date and time as "yyyy-MM-ddTHH:mm:ss".
    /// </summary>
    public static string ToIso8601(this DateTime date) => date.ToString("s", CultureInfo.InvariantCulture);

    /// <summary>
    /// The given time of day on the day of date.
    /// </summary>
    public static DateTime AddDateTime(this TimeSpan time, DateTime date) => date.Date.Add(time);

    /// <summary>
    /// True when the month of date comes before the month of other.
    /// </summary>
    public static bool MonthLowerThan(this DateTime date, DateTime other)
        => date.Year < other.Year || date.Year == other.Year && date.Month < other.Month;

    /// <summary>
    /// True when the date lies strictly between start and end; null is never between.
    /// </summary>
    public static bool BetweenNoEquals(this DateTime? date, DateTime start, DateTime end)
        => date.HasValue && date.Value > start && date.Value < end;

    public static bool BetweenNoEquals(this DateTime date, DateTime start, DateTime end)
        => date > start && date < end;

    /// <summary>
    /// True when the date lies between start and end, both included.
    /// </summary>
    public static bool Between(this DateTime date, DateTime start, DateTime end) => date >= start && date <= end;

    /// <summary>
    /// The date moved back by the days, weeks or months of a notification send point.
    /// </summary>
    public static DateTime GetCalculatedDateTime(this DateTime date, HrComponentNotificationDaysToSend daysToSend)
        => daysToSend.Type switch
        {
            DaysValueType.Week => date.AddDays(-7 * daysToSend.Value),
            DaysValueType.Month => date.AddMonths(-daysToSend.Value),
            _ => date.AddDays(-daysToSend.Value)
        };

    /// <summary>
    /// Every day from start to end, both included.
    /// </summary>
    public static IEnumerable<DateTime> EachDay(this DateTime start, DateTime end)
    {
        for (var day = start.Date; day <= end.Date; day = day.AddDays(1))
            yield return day;
    }

    public static IEnumerable<DateOnly> EachDay(this DateOnly start, DateOnly end)
    {
        for (var day = start; day <= end; day = day.AddDays(1))
            yield return day;
    }

    /// <summary>
    /// The part of each month that lies between start and end, both included.
    /// </summary>
    public static IEnumerable<(DateOnly start, DateOnly end)> EachMonthRange(this DateOnly start, DateOnly end)
    {
        var current = start;
        while (current <= end)
        {
            var monthEnd = new DateOnly(current.Year, current.Month, DateTime.DaysInMonth(current.Year, current.Month));
            yield return (current, monthEnd < end ? monthEnd : end);
            current = monthEnd.AddDays(1);
        }
    }

    public static DateTime GetLastDayOfYear(this DateTime date) => new(date.Year, 12, 31, 0, 0, 0, date.Kind);

    /// <summary>
    /// The last moment of the day of date.
    /// </summary>
    public static DateTime EndOfDay(this DateTime date) => date.Date.AddDays(1).AddTicks(-1);

    /// <summary>
    /// The first day of every month from the month of start to the month of end.
    /// </summary>
    public static IEnumerable<DateTime> EachMonth(this DateTime start, DateTime end)
    {
        for (var month = new DateTime(start.Year, start.Month, 1); month <= end; month = month.AddMonths(1))
            yield return month;
    }

    public static IEnumerable<DateOnly> EachMonth(this DateOnly start, DateOnly end)
    {
        for (var month = new DateOnly(start.Year, start.Month, 1); month <= end; month = month.AddMonths(1))
            yield return month;
    }

    /// <summary>
    /// The cost of the time from start to end at the given rate per hour, rounded to cents.
    /// </summary>
    public static decimal CalculateCost(this decimal ratePerHour, DateTime start, DateTime end)
        => Math.Round(ratePerHour * (decimal)(end - start).TotalHours, 2);

    /// <summary>
    /// A weekday (Monday to Friday) that is not a public holiday.
    /// </summary>
    public static bool IsWorkDay(this DateTime date)
        => date.DayOfWeek is not (DayOfWeek.Saturday or DayOfWeek.Sunday) && !Holidays.IsHoliday(date);

    /// <summary>
    /// The days from date up to the first Monday (not included), and that Monday.
    /// </summary>
    public static List<DateTime> SkipToFirstMonday(this DateTime date, out DateTime firstMonday)
    {
        var skipped = new List<DateTime>();
        var day = date.Date;
        while (day.DayOfWeek != DayOfWeek.Monday)
        {
            skipped.Add(day);
            day = day.AddDays(1);
        }
        firstMonday = day;
        return skipped;
    }

    /// <summary>
    /// The days after the last given weekday up to date, and that last weekday.
    /// </summary>
    public static List<DateTime> BackToDayOfWeek(this DateTime date, DayOfWeek dayOfWeek, out DateTime lastDay)
    {
        var skipped = new List<DateTime>();
        var day = date.Date;
        while (day.DayOfWeek != dayOfWeek)
        {
            skipped.Add(day);
            day = day.AddDays(-1);
        }
        lastDay = day;
        return skipped;
    }

    /// <summary>
    /// A millisecond Unix timestamp cut down to whole seconds, still in milliseconds.
    /// </summary>
    public static long MillisecondsUnixTimestampTruncatedToSeconds(this int milliseconds) => milliseconds / 1000 * 1000L;

    /// <summary>
    /// The last working day (Monday to Friday) before the date.
    /// </summary>
    public static DateTime GetPastWorkDay(this DateTime date)
    {
        do
            date = date.AddDays(-1);
        while (date.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday);
        return date;
    }
}
