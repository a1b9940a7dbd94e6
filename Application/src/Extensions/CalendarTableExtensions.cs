using System.Globalization;

using Domain.Helpers;

namespace Application.Extensions;

/// <summary>
/// Date, time and colour helpers of the calendar table (GetCalendarTableQueryHandler).
/// </summary>
public static class CalendarTableExtensions
{
    /// <summary>
    /// A number of ticks as "H:mm", hours not wrapped at 24.
    /// </summary>
    public static string TicksToTimeFormat(this long ticks) => TimeSpan.FromTicks(ticks).ToShortTime();

    /// <summary>
    /// Day of the week counted from Monday: 0 for Monday to 6 for Sunday.
    /// </summary>
    public static int DayOfWeekEu(this DateTime date) => ((int)date.DayOfWeek + 6) % 7;

    public static bool IsLastDayOfMonth(this DateTime date) => date.Day == DateTime.DaysInMonth(date.Year, date.Month);

    /// <summary>
    /// Number of Monday-to-Sunday weeks that the month of the date touches (4 to 6).
    /// </summary>
    public static int CountOfCalendarWeeks(this DateTime date)
    {
        var firstDay = new DateTime(date.Year, date.Month, 1);
        return (firstDay.DayOfWeekEu() + DateTime.DaysInMonth(date.Year, date.Month) + 6) / 7;
    }

    /// <summary>
    /// Number of calendar months from the start's month to the end's month, e.g. 3 from January to April.
    /// </summary>
    public static int DifferenceInMonths(this DateTime start, DateTime end) => (end.Year - start.Year) * 12 + end.Month - start.Month;

    /// <summary>
    /// A "#RRGGBB" colour made lighter (factor above 0) or darker (factor below 0); factor 1 gives
    /// white and -1 black. A value that is not a colour is returned unchanged.
    /// </summary>
    public static string ChangeColorBrightness(this string color, float factor)
    {
        var value = color?.Trim().TrimStart('#') ?? string.Empty;
        if (value.Length == 3)
            value = string.Concat(value.Select(c => new string(c, 2)));

        if (value.Length != 6 || !int.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var rgb))
            return color;

        int Change(int channel) => (int)Math.Round(factor < 0 ? channel * (1 + factor) : channel + (255 - channel) * factor);

        return $"#{Change((rgb >> 16) & 0xFF):X2}{Change((rgb >> 8) & 0xFF):X2}{Change(rgb & 0xFF):X2}";
    }

    /// <summary>
    /// The initials of the first three words of a name, upper case, e.g. "Urlop na żądanie" gives "UNŻ".
    /// </summary>
    public static string GetShortcut(this string name)
    {
        if (string.IsNullOrWhiteSpace(name))
            return string.Empty;

        return string.Concat(name.Split(' ', StringSplitOptions.RemoveEmptyEntries).Take(3).Select(word => char.ToUpper(word[0])));
    }
}
