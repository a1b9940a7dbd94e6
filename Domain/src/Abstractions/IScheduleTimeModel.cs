namespace Domain.Abstractions;

/// <summary>
/// Schedule times are stored as time of day.
/// </summary>
public interface IScheduleTimeModel
{
    /// <summary>
    /// Start schedule time
    /// </summary>
    TimeSpan StartTime { get; set; }

    /// <summary>
    /// End schedule time
    /// </summary>
    TimeSpan EndTime { get; set; }

    /// <summary>
    /// Time ticks from start to end without rounding and breaks
    /// </summary>
    long? WorkTimeTicks { get; set; }
}
