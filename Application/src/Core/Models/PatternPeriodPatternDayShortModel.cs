namespace Application.Core.Models;

/// <summary>
/// Represents many-to-many mapping of <see cref="PatternDayShortModel"/> to <see cref="PatternPeriodShortModel"/>
/// </summary>
public class PatternPeriodPatternDayShortModel
{
    /// <summary>
    /// Identifies the day pattern placed at this position in the period.
    /// </summary>
    public int PatternDayId { get; set; }
    /// <summary>
    /// Position of the day within the period; the day for an offset is found by sorting on this
    /// value.
    /// </summary>
    public int Index { get; set; }
}
