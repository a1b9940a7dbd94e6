using Domain.Common;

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

    /// <summary>
    /// True when the time lies within the range, ends included.
    /// </summary>
    public static bool Between(this TimeSpan time, TimeSpan min, TimeSpan max) => time >= min && time <= max;

    /// <summary>
    /// The length from start to end, or null when either is missing.
    /// </summary>
    public static TimeSpan? CalculateWorkTime(TimeSpan? start, TimeSpan? end)
        => start.HasValue && end.HasValue ? end.Value - start.Value : null;
}
