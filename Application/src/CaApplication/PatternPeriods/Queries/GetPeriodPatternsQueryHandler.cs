/*
 * Builds the list view of the current company's period patterns, leaving out those flagged Temp or
 * ErpTemp. The query first projects each pattern with its days and their time definitions, both
 * ordered by Index, into the private projection classes. It then shapes each projection in memory
 * into a summary. The summary holds a one-day flag, total work time from the shared calculator,
 * the first day's start and end times, and break minutes.
 */
using Application.Abstractions;
using Domain.TempAbstractions.Messaging;
using Domain.Common;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.PatternPeriods.Queries
{
    public sealed class GetPeriodPatternsQueryHandler : IQueryHandler<GetPeriodPatternsQuery, List<PeriodPatternListItemResponse>>
    {
        private IAppDbContext _context;
        private ICurrentUserService _currentUserService;

        public GetPeriodPatternsQueryHandler(
            IAppDbContext context,
            ICurrentUserService currentUserService)
        {
            _context = context;
            _currentUserService = currentUserService;
        }

        public async Task<Result<List<PeriodPatternListItemResponse>>> Handle(GetPeriodPatternsQuery request, CancellationToken cancellationToken)
        {
            // Every pattern returned is filtered by this company id, so results never mix
            // companies.
            var companyId = _currentUserService.GetCompanyIdOrThrow();
            // Read-only query, so change tracking is off; projecting into the private classes
            // loads only the fields the summary needs.
            var patternsWithTempDays = await _context.PatternPeriods
                .AsNoTracking()
                .Where(c => c.CompanyId == companyId &&
                            !c.Temp &&
                            !c.ErpTemp)
                .Select(c => new PatternPeriodProjection
                {
                    Id = c.Id,
                    Name = c.Name,
                    IsActive = c.IsActive,
                    ErpId = c.ErpId,
                    DaysCount = c.Days.Count,
                    Days = c.Days
                        .OrderBy(d => d.Index)
                        .Select(d => new PatternDayProjection
                        {
                            DayOff = d.PatternDay.DayOff,
                            TimeDefinitions = d.PatternDay.TimeDefinitions
                                .OrderBy(td => td.Index)
                                .Select(td => new PatternTimeDefinitionProjection
                                {
                                    StartTime = td.StartTime,
                                    EndTime = td.EndTime,
                                    OnlyWorkTime = td.OnlyWorkTime,
                                    WorkTimeTicks = td.WorkTimeTicks,
                                    Break = td.Break
                                })
                                .ToList()
                        })
                        .ToList()
                }).ToListAsync(cancellationToken);

            // This mapping runs on the already materialized list, so the calculator and the local
            // duration helper are not part of the database query.
            return Result.Success(patternsWithTempDays.Select(c =>
            {
                // Only exactly one day counts; a pattern with zero days gets false.
                var oneDayEvent = c.DaysCount == 1;

                var totalDaysWorkTime = PeriodPatternWorkTimeCalculator.CalculateTotalDaysWorkTime(
                    c.Days,
                    day => day.TimeDefinitions,
                    timeDefinition => timeDefinition.StartTime,
                    timeDefinition => timeDefinition.EndTime);

                // These defaults stay when there are no days, the first day is a day off, or it
                // has no time definitions.
                var startTime = string.Empty;
                var endTime = string.Empty;
                var breakMinutes = 0;
                var firstDay = c.Days.FirstOrDefault();
                if (firstDay is not null)
                {
                    var firstDayTimes = firstDay.TimeDefinitions;
                    if (!firstDay.DayOff && firstDayTimes.Count > 0)
                    {
                        var firstTimeStart = firstDayTimes[0];
                        var lastTimeEnd = firstDayTimes[^1];
                        // A day is treated as flexible when any definition has OnlyWorkTime false,
                        // and break minutes are only summed in that case.
                        var isFlexi = firstDayTimes.Any(t => !t.OnlyWorkTime);

                        startTime = firstTimeStart.StartTime.ToShortTime();
                        endTime = lastTimeEnd.EndTime.ToShortTime();

                        if (isFlexi)
                        {
                            // For example, a Break entry from 12:00 to 12:30 adds 30; the int cast
                            // drops any fractional minute.
                            breakMinutes = (int)firstDayTimes
                                .Where(t => t.Break)
                                .Sum(t => GetDurationInMinutes(t.StartTime, t.EndTime));
                        }
                    }
                }

                return new PeriodPatternListItemResponse
                {
                    Id = c.Id,
                    Name = c.Name,
                    IsActive = c.IsActive,
                    OneDayEvent = oneDayEvent,
                    FromErp = c.ErpId is not null,
                    StartTime = startTime,
                    EndTime = endTime,
                    BreakMinutes = breakMinutes,
                    TotalDaysWorkTime = totalDaysWorkTime,
                    DaysCount = c.DaysCount
                };
            }).ToList());
        }

        /// <summary>
        /// An end at or before the start is read as the next day, so 22:00 to 06:00 gives 480
        /// minutes and equal times give 1440.
        /// </summary>
        private static double GetDurationInMinutes(TimeSpan startTime, TimeSpan endTime)
        {
            if (startTime >= endTime)
            {
                endTime = endTime.Add(TimeSpan.FromDays(1));
            }

            return (endTime - startTime).TotalMinutes;
        }

        /// <summary>
        /// DaysCount comes from its own count in the query rather than from Days, though both
        /// describe the same set of days.
        /// </summary>
        private sealed class PatternPeriodProjection
        {
            public int Id { get; init; }
            public string Name { get; init; } = null!;
            public bool IsActive { get; init; }
            public int? ErpId { get; init; }
            public int DaysCount { get; init; }
            public List<PatternDayProjection> Days { get; init; } = [];
        }

        private sealed class PatternDayProjection
        {
            public bool DayOff { get; init; }
            public List<PatternTimeDefinitionProjection> TimeDefinitions { get; init; } = [];
        }

        private sealed class PatternTimeDefinitionProjection
        {
            public TimeSpan StartTime { get; init; }
            public TimeSpan EndTime { get; init; }
            public bool OnlyWorkTime { get; init; }
            public long? WorkTimeTicks { get; init; }
            public bool Break { get; init; }
        }
    }
}
