namespace Domain;

/// <summary>
/// One time range of a pattern day.
/// </summary>
public class PatternDayTimeDefinition
{
    public int Id { get; set; }

    public int PatternDayId { get; set; }
    public PatternDay PatternDay { get; set; }

    public TimeSpan StartTime { get; set; }
    public TimeSpan EndTime { get; set; }
}
