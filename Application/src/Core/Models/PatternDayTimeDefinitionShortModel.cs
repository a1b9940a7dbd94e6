using Domain.Enums;
using System;

namespace Application.Core.Models;

/// <summary>
/// Represents definition list of parent <see cref="PatternDayShortModel"/>
/// </summary>
public class PatternDayTimeDefinitionShortModel
{
    /// <summary>
    /// A TimeSpan read as a time of day; an EndTime at or before StartTime counts as past midnight.
    /// </summary>
    public TimeSpan StartTime { get; set; }
    public TimeSpan EndTime { get; set; }
    /// <summary>
    /// Null means no work time is defined for this entry.
    /// </summary>
    public long? WorkTimeTicks { get; set; }
    public int Index { get; set; }
    public ScheduleBelongs Belong { get; set; }
}
