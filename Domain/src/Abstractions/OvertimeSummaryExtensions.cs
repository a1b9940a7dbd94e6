namespace Domain.Abstractions;

public static class OvertimeSummaryExtensions
{
    /// <summary>
    /// The overtime of the summary's own day (the first day of its month), or else the earliest
    /// one.
    /// </summary>
    public static T FindFirstDayOvertime<T>(this IOvertimeSummary<T> summary) where T : OvertimeUnit
        => summary.Overtimes.FirstOrDefault(o => o.Date.Date == summary.Date.Date)
           ?? summary.Overtimes.OrderBy(o => o.Date).First();
}
