/*
 * Lists the caller company's day patterns by name, each with its first start time, last end time
 * and total work time. Patterns and their time definitions are loaded in one untracked query, then
 * shaped in memory. There the times are sorted by Index and summed through
 * PeriodPatternWorkTimeCalculator.
 */
using Application.Abstractions;
using Application.CaApplication.PatternPeriods.Queries;
using Domain.Common;
using Domain.Helpers;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.DayPatterns.Queries;

public sealed class GetDayPatternsQueryHandler : IQueryHandler<GetDayPatternsQuery, List<DayPatternListItemResponse>>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public GetDayPatternsQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<Result<List<DayPatternListItemResponse>>> Handle(GetDayPatternsQuery request, CancellationToken cancellationToken)
    {
        // The company is resolved first, so a caller without one fails before any query runs.
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        // Temp and ErpTemp rows are excluded, as in the period pattern list.
        var patternDays = await _context.PatternDays
            .AsNoTracking()
            .Include(c => c.TimeDefinitions)
            .Where(c => c.CompanyId == companyId && !c.Temp && !c.ErpTemp)
            .OrderBy(c => c.Name)
            .ToListAsync(cancellationToken);

        // The shaping runs in memory after ToListAsync because it sorts the included definitions
        // and calls formatting and calculator helpers.
        return Result.Success(patternDays.Select(c =>
        {
            // Sorting by Index makes times[0] the first slot and times[^1] the last. With slots
            // from eight to twelve and from one to four, the row shows the start of the first slot
            // and the end of the second.
            var times = c.TimeDefinitions.OrderBy(t => t.Index).ToList();
            // Day-off patterns get empty start and end times even when they have definitions, but
            // their total is still computed from whatever definitions exist.
            var hasTimes = !c.DayOff && times.Count > 0;

            // The times list is wrapped as a single day for the calculator, and the identity
            // selector returns it as that day's slots.
            return new DayPatternListItemResponse
            {
                Id = c.Id,
                Name = c.Name,
                UniqueShortcut = c.UniqueShortcut,
                DayOff = c.DayOff,
                Holiday = c.Holiday,
                Sunday = c.Sunday,
                ShowOnAdditional = c.ShowOnAdditional,
                DisableErpUpdate = c.DisableErpUpdate,
                BackgroundColor = c.BackgroundColor,
                Color = c.Color,
                FromErp = c.ErpId is not null,
                StartTime = hasTimes ? times[0].StartTime.ToShortTime() : string.Empty,
                EndTime = hasTimes ? times[^1].EndTime.ToShortTime() : string.Empty,
                TotalWorkTime = PeriodPatternWorkTimeCalculator.CalculateTotalDaysWorkTime(
                    new[] { times }, day => day, t => t.StartTime, t => t.EndTime)
            };
        }).ToList());
    }
}
