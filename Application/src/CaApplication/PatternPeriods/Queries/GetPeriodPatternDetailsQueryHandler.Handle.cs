/*
 * Loads one pattern without tracking, together with its user assignments and each day's pattern
 * day and time definitions, and maps it to a detail response. Users are ordered by priority and
 * then start date, while days and time definitions are ordered by their index; dates become Unix
 * timestamps and durations short time strings. The total work time of all days comes from a
 * separate calculator fed with the definitions' start and end times, not from their stored work
 * ticks.
 */
using System.Net;
using Domain.Common;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.PatternPeriods.Queries;

public sealed partial class GetPeriodPatternDetailsQueryHandler
{
    /// <summary>
    /// One pattern of the caller's company with its assigned users and its days in order; a
    /// request without an id, or with one of another company, finds nothing.
    /// </summary>
    public async Task<Result<PeriodPatternDetailsResponse>> Handle(GetPeriodPatternDetailsQuery request, CancellationToken cancellationToken)
    {
        // Checked before the company lookup, so a missing id is a bad request rather than not
        // found.
        if (request.Id is null)
            return Result<PeriodPatternDetailsResponse>.Failure("Pattern id is required", HttpStatusCode.BadRequest);

        var companyId = currentUserService.GetCompanyIdOrThrow();

        // The company filter sits in the query, so a pattern of another company gives NotFound.
        var pattern = await context.PatternPeriods
            .AsNoTracking()
            .Include(p => p.Users).ThenInclude(u => u.User)
            .Include(p => p.Days).ThenInclude(d => d.PatternDay).ThenInclude(d => d.TimeDefinitions)
            .FirstOrDefaultAsync(p => p.Id == request.Id && p.CompanyId == companyId, cancellationToken);

        if (pattern is null)
            return Result<PeriodPatternDetailsResponse>.Failure("Pattern not found", HttpStatusCode.NotFound);

        // Sorted once and reused by both the day list and the total calculator.
        var days = pattern.Days.OrderBy(d => d.Index).ToList();

        var response = new PeriodPatternDetailsResponse
        {
            Id = pattern.Id,
            Name = pattern.Name,
            CreatedDate = pattern.CreatedDate.ToUnixTimestamp(),
            IsActive = pattern.IsActive,
            Users = pattern.Users
                .OrderBy(u => u.Priority)
                .ThenBy(u => u.StartDate)
                .Select(u => new PeriodPatternUserResponse
                {
                    Guid = u.Guid,
                    FirstPatternDay = u.Offset,
                    Priority = u.Priority,
                    DisplayName = u.User?.DisplayName,
                    UserId = u.UserId,
                    StartDate = u.StartDate.ToUnixTimestamp(),
                    EndDate = u.EndDate?.ToUnixTimestamp()
                })
                .ToList(),
            Days = days.Select(d =>
            {
                // Definitions without WorkTimeTicks count as zero, so 4 hours plus one empty
                // definition gives 4 hours.
                var definitions = d.PatternDay.TimeDefinitions.OrderBy(t => t.Index).ToList();
                var workTicks = definitions.Sum(t => t.WorkTimeTicks ?? 0);
                return new PeriodPatternDayResponse
                {
                    Id = d.PatternDayId,
                    Name = d.PatternDay.Name,
                    Color = d.PatternDay.Color,
                    BackgroundColor = d.PatternDay.BackgroundColor,
                    DayOff = d.PatternDay.DayOff,
                    Holiday = d.PatternDay.Holiday,
                    Sunday = d.PatternDay.Sunday,
                    ShowOnAdditional = d.PatternDay.ShowOnAdditional,
                    UniqueShortcut = d.PatternDay.UniqueShortcut,
                    Sum = TimeSpan.FromTicks(workTicks).ToShortTime(),
                    WorkTime = workTicks > 0 ? TimeSpan.FromTicks(workTicks).ToShortTime() : null,
                    TimeDefinitions = definitions.Select(t => new PeriodPatternTimeDefinitionResponse
                    {
                        StartTime = t.StartTime.ToShortTime(),
                        EndTime = t.EndTime.ToShortTime(),
                        Break = t.Break,
                        CustomName = t.CustomName,
                        WorkTime = t.WorkTimeTicks.HasValue ? TimeSpan.FromTicks(t.WorkTimeTicks.Value).ToShortTime() : null,
                        OnlyWorkTime = t.OnlyWorkTime
                    }).ToList()
                };
            }).ToList()
        };

        // Works from start and end times, so it can differ from the per-day sums built from stored
        // ticks.
        response.TotalDaysWorkTime = PeriodPatternWorkTimeCalculator.CalculateTotalDaysWorkTime(
            days,
            d => d.PatternDay.TimeDefinitions,
            t => t.StartTime,
            t => t.EndTime);

        return Result<PeriodPatternDetailsResponse>.Success(response);
    }
}
