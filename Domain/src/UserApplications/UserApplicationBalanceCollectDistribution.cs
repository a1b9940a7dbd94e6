using Domain.Helpers;

namespace Domain.UserApplications;

/// <summary>
/// Результат распределения отгулов на рабочие дни и выходные
/// </summary>
public class UserApplicationBalanceCollectDistribution
{
    /// <summary>
    /// Either of these may be unset when nothing is drawn from that kind of day. The matching
    /// TimeSpan then stays zero.
    /// </summary>
    public UserApplication WorkdayCollectUserApplication { get; set; }
    public UserApplication HolidayCollectUserApplication { get; set; }
    /// <summary>
    /// фактическое количество часов используемых из рабочих дней
    /// </summary>
    public TimeSpan TimeFromWorkDay { get; set; } = TimeSpan.Zero;
    /// <summary>
    /// фактическое количество часов используемых из выходных дней
    /// </summary>
    public TimeSpan TimeFromHoliday { get; set; } = TimeSpan.Zero;
}
