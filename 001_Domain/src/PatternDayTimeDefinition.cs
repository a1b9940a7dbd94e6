using Domain.Abstractions;
using Domain.Enums;

namespace Domain;

/// <summary>
/// One time range of a pattern day, at position Index.
/// </summary>
public class PatternDayTimeDefinition
{
    public int Id { get; set; }
    public string? CustomName { get; set; }
    public int Index { get; set; }
    public TimeSpan StartTime { get; set; }
    public TimeSpan EndTime { get; set; }
    public long? WorkTimeTicks { get; set; }
    public bool OnlyWorkTime { get; set; }
    public bool Break { get; set; }
    public ScheduleBelongs BelongsToWorkTime { get; set; }

    public int PatternDayId { get; set; }
    public PatternDay PatternDay { get; set; }
}
