/*
 * Cached time range of a pattern day that implements IScheduleTimeModel, so the
 * ScheduleTimeModelExtensions helpers such as GetDiff apply to it. Name is computed rather than
 * stored, and ToString renders the start, the end and the total span.
 */
using Domain.Abstractions;
using Domain.Enums;
using Domain.Helpers;

namespace Application.Core.Repositories.Calendar;

public class PatternPeriodTimeCacheModel : IScheduleTimeModel
{
    private const string BreakName = "Przerwa";

    private const string WorkName = "Praca";

    public int Id { get; set; }

    /// <summary>
    /// A non-blank CustomName wins; otherwise the name depends only on the Break flag.
    /// </summary>
    public string Name
    {
        get
        {
            if (string.IsNullOrWhiteSpace(CustomName) is false)
            {
                return CustomName;
            }

            return DefaultName();
        }
    }

    public string CustomName { get; set; }

    public int Index { get; set; }

    public TimeSpan StartTime { get; set; }

    public TimeSpan EndTime { get; set; }

    public long? WorkTimeTicks { get; set; }

    public bool OnlyWorkTime { get; set; }

    public bool Break { get; set; }

    /// <inheritdoc />
    public ScheduleBelongs BelongsToWorkTime { get; set; }

    private string DefaultName()
    {
        if (!Break)
        {
            return WorkName;
        }

        return BreakName;
    }

    /// <inheritdoc />
    public override string ToString()
    {
        // GetDiff wraps past midnight, so a range from 22:00 to 06:00 shows 8 hours.
        var totalTime = this.GetDiff();
        var timeStr = "(" + totalTime.ToShortTime() + ")";

        return $"We:{StartTime.ToShortTime()} • Wy:{EndTime.ToShortTime()} {timeStr}";
    }
}
