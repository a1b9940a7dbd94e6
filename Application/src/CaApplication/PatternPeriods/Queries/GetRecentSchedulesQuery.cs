/*
 * Returns the IDs of the current company's most recently used schedules, optionally favouring
 * those created by one user. The validator rejects a Count of zero or less. The handler first
 * resolves the company from the current user service. It then runs GetSchedulesAsync once, and a
 * second time only when a user filter left the list short, so the user's own schedules come before
 * company-wide ones.
 */
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.PatternPeriods.Queries;

using Application.Abstractions;
using Domain.Common;

public sealed record GetRecentSchedulesQuery(int Count, string? UserId, ICollection<int>? SchedulesToSkip = null)
    : IRequest<Result<List<RecentScheduleBrief>>>;

public sealed record RecentScheduleBrief(int Id);

public sealed class GetRecentSchedulesQueryValidator : AbstractValidator<GetRecentSchedulesQuery>
{
    public GetRecentSchedulesQueryValidator()
    {
        // Take(count) in GetSchedulesAsync depends on a positive Count, so zero or negative counts
        // fail here instead of returning empty lists.
        RuleFor(x => x.Count).GreaterThan(0).WithMessage("Count must be greater than 0");
    }
}

public sealed class GetRecentSchedulesQueryHandler(IAppDbContext context, ICurrentUserService currentUserService) : IRequestHandler<GetRecentSchedulesQuery, Result<List<RecentScheduleBrief>>>
{
    public async Task<Result<List<RecentScheduleBrief>>> Handle(GetRecentSchedulesQuery request, CancellationToken cancellationToken)
    {
        var currentCompanyId = currentUserService.CompanyId;

        // A null or empty company ID fails early, so .Value below is only read for a real company.
        if (currentCompanyId is null || currentCompanyId == Guid.Empty)
            return Result<List<RecentScheduleBrief>>.Failure("Company not found");

        var schedules = await GetSchedulesAsync(currentCompanyId.Value, request.UserId, request.Count, request.SchedulesToSkip, cancellationToken);
        if (!string.IsNullOrEmpty(request.UserId))//if there are less then request.Count schedules, fill the rest with schedules from the whole company
        {
            // Example: Count 5 and three user schedules found gives 2, so two company schedules
            // are added.
            var missingCount = request.Count - schedules.Count;
            if (missingCount > 0)
            {
                // The IDs already returned are merged with the caller's skip list so that the
                // company-wide query cannot return duplicates or excluded schedules.
                var alreadyFetchedIds = schedules.Select(s => s.Id).Concat(request.SchedulesToSkip ?? Enumerable.Empty<int>()).ToList();
                var additionalSchedules = await GetSchedulesAsync(currentCompanyId.Value, null, missingCount, alreadyFetchedIds, cancellationToken);
                schedules.AddRange(additionalSchedules);
            }
        }

        return Result<List<RecentScheduleBrief>>.Success(schedules);
    }
    
    private async Task<List<RecentScheduleBrief>> GetSchedulesAsync(Guid currentCompanyId, string? userId, int count, ICollection<int>? schedulesToSkip, CancellationToken cancellationToken)
    {
        var patternPeriodApplicationUser = context.PatternPeriodApplicationUser
            .Where(p => p.PatternPeriod.CompanyId == currentCompanyId)
            .AsQueryable();

        if (!string.IsNullOrEmpty(userId))
        {
            patternPeriodApplicationUser = patternPeriodApplicationUser.Where(p => p.CreatedBy == userId);
        }

        // A null or empty skip list adds no filter.
        if (schedulesToSkip is { Count: > 0 })
        {
            var schedulesToSkipSet = schedulesToSkip.ToHashSet();
            patternPeriodApplicationUser = patternPeriodApplicationUser
                .Where(p => !schedulesToSkipSet.Contains(p.PatternPeriodId));
        }

        // Links are grouped by schedule, and each schedule is ranked by the newest
        // SystemCreatedDate among its links. Only the schedule ID is projected.
        return await patternPeriodApplicationUser.GroupBy(p => p.PatternPeriodId)
            .OrderByDescending(g => g.Max(x => x.SystemCreatedDate))
            .Take(count)
            .Select(g => new RecentScheduleBrief(g.Key))
            .ToListAsync(cancellationToken);
    }
}
