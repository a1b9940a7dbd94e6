/*
 * Returns the current user's company's period patterns for a list view. Handle gets the company id
 * and runs one EF Core query that loads each pattern, its days and each day's time definitions
 * into the private projection classes. The nested lists are sorted by Index. The loaded data is
 * then mapped in memory into response objects, adding formatted start and end times, work-time
 * totals, per-day summaries and breaks. Several of these values are picked by position (first day,
 * first and last time definition), so they depend on the Index ordering done in the query.
 */
using Application.Abstractions;
using Domain;
using Domain.Common;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.PatternPeriods.Queries
{
    public sealed class GetFilteredPeriodPatternsQueryHandler
      : IQueryHandler<GetFilteredPeriodPatternsQuery, List<FilteredPeriodPatternResponse>>
    {
        private readonly IAppDbContext _context;
        private readonly ICurrentUserService _currentUserService;

        public GetFilteredPeriodPatternsQueryHandler(
            IAppDbContext context,
            ICurrentUserService currentUserService)
        {
            _context = context;
            _currentUserService = currentUserService;
        }

        public async Task<Result<List<FilteredPeriodPatternResponse>>> Handle(
            GetFilteredPeriodPatternsQuery request,
            CancellationToken cancellationToken)
        {
            // Every row the query returns is limited to this company id.
            var companyId = _currentUserService.GetCompanyIdOrThrow();

            // Read-only query, so entities are not tracked. Temp and ErpTemp patterns are always
            // excluded, and inactive ones are included only when the request asks for them.
            var projections = await _context.PatternPeriods
                .AsNoTracking()
                .Where(c =>
                    c.CompanyId == companyId &&
                    (request.IncludeInactive || c.IsActive) &&
                    !c.Temp &&
                    !c.ErpTemp)
                .OrderBy(c => c.Name)
                .Select(c => new FilteredPatternPeriodProjection
                {
                    Id = c.Id,
                    Name = c.Name,
                    IsActive = c.IsActive,
                    Days = c.Days
                        .OrderBy(d => d.Index)
                        .Select(d => new FilteredPatternDayProjection
                        {
                            Index = d.Index,
                            PatternDayId = d.PatternDayId,
                            Name = d.PatternDay.Name,
                            DayOff = d.PatternDay.DayOff,
                            TimeDefinitions = d.PatternDay.TimeDefinitions
                                .OrderBy(td => td.Index)
                                .Select(td => new FilteredTimeDefinitionProjection
                                {
                                    Index = td.Index,
                                    StartTime = td.StartTime,
                                    EndTime = td.EndTime,
                                    OnlyWorkTime = td.OnlyWorkTime,
                                    WorkTimeTicks = td.WorkTimeTicks,
                                    Break = td.Break,
                                    CustomName = td.CustomName
                                })
                                .ToList()
                        })
                        .ToList()
                })
                .ToListAsync(cancellationToken);

            var rows = projections.Select(c =>
            {
                // This is the day with the lowest Index. It is null when the pattern has no days.
                var firstDay = c.Days.FirstOrDefault();
                // Only exactly one day counts as a one-day event. A pattern with zero days is not
                // one, so its Days response becomes an empty list instead of null.
                var oneDayEvent = c.Days.Count == 1;

                string? fallbackStartTime = null;
                string? fallbackEndTime = null;

                // Start and end come from the first day only, and only when it is a working day
                // with at least one time definition; otherwise both stay null. For definitions
                // 08:00–12:00 and 12:30–16:00, StartTime is 08:00 and EndTime is 16:00.
                if (firstDay != null && !firstDay.DayOff && firstDay.TimeDefinitions.Count > 0)
                {
                    fallbackStartTime = firstDay.TimeDefinitions[0].StartTime.ToShortTime();
                    fallbackEndTime = firstDay.TimeDefinitions[firstDay.TimeDefinitions.Count - 1].EndTime.ToShortTime();
                }

                // The calculator is given selectors for clock start and end times, not
                // WorkTimeTicks.
                var totalDaysWorkTime = PeriodPatternWorkTimeCalculator.CalculateTotalDaysWorkTime(
                    c.Days,
                    day => day.TimeDefinitions,
                    td => td.StartTime,
                    td => td.EndTime);

                string? totalWorkTime = null;
                // Set only for a one-day working event, as the sum of WorkTimeTicks with null
                // counted as zero. Definitions of 4h and 3h30 give 7h30.
                if (oneDayEvent && firstDay != null && !firstDay.DayOff)
                {
                    totalWorkTime = TimeSpan
                        .FromTicks(firstDay.TimeDefinitions.Sum(td => td.WorkTimeTicks ?? 0))
                        .ToShortTime();
                }

                // Each day's Sum is always formatted, even when it is zero. WorkTime is null when
                // the total is zero. Breaks are taken from the first day only and keep raw
                // TimeSpan values; the list is null only when the pattern has no days.
                return new FilteredPeriodPatternResponse
                {
                    Id = c.Id,
                    Name = c.Name,
                    IsActive = c.IsActive,
                    OneDayEvent = oneDayEvent,
                    StartTime = fallbackStartTime,
                    EndTime = fallbackEndTime,
                    TotalDaysWorkTime = totalDaysWorkTime,
                    TotalWorkTime = totalWorkTime,
                    Days = oneDayEvent
                        ? null
                        : c.Days.Select(d => new FilteredPeriodPatternDayResponse
                        {
                            Id = d.PatternDayId,
                            Name = d.Name,
                            TimeDefinitions = d.TimeDefinitions.Select(t => new FilteredPeriodPatternTimeDefinitionResponse
                            {
                                StartTime = t.StartTime.ToShortTime(),
                                EndTime = t.EndTime.ToShortTime()
                            }).ToList(),
                            Sum = TimeSpan.FromTicks(d.TimeDefinitions.Sum(td => td.WorkTimeTicks ?? 0)).ToShortTime(),
                            WorkTime = d.TimeDefinitions.Sum(td => td.WorkTimeTicks ?? 0) > 0
                                ? TimeSpan.FromTicks(d.TimeDefinitions.Sum(td => td.WorkTimeTicks ?? 0)).ToShortTime()
                                : null
                        }).ToList(),
                    Breaks = firstDay == null
                        ? null
                        : firstDay.TimeDefinitions
                            .Where(x => x.Break)
                            .Select(x => new FilteredPeriodPatternBreakResponse
                            {
                                BreakStart = x.StartTime,
                                BreakEnd = x.EndTime
                            })
                            .ToList()
                };
            }).ToList();

            return Result.Success(rows);
        }

        /// <summary>
        /// Shapes the rows read by the query so the nested Select can be loaded in one call. Days
        /// keep the Index order set in the query.
        /// </summary>
        private sealed class FilteredPatternPeriodProjection
        {
            public int Id { get; init; }
            public string Name { get; init; } = null!;
            public bool IsActive { get; init; }
            public List<FilteredPatternDayProjection> Days { get; init; } = [];
        }

        private sealed class FilteredPatternDayProjection
        {
            public int Index { get; init; }
            public int PatternDayId { get; init; }
            public string Name { get; init; } = null!;
            public bool DayOff { get; init; }
            public List<FilteredTimeDefinitionProjection> TimeDefinitions { get; init; } = [];
        }

        private sealed class FilteredTimeDefinitionProjection
        {
            public int Index { get; init; }
            public TimeSpan StartTime { get; init; }
            public TimeSpan EndTime { get; init; }
            public bool OnlyWorkTime { get; init; }
            /// <summary>
            /// Nullable; each sum in Handle treats a missing value as zero.
            /// </summary>
            public long? WorkTimeTicks { get; init; }
            public bool Break { get; init; }
            public string? CustomName { get; init; }
        }
    }
}
