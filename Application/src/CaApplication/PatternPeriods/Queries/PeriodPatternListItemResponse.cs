/*
 * Flat list row for a schedule pattern, with times preformatted as strings; TotalDaysWorkTime
 * starts as a zero span formatted by ToShortTime, so a row never built from days still shows a
 * duration.
 */
using Domain.Helpers;

namespace Application.CaApplication.PatternPeriods.Queries;

public sealed class PeriodPatternListItemResponse
{
    public int Id { get; init; }
    public string Name { get; init; }
    public bool IsActive { get; init; }
    public string StartTime { get; init; } = string.Empty;
    public string EndTime { get; init; } = string.Empty;
    public bool OneDayEvent { get; init; }
    public bool FromErp { get; init; }
    public int BreakMinutes { get; init; }
    public string TotalDaysWorkTime { get; init; } = TimeSpan.Zero.ToShortTime();
    public int DaysCount { get; init; }
}
