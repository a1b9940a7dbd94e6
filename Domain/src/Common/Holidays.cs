namespace Domain.Common;

/// <summary>
/// Public holidays (days free from work) in Poland.
/// </summary>
public static class Holidays
{
    /// <summary>
    /// The holidays of the year with their names, in date order.
    /// </summary>
    private static List<(DateTime date, string name)> GetNamedHolidays(int year)
    {
        var easter = EasterSunday(year);
        var days = new List<(DateTime date, string name)>
        {
            (new(year, 1, 1), "Nowy Rok"),
            (new(year, 1, 6), "Święto Trzech Króli"),
            (easter, "Wielkanoc"),
            (easter.AddDays(1), "Poniedziałek Wielkanocny"),
            (new(year, 5, 1), "Święto Pracy"),
            (new(year, 5, 3), "Święto Konstytucji 3 Maja"),
            (easter.AddDays(49), "Zielone Świątki"),
            (easter.AddDays(60), "Boże Ciało"),
            (new(year, 8, 15), "Wniebowzięcie Najświętszej Maryi Panny"),
            (new(year, 11, 1), "Wszystkich Świętych"),
            (new(year, 11, 11), "Narodowe Święto Niepodległości"),
            (new(year, 12, 25), "Boże Narodzenie (pierwszy dzień)"),
            (new(year, 12, 26), "Boże Narodzenie (drugi dzień)")
        };
        // Christmas Eve is free from work from 2025.
        if (year >= 2025)
            days.Add((new DateTime(year, 12, 24), "Wigilia Bożego Narodzenia"));
        days.Sort((a, b) => a.date.CompareTo(b.date));
        return days;
    }

    /// <summary>
    /// The holidays of the year in date order.
    /// </summary>
    public static List<DateTime> GetHolidays(int year) => GetNamedHolidays(year).Select(h => h.date).ToList();

    /// <summary>
    /// The holidays of the year from firstWorkday on (all when it is null), optionally without those
    /// that fall on a Saturday or Sunday.
    /// </summary>
    public static List<DateTime> GetHolidays(int year, DateTime? firstWorkday, bool skipWeekends)
        => GetHolidays(year)
            .Where(d => firstWorkday is null || d >= firstWorkday.Value.Date)
            .Where(d => !skipWeekends || d.DayOfWeek is not (DayOfWeek.Saturday or DayOfWeek.Sunday))
            .ToList();

    /// <summary>
    /// The holidays that fall in the given month.
    /// </summary>
    public static List<DateTime> GetHolidays(int year, int month) => GetHolidays(year).Where(d => d.Month == month).ToList();

    public static bool IsHoliday(DateTime date) => GetHolidays(date.Year).Contains(date.Date);

    /// <summary>
    /// The name of the holiday on the date, or null on other days.
    /// </summary>
    public static string? GetHolidayName(DateTime date)
        => GetNamedHolidays(date.Year).Where(h => h.date == date.Date).Select(h => h.name).FirstOrDefault();

    /// <summary>
    /// How many holidays fall between the two dates, both included.
    /// </summary>
    public static int CountOfHolidaysBetweenDates(DateTime start, DateTime end)
    {
        var count = 0;
        for (var year = start.Year; year <= end.Year; year++)
            count += GetHolidays(year).Count(d => d >= start.Date && d <= end.Date);
        return count;
    }

    /// <summary>
    /// Easter Sunday of the Gregorian calendar (anonymous Gregorian algorithm).
    /// </summary>
    private static DateTime EasterSunday(int year)
    {
        int a = year % 19, b = year / 100, c = year % 100, d = b / 4, e = b % 4;
        int f = (b + 8) / 25, g = (b - f + 1) / 3, h = (19 * a + b - d - g + 15) % 30;
        int i = c / 4, k = c % 4, l = (32 + 2 * e + 2 * i - h - k) % 7, m = (a + 11 * h + 22 * l) / 451;
        int month = (h + l - 7 * m + 114) / 31, day = (h + l - 7 * m + 114) % 31 + 1;
        return new DateTime(year, month, day);
    }
}
