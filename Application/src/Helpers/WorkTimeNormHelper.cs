/*
 * Computes a month's nominal working hours. ComputeMonthlyNorm counts each whole week as 40 hours
 * and each leftover Monday–Friday day as 8 hours, then takes off 8 hours for each public holiday
 * in the month that is not a Sunday. The holiday list comes from GetPolishPublicHolidays, which
 * combines fixed dates with dates offset from EasterSunday. The result record keeps the
 * intermediate counts next to the final figure.
 */
namespace Application.Helpers;

public static class WorkTimeNormHelper
{
    public sealed record Holiday(DateOnly Date, string Name);

    public sealed record MonthlyNorm(
        int Year,
        int Month,
        DateOnly PeriodStart,
        DateOnly PeriodEndExclusive,
        int FullWeeks,
        int RemainingDays,
        int RemainingWeekdaysMonFri,
        int HolidayCountNonSunday,
        int NominalHours,
        IReadOnlyList<Holiday> HolidaysInMonth);

    public static MonthlyNorm ComputeMonthlyNorm(int year, int month)
    {
        if (year < 1) throw new ArgumentOutOfRangeException(nameof(year));
        if (month is < 1 or > 12) throw new ArgumentOutOfRangeException(nameof(month));

        var start = new DateOnly(year, month, 1);
        // The end is exclusive; for December of year 9999, AddMonths goes past DateOnly's range
        // and throws.
        var endExclusive = start.AddMonths(1);
        int totalDays = endExclusive.DayNumber - start.DayNumber;

        // A whole week always holds exactly five weekdays whatever day it starts on, so only the
        // leftover days need their weekday checked; for example, 31 days gives 4 weeks and 3
        // leftover days.
        int fullWeeks = totalDays / 7;
        int remainingDays = totalDays % 7;

        var remainderStart = start.AddDays(fullWeeks * 7);
        int remainingWeekdaysMonFri = 0;
        for (int i = 0; i < remainingDays; i++)
        {
            var dow = remainderStart.AddDays(i).DayOfWeek;
            if (dow != DayOfWeek.Saturday && dow != DayOfWeek.Sunday)
                remainingWeekdaysMonFri++;
        }

        int basePeriodHours = fullWeeks * 40 + remainingWeekdaysMonFri * 8;

        var holidaysInMonth = GetPolishPublicHolidays(year)
            .Where(h => h.Date >= start && h.Date < endExclusive)
            .OrderBy(h => h.Date)
            .ToList();

        // Saturday holidays still count and lower the norm; only Sunday ones are skipped, so
        // Easter and the Easter+49 Sunday never take hours off.
        int holidayCountNonSunday = holidaysInMonth.Count(h => h.Date.DayOfWeek != DayOfWeek.Sunday);

        // Worked example, January 2025: the month starts on a Wednesday, 4 weeks give 160 h, and
        // the leftover 29–31 Jan fall Wed–Fri for 24 h, so 184 h; the holidays on 1 Jan (Wed) and
        // 6 Jan (Mon) remove 16 h, giving 168.
        int nominal = basePeriodHours - holidayCountNonSunday * 8;
        // Keeps the result from going below zero, whatever the holiday count.
        if (nominal < 0) nominal = 0;

        return new MonthlyNorm(
            Year: year,
            Month: month,
            PeriodStart: start,
            PeriodEndExclusive: endExclusive,
            FullWeeks: fullWeeks,
            RemainingDays: remainingDays,
            RemainingWeekdaysMonFri: remainingWeekdaysMonFri,
            HolidayCountNonSunday: holidayCountNonSunday,
            NominalHours: nominal,
            HolidaysInMonth: holidaysInMonth);
    }

    /// <summary>
    /// Returns every holiday of the year, unsorted; ComputeMonthlyNorm does the month filtering and
    /// the ordering.
    /// </summary>
    public static IReadOnlyList<Holiday> GetPolishPublicHolidays(int year)
    {
        var list = new List<Holiday>(capacity: 16)
        {
            new(new DateOnly(year, 1, 1),  "Nowy Rok"),
            new(new DateOnly(year, 1, 6),  "Święto Trzech Króli"),
            new(new DateOnly(year, 5, 1),  "Święto Pracy"),
            new(new DateOnly(year, 5, 3),  "Święto Konstytucji 3 Maja"),
            new(new DateOnly(year, 8, 15), "Wniebowzięcie NMP / Święto Wojska Polskiego"),
            new(new DateOnly(year, 11, 1), "Wszystkich Świętych"),
            new(new DateOnly(year, 11, 11),"Narodowe Święto Niepodległości"),
            new(new DateOnly(year, 12, 25),"Boże Narodzenie (pierwszy dzień)"),
            new(new DateOnly(year, 12, 26),"Boże Narodzenie (drugi dzień)")
        };

        if (year >= 2025)
            list.Add(new(new DateOnly(year, 12, 24), "Wigilia Bożego Narodzenia"));

        // Movable feasts are offsets from Easter Sunday: +1 is a Monday, +49 a Sunday and +60 a
        // Thursday.
        var easter = EasterSunday(year);
        list.Add(new(easter, "Wielkanoc (niedziela)"));
        list.Add(new(easter.AddDays(1), "Poniedziałek Wielkanocny"));
        list.Add(new(easter.AddDays(49), "Zielone Świątki (niedziela)"));
        list.Add(new(easter.AddDays(60), "Boże Ciało"));

        return list;
    }

    /// <summary>
    /// Computus (Meeus/Jones/Butcher) — używany w Polsce (Wielkanoc w kalendarzu gregoriańskim).
    /// </summary>
    private static DateOnly EasterSunday(int year)
    {
        int a = year % 19;
        int b = year / 100;
        int p = year % 100;
        int c = b / 4;
        int d = b % 4;
        int e = (b + 8) / 25;
        int f = (b - e + 1) / 3;
        int g = (19 * a + b - c - f + 15) % 30;
        int h = p / 4;
        int i = p % 4;
        int k = (32 + 2 * d + 2 * h - g - i) % 7;
        int l = (a + 11 * g + 22 * k) / 451;
        // m comes out as 3 or 4 (March or April), and day is the day within that month, so the
        // DateOnly constructor gets a valid date.
        int m = (g + k - 7 * l + 114) / 31;
        int day = ((g + k - 7 * l + 114) % 31) + 1;

        return new DateOnly(year, m, day);
    }
}
