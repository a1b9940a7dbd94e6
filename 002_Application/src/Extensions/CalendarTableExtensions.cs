namespace Application.Extensions;

/// <summary>
/// Date helpers of the calendar table (GetCalendarTableQueryHandler).
/// </summary>
public static class CalendarTableExtensions
{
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
}
