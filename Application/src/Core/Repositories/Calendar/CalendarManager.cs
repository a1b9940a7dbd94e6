/*
 * Builds a fixed grid of six weeks with seven days each for a month, starting at the week start of
 * the 1st. Day Data is left empty for callers to fill, for example through
 * CalendarMonth.SetDayValue.
 */
using Domain.Helpers;

namespace Application.Core.Repositories.Calendar;

public static class CalendarManager
{
    public static CalendarMonth<TMonth, TDay> BuildCalendarMonth<TMonth, TDay>(int year, int month)
    {
        DateTime firstDate = new DateTime(year, month, 1);

        firstDate = firstDate.GetFirstDayOfWeek();

        var result = new CalendarMonth<TMonth, TDay>()
        {
            StartDate = firstDate.ToUnixTimestamp()
        };

        // The grid always holds 42 days, so trailing days from the next month are included and
        // flagged by Shadow. EndDate is the last of these days.
        for (int week = 0; week < 6; week++)
        {
            var calendarWeek = new CalendarWeek<TDay>();

            for (int day = 0; day < 7; day++)
            {
                var calendarDay = new CalendarDay<TDay>()
                {
                    Shadow = firstDate.Month != month,
                    Shortcut = firstDate.GetDayShortcut()
                };

                calendarWeek.Days.Add(calendarDay);

                firstDate = firstDate.AddDays(1);
            }

            result.Weeks.Add(calendarWeek);
        }

        result.EndDate = firstDate.AddDays(-1).ToUnixTimestamp();

        return result;
    }
}
