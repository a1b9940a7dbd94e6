namespace Domain;

/// <summary>
/// One pattern day at position Order of a pattern period.
/// </summary>
public class PatternPeriodPatternDay
{
    public int PatternPeriodId { get; set; }
    public PatternPeriod PatternPeriod { get; set; }

    public int PatternDayId { get; set; }
    public PatternDay PatternDay { get; set; }

    public Guid Guid { get; set; }
    public int Index { get; set; }
}
