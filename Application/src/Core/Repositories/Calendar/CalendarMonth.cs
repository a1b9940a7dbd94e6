using Domain.Common;

namespace Application.Core.Repositories.Calendar;

public class CalendarMonth<TMonth, TDay>
{
    /// <summary>
    /// Początek miesiąca tożsamy z dniem startowym tygodnia, może być wcześniej niż rozpoczęcie miesiąca.
    /// </summary>
    public UnixTimestamp StartDate { get; set; }

    /// <summary>
    /// Koniec miesiąca tożsamy z dniem końcowym tygodnia, może być później niż koniec miesiąca.
    /// </summary>
    public UnixTimestamp EndDate { get; set; }

    public TMonth Data { get; set; }

    public List<CalendarWeek<TDay>> Weeks { get; set; }

    public CalendarMonth()
    {
        Weeks = [];
    }

    /// <summary>
    /// Przypisuje wartość do dnia miesiąca.
    /// </summary>
    /// <param name="day">Dzień miesiąca.</param>
    /// <param name="value">Wartość do przypisania.</param>
    public void SetDayValue(DateTime day, TDay value)
    {
        var startDateTime = StartDate.ToDateTime();

        var diff = day - startDateTime;
        if (diff < TimeSpan.Zero)
        {
            throw new Exception("SetDayValue exception");
        }

        var weekNumber = diff.Days / 7;
        Weeks[weekNumber].Days[diff.Days - weekNumber * 7].Data = value;
    }
}
