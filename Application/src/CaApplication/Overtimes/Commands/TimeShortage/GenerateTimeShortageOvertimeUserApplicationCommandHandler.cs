/*
 * Creates overtime-collect applications that cover a user's time shortage on past working days.
 * For every cached user of the company and every day in the requested range, Handle skips days
 * that have a whole-day event or no usable schedule. For the remaining days it measures presence
 * against the scheduled work hours and finds the free gaps between time events within the schedule
 * range. CreateCollectUserApplications then spends the user's collectable overtime balance on
 * those gaps, in order, until the shortage or the balance runs out. Schedules and working-day
 * starts are loaded once up front and looked up per user and day.
 */
using Application.Core;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Models.Dto;
using Application.Core.Solid.CalendarDayEntities;
using Application.CaApplication.TimeEvents;
using Application.CaApplication.WorkingNorm;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Helpers;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Overtimes.Commands.TimeShortage;

public sealed class GenerateTimeShortageOvertimeUserApplicationCommandHandler :
    ICommandHandler<GenerateTimeShortageOvertimeUserApplicationCommand>
{
    public GenerateTimeShortageOvertimeUserApplicationCommandHandler(
        IWorkingNormService workingNormService,
        IUserTimeEventService userTimeEventService,
        IUserApplicationOvertimeService overtimeService,
        ICache cache,
        ICalendarDayService calendarDayService)
    {
        _workingNormService = workingNormService;
        _userTimeEventService = userTimeEventService;
        _overtimeService = overtimeService;
        _cache = cache;
        _calendarDayService = calendarDayService;
    }

    /// <summary>
    /// Minimal interval wrapper, used both for the working-day window and for the one-tick boundary
    /// markers added before the gap search.
    /// </summary>
    private record struct WorkingDayInterval(DateTime Start, DateTime End) : IInterval<DateTime>
    {
        public Domain.Abstractions.Interval<DateTime> GetInterval() => new(Start, End);
    }

    public async Task<Result> Handle(GenerateTimeShortageOvertimeUserApplicationCommand request,
        CancellationToken cancellationToken)
    {
        Guid companyId = request.CompanyId;
        DateOnly[] dates = request.StartDate.EachDay(request.EndDate).ToArray();
        List<ApplicationUser> users = _cache.GetUsersByCompany(companyId, false);

        // Schedules for all users are loaded once for the whole range and matched per user and day
        // below.
        List<CalendarDay> schedules = await _calendarDayService.GetList(request.StartDate.ToDateTime(TimeOnly.MinValue), request.EndDate.ToDateTime(TimeOnly.MinValue), companyId);

        // The result is indexed by UserWorkingDayStart(user, date); a null value means no
        // working-day start is known, and that day is skipped.
        var starts = await _workingNormService.GetWorkingDayStartManyAsync(companyId, users.Select(x => x.Id).ToList(), dates,
            cancellationToken);

        foreach (var user in users)
        {
            foreach (var date in dates)
            {
                // A non-null result means an event covers the whole day, so there is no shortage
                // to make up.
                if (_userTimeEventService.CheckWholeTimeEvent(companyId, user.Id, date) != null)
                    continue;

                var schedule = schedules.FirstOrDefault(x => x.Day == date.ToDateTime(TimeOnly.MinValue) && x.UserId == user.Id);
                // A day qualifies only if its schedule has times or defines work hours only.
                if (schedule == null || (!schedule.HasTime() && !schedule.ScheduleOnlyWorkTime))
                    continue;

                var start = starts[new UserWorkingDayStart(user.Id, date)];
                if (start == null)
                    continue;

                // Days with work hours only have no schedule start or end; the working-day window
                // bounds them instead.
                var rangeStart = schedule.ScheduleStart ?? start.Value;
                var rangeEnd = schedule.ScheduleEnd ?? start.Value.AddDays(1);

                List<IInterval<DateTime>> intervals = _userTimeEventService
                    .EnumerateEventsBetween(companyId, user.Id, rangeStart,
                        rangeEnd)
                    .Cast<IInterval<DateTime>>().ToList();
                // Measured on the events alone so that, once the working-day window is added and
                // the total is measured again, the difference can be taken as presence inside that
                // window.
                var eventsOverlap = intervals.TotalCommonOverlap();
                var currentStart = start.Value;
                var currentEnd = currentStart.AddDays(1);
                WorkingDayInterval currentWorkingDay = new(currentStart, currentEnd);
                intervals.Add(currentWorkingDay);
                var presenceDuration = intervals.TotalCommonOverlap();
                // The window is removed again, so the gap search below sees only the events and
                // the boundary markers.
                intervals.RemoveAt(intervals.Count - 1);

                presenceDuration -= eventsOverlap;

                // Example: 8 h scheduled and 6 h 30 min of presence give a 1 h 30 min shortage;
                // zero or negative means the day is covered.
                var timeShortage = new TimeSpan(schedule.ScheduleWorkHoursTicks - presenceDuration.Ticks);
                if (timeShortage <= TimeSpan.Zero)
                    continue;

                // One-tick markers just outside the range make the range ends act as interval
                // edges, so free time touching rangeStart or rangeEnd can come out as a gap; the
                // filter then drops anything that extends past the range.
                intervals.Add(new WorkingDayInterval(rangeStart.AddTicks(-1), rangeStart));
                intervals.Add(new WorkingDayInterval(rangeEnd, rangeEnd.AddTicks(1)));

                var gaps = intervals.Gaps();

                var filteredGaps = gaps.Where(x =>
                    x.Start >= rangeStart &&
                    x.End <= rangeEnd);

                // The working-day start, not the calendar date, is passed as the date used to look
                // up the overtime balance.
                await CreateCollectUserApplications(companyId, user, filteredGaps,
                    timeShortage, start!.Value, cancellationToken);
            }
        }

        return Result.Success();
    }

    /// <summary>
    /// Spreads the shortage across the gaps in their given order. Each application starts at its
    /// gap's start and lasts the smallest of the gap length, the remaining shortage and the
    /// remaining balance. Example: gaps of 1 h and 2 h, a 1 h 30 min shortage and a 4 h balance
    /// give 1 h from the first gap and 30 min from the start of the second.
    /// </summary>
    private async Task CreateCollectUserApplications(
        Guid companyId,
        ApplicationUser user,
        IEnumerable<Interval<DateTime>> gaps,
        TimeSpan timeShortage,
        DateTime date,
        CancellationToken cancellationToken)
    {
        if (timeShortage <= TimeSpan.Zero)
            return;

        if (gaps == null)
            return;

        Interval<DateTime>[] gapsArray = gaps.ToArray();

        var overtimeBalance = await _overtimeService.GetBalancePeriodBriefForDateAsync(companyId, user.Id, date, cancellationToken);

        // No balance period for this date means nothing can be collected.
        if (overtimeBalance == null)
            return;

        var totalTimeToCollect = overtimeBalance.TotalTimeToCollectByOwner;

        foreach (var gap in gapsArray)
        {
            if (totalTimeToCollect == TimeSpan.Zero)
                return;

            if (timeShortage <= TimeSpan.Zero)
                break;

            var gapDuration = gap.End - gap.Start;
            if (gapDuration <= TimeSpan.Zero)
                continue;

            var collectDuration = gapDuration < timeShortage ? gapDuration : timeShortage;
            if (collectDuration > totalTimeToCollect)
                collectDuration = totalTimeToCollect;

            var result = await _overtimeService.CollectOvertimeAsync(companyId, new ApplicationOvertimeCollectTimeDto(
                user.Id, gap.Start, gap.Start + collectDuration),
                asOwner: true,
                cancellationToken);

            // An existing application in this time range only skips the gap; any other failure
            // stops processing for this user and day. Shortage and balance shrink only after a
            // successful collect.
            if (result.Failed)
            {
                if (result.FirstError == "Some overtime collect application exist in requested time range")
                    continue;
                else
                    return;
            }

            timeShortage -= collectDuration;
            totalTimeToCollect -= collectDuration;
        }
    }

    private readonly IWorkingNormService _workingNormService;
    private readonly IUserTimeEventService _userTimeEventService;
    private readonly IUserApplicationOvertimeService _overtimeService;
    private readonly ICache _cache;
    private readonly ICalendarDayService _calendarDayService;
}
