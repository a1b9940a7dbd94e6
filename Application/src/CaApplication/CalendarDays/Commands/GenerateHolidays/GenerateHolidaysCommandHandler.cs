/*
 * Assigns the current company's holiday pattern to each requested user on every holiday date of
 * the requested year, then refreshes the affected schedules. Handle first finds the pattern
 * period, then builds one single-day PatternPeriodApplicationUser for each user and holiday pair
 * and saves them all in one batch. After that it calls UpdateSchedules once per holiday date for
 * the whole user list. Finally it calls NotifyDayPatternListeners. The saving step comes before
 * both the schedule updates and the notification.
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.CalendarDayEntities;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.CalendarDays.Commands.GenerateHolidays
{
    public class GenerateHolidaysCommandHandler : IRequestHandler<GenerateHolidaysCommand>
    {
        private readonly IAppDbContext _context;
        private readonly ICurrentUserService _currentUserService;
        private readonly ICache _userCache;
        private readonly ICalendarDayService _calendarDayService;
        private readonly IScheduleRepository _scheduleRepository;
        private readonly ICalendarRepository _calendarRepository;

        public GenerateHolidaysCommandHandler(IAppDbContext context, ICurrentUserService currentUserService,
            ICache userCache, ICalendarDayService calendarDayService, IScheduleRepository scheduleRepository,
            ICalendarRepository calendarRepository)
        {
            _context = context;
            _currentUserService = currentUserService;
            _userCache = userCache;
            _calendarDayService = calendarDayService;
            _scheduleRepository = scheduleRepository;
            _calendarRepository = calendarRepository;
        }

        public async Task Handle(GenerateHolidaysCommand request, CancellationToken cancellationToken)
        {
            // CompanyId is nullable, and reading Value throws when the current user has no
            // company, before any query runs.
            var companyId = _currentUserService.CompanyId.Value;
            var holidayPatternName = "Święto";

            // Only non-temporary patterns of this company are searched, matched by
            // holidayPatternName. There is no ordering, so if several patterns share the name, any
            // one of them may be taken.
            var holidayPattern = await _context.PatternPeriods
                .Where(c => c.CompanyId == companyId && !c.Temp)
                .Select(x => new
                {
                    x.Id,
                    x.Name,
                    x.ErpId
                })
                .FirstOrDefaultAsync(x => x.Name == holidayPatternName, cancellationToken);

            if (holidayPattern is null)
            {
                throw new SepException($"Can't find created holiday pattern. ({holidayPatternName})");
            }

            var holidays = Domain.Common.Holidays.GetHolidays(year: request.Year, firstWorkday: null, false);

            var entities = new List<Domain.PatternPeriodApplicationUser>();

            // Every row created in this call shares one local timestamp.
            var createdDate = DateTime.Now;

            foreach (var user in request.UserIds)
            {
                // The status is OczekiwanieNaWysylke only when both the cached user has an ERP id
                // for this company and the pattern has an ERP id; if either is null, it is Brak.
                var isSynchronized = _userCache.Find(user).GetErpId(companyId) is not null
                                     && holidayPattern.ErpId is not null;

                foreach (var holiday in holidays)
                {
                    // Each entry covers exactly one day, starting and ending on the holiday with
                    // offset 0. For example, 3 users and 13 holidays give 39 rows.
                    var entity = new Domain.PatternPeriodApplicationUser
                    {
                        Priority = request.Priority,
                        Guid = Guid.NewGuid(),
                        Offset = 0,
                        UserId = user,
                        StartDate = holiday,
                        EndDate = holiday,
                        PatternPeriodId = holidayPattern.Id,
                        CreatedDate = createdDate,
                        ErpStatus = isSynchronized ? Domain.Common.ErpStatus.OczekiwanieNaWysylke : Domain.Common.ErpStatus.Brak
                    };

                    entities.Add(entity);
                }
            }

            // All rows are written by a single SaveChangesAsync. If that fails, the schedules are
            // not updated and listeners are not notified.
            await _context.PatternPeriodApplicationUser.AddRangeAsync(entities, cancellationToken);
            await _context.SaveChangesAsync(cancellationToken);

            foreach (var holiday in holidays)
            {
                // There is one call per holiday date, each covering every requested user.
                await _calendarDayService.UpdateSchedules(_scheduleRepository, _userCache, request.UserIds,
                    startDate: holiday,
                    endDate: holiday,
                    companyId: companyId,
                    true);
            }

            await _calendarRepository.NotifyDayPatternListeners(companyId);
        }
    }
}
