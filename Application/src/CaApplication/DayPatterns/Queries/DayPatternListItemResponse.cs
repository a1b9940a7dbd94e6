/*
 * A read-only row for the day pattern list, filled once through init setters by the day pattern
 * query handler.
 */
using Domain.Helpers;

namespace Application.CaApplication.DayPatterns.Queries;

public sealed class DayPatternListItemResponse
{
    public int Id { get; init; }
    public string Name { get; init; }
    public string UniqueShortcut { get; init; }
    public bool DayOff { get; init; }
    public bool Holiday { get; init; }
    public bool Sunday { get; init; }
    public bool ShowOnAdditional { get; init; }
    public bool DisableErpUpdate { get; init; }
    public string BackgroundColor { get; init; }
    public string Color { get; init; }
    public bool FromErp { get; init; }
    /// <summary>
    /// This stays empty for day-off patterns and for patterns with no time definitions.
    /// </summary>
    public string StartTime { get; init; } = string.Empty;
    public string EndTime { get; init; } = string.Empty;
    /// <summary>
    /// The default is zero time formatted by ToShortTime, so an unset total is never null.
    /// </summary>
    public string TotalWorkTime { get; init; } = TimeSpan.Zero.ToShortTime();
}
