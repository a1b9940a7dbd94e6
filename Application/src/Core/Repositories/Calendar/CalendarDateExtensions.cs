namespace Application.Core.Repositories.Calendar;

public static class CalendarDateExtensions
{
    /// <summary>
    /// The Monday on or before the date.
    /// </summary>
    public static DateTime GetFirstDayOfWeek(this DateTime date)
    {
        var offset = ((int)date.DayOfWeek + 6) % 7;
        return date.Date.AddDays(-offset);
    }

    /// <summary>
    /// The short label of a day in the month grid: its day of the month.
    /// </summary>
    public static string GetDayShortcut(this DateTime date) => date.Day.ToString();
}
