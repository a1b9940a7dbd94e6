/*
 * Bundles a user's summary, its summed totals and three balance figures so they can travel
 * together.
 */
namespace Application.Core.Repositories.Overtimes;

public class OvertimeTotalBalance
{
    public double WeekendHourBalance { get; set; }
    public double DaysToCollect { get; set; }
    public double OvertimeToCollectByWorker { get; set; }
    public OvertimeSummaryCacheModelTotal Total { get; set; }
    public OvertimeSummaryCacheModel Summary { get; set; }

}
