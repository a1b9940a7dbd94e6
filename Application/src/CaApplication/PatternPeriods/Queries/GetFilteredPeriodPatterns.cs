/*
 * Request and response shapes for listing period patterns: the query carries one flag, and each
 * result holds optional days with their time definitions and optional breaks.
 */
using Application.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.TempAbstractions.Messaging;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.PatternPeriods.Queries;

/// <summary>
/// IncludeInactive defaults to false, so a query built with no arguments sends the flag off.
/// </summary>
public sealed record GetFilteredPeriodPatternsQuery(bool IncludeInactive = false)
    : IQuery<List<FilteredPeriodPatternResponse>>;

public sealed class FilteredPeriodPatternResponse
{
    public int Id { get; init; }
    public string? Name { get; init; }
    public bool IsActive { get; init; }
    public bool OneDayEvent { get; init; }
    public string? StartTime { get; init; }
    public string? EndTime { get; init; }
    public string? TotalWorkTime { get; init; }
    /// <summary>
    /// Days and Breaks have no initializer, so unlike TimeDefinitions they stay null when not set.
    /// </summary>
    public List<FilteredPeriodPatternDayResponse>? Days { get; init; }
    public List<FilteredPeriodPatternBreakResponse>? Breaks { get; init; }
    /// <summary>
    /// Starts as a zero duration passed through ToShortTime, so it is never null even when not
    /// assigned.
    /// </summary>
    public string TotalDaysWorkTime { get; init; } = TimeSpan.Zero.ToShortTime();
}

public sealed class FilteredPeriodPatternDayResponse
{
    public int Id { get; init; }
    public string? Name { get; init; }
    public string? Sum { get; init; }
    public string? WorkTime { get; init; }

    public List<FilteredPeriodPatternTimeDefinitionResponse> TimeDefinitions { get; init; }
        = new();
}

public sealed class FilteredPeriodPatternTimeDefinitionResponse
{
    public string? StartTime { get; init; }
    public string? EndTime { get; init; }
}

public sealed class FilteredPeriodPatternBreakResponse
{
    /// <summary>
    /// Break bounds are TimeSpan values, whereas the other times in these responses are strings.
    /// </summary>
    public TimeSpan BreakStart { get; init; }
    public TimeSpan BreakEnd { get; init; }
}
