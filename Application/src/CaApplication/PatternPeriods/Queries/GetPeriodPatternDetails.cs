/*
 * Request and response tree for one period pattern's details: the pattern, its assigned users, and
 * its days, each day with its time definitions. The handler takes the database context and the
 * current user service through its constructor and keeps both in read-only fields.
 */
using Application.Abstractions;
using Domain.Common;
using Domain.Helpers;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.PatternPeriods.Queries;

/// <summary>
/// Id is optional and defaults to null, so the query can be built without naming a pattern.
/// </summary>
public sealed record GetPeriodPatternDetailsQuery(int? Id = null) :
    IQuery<PeriodPatternDetailsResponse>;

public sealed class PeriodPatternDetailsResponse
{
    public int Id { get; init; }
    public string? Name { get; init; }
    public long CreatedDate { get; init; }
    public bool IsActive { get; init; }
    /// <summary>
    /// Users and Days start as empty lists, so neither is null when not assigned.
    /// </summary>
    public List<PeriodPatternUserResponse> Users { get; init; } = [];
    public List<PeriodPatternDayResponse> Days { get; init; } = [];
    /// <summary>
    /// Unlike the other members this has a public setter, so it can be changed after construction;
    /// it starts as a zero duration passed through ToShortTime.
    /// </summary>
    public string TotalDaysWorkTime { get; set; } = TimeSpan.Zero.ToShortTime();
}

public sealed class PeriodPatternUserResponse
{
    public Guid Guid { get; init; }
    public int FirstPatternDay { get; init; }
    public int Priority { get; init; }
    public string? DisplayName { get; init; }
    public string? UserId { get; init; }
    public long StartDate { get; init; }
    /// <summary>
    /// EndDate is nullable while StartDate is not, so an assignment may carry no end date.
    /// </summary>
    public long? EndDate { get; init; }
}

public sealed class PeriodPatternDayResponse
{
    public int Id { get; init; }
    public string? Name { get; init; }
    public string? Color { get; init; }
    public string? BackgroundColor { get; init; }
    public bool DayOff { get; init; }
    public bool Holiday { get; init; }
    public bool Sunday { get; init; }
    public bool ShowOnAdditional { get; init; }
    public string? UniqueShortcut { get; init; }
    public string? Sum { get; init; }
    public string? WorkTime { get; init; }

    public List<PeriodPatternTimeDefinitionResponse> TimeDefinitions { get; init; }
        = new();
}

public sealed class PeriodPatternTimeDefinitionResponse
{
    public string? StartTime { get; init; }
    public string? EndTime { get; init; }
    public bool Break { get; init; }
    public string? CustomName { get; init; }
    public string? WorkTime { get; init; }
    public bool OnlyWorkTime { get; init; }
}

public sealed partial class GetPeriodPatternDetailsQueryHandler :
    IQueryHandler<
        GetPeriodPatternDetailsQuery,
        PeriodPatternDetailsResponse>
{
    private readonly IAppDbContext context;
    private readonly ICurrentUserService currentUserService;

    public GetPeriodPatternDetailsQueryHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService)
    {
        this.context = context;
        this.currentUserService = currentUserService;
    }
}
