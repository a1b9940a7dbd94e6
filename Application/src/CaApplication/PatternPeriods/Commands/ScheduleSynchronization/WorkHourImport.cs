/*
 * Extends the synced work-hour model with an id, a color, lazily cached time ranges and time
 * helpers.
 */
namespace Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization;

public partial class WorkHourImport : WorkHourSyncModel
{
    public int? Id { get; init; }

    public string? Color { get; init; }

    private TimeRange[]? _timeRanges;

    /// <summary>
    /// Computed on first read, then the same array is reused.
    /// </summary>
    public TimeRange[] TimeRanges => _timeRanges ??= ComputeTimeRanges();

    public sealed record TimeRange(TimeSpan StartTime, TimeSpan EndTime, bool IsBreak, TimeSpan WorkTime);

    /// <summary>
    /// Subtracts at most one day: with a 24h day, 26h gives 2h.
    /// </summary>
    internal static TimeSpan ToDayTime(TimeSpan t, in TimeSpan day) => t < day ? t : t - day;

    internal static TimeSpan Clamp(TimeSpan value, TimeSpan max) => value < TimeSpan.Zero ? TimeSpan.Zero
        : value > max ? max
        : value;
}
