/*
 * Finds when a user's current working day began by looking back over a seven-day window of
 * calendar schedules and recorded time events. Both public methods load working calendar days with
 * an EF Core query built by IsWorkingSchedule. They then pass each user and date to
 * CalculateLastStart, which also pulls the user's events from IUserTimeEventService. That method
 * walks forward day by day, so each day's start depends on the start found for the day before.
 */
namespace Infrastructure.CaApplication.WorkingNorm;

using System.Linq.Expressions;

using Application.Abstractions;
using Application.CaApplication.TimeEvents;
using Application.CaApplication.WorkingNorm;

using Domain;
using Domain.Abstractions;
using Domain.Helpers;

using Microsoft.EntityFrameworkCore;

using static Domain.Helpers.DateTimeExtensions;

internal sealed class WorkingNormService : IWorkingNormService
{
    private readonly IAppDbContext _context;
    private readonly IUserTimeEventService _timeEventService;
    /// <summary>
    /// The window is the target date plus the six days before it.
    /// </summary>
    private const int DaysBeforeToCheck = -6;

    public WorkingNormService(IAppDbContext context, IUserTimeEventService timeEventService)
    {
        _context = context;
        _timeEventService = timeEventService;
    }

    public async Task<DateTime?> GetWorkingDayStartAsync(Guid companyId, string userId, DateOnly date, CancellationToken cancellationToken = default)
    {
        DateOnly oneWeekAgo = date.AddDays(DaysBeforeToCheck);

        List<CalendarDay> lastWeekSchedules = await _context.CalendarDays
            .AsNoTracking()
            .Where(IsWorkingSchedule(userId, date, oneWeekAgo))
            .OrderBy(x => x.Day)
            .ToListAsync(cancellationToken);
        // With no working schedule, the time events are never queried.
        if (lastWeekSchedules.Count == 0)
        {
            return null;
        }

        return CalculateLastStart(companyId, userId, date, oneWeekAgo, lastWeekSchedules);
    }

    public async Task<Dictionary<UserWorkingDayStart, DateTime?>?> GetWorkingDayStartManyAsync(Guid companyId, List<string> userIds, IEnumerable<DateOnly> dates, CancellationToken cancellationToken = default)
    {
        List<DateOnly> dateList = dates.Order().ToList();
        if (dateList.Count == 0 || userIds.Count == 0)
        {
            return [];
        }

        DateOnly oneWeekAgo = dateList[0].AddDays(DaysBeforeToCheck);

        List<CalendarDay> lastWeekSchedules = await _context.CalendarDays
            .AsNoTracking()
            .Where(IsWorkingSchedule(userIds, dateList[^1], oneWeekAgo))
            .OrderBy(x => x.Day)
            .ToListAsync(cancellationToken);
        if (lastWeekSchedules.Count == 0)
        {
            // Null when no requested user has any schedule, unlike the empty dictionary for empty
            // input; otherwise a user without schedules still gets a computed entry.
            return null;
        }

        Dictionary<UserWorkingDayStart, DateTime?> results = [];
        foreach (var userId in userIds)
        {
            foreach (var dateOnly in dateList)
            {
                var checkDateStart = dateOnly.AddDays(DaysBeforeToCheck);
                var lastWeekSchedule = lastWeekSchedules.Where(x => x.Day.ToDateOnly() >= checkDateStart && x.Day.ToDateOnly() <= dateOnly && x.UserId == userId).ToList();
                // Add throws if userIds or dates repeat a value.
                results.Add(new UserWorkingDayStart(userId, dateOnly), CalculateLastStart(companyId, userId, dateOnly, checkDateStart, lastWeekSchedule));
            }
        }

        return results;
    }

    private DateTime? CalculateLastStart(Guid companyId, string userId, DateOnly date, DateOnly oneWeekAgo, List<CalendarDay> lastWeekSchedules)
    {
        var userEvents = _timeEventService.EnumerateEventsBetween(companyId, userId, oneWeekAgo.ToDateTime(TimeOnly.MinValue), date.ToDateTime(TimeOnly.MaxValue)).ToArray();
        // Events and calendar days form one interval sequence; the scan restarts after the last
        // gap of a day or more, or at the window's first day if there is none.
        var lastGap = userEvents.Cast<IInterval<DateTime>>().Concat(lastWeekSchedules).Gaps()
            .LastOrDefault(x => x.End - x.Start >= TimeSpan.FromDays(1));

        DateOnly checkDateMin = lastGap != default ? lastGap.End.ToDateOnly() : oneWeekAgo;
        DateTime? dayStart = null;
        foreach (var day in checkDateMin.EachDay(date))
        {
            var minimum = DateTime.MinValue;
            if (dayStart.HasValue)
            {
                // Each day's start must come at least a day after the previous one, so one long
                // event cannot start two days.
                minimum = dayStart.Value.AddDays(1);
            }

            DateTime? scheduleStart = lastWeekSchedules.FirstOrDefault(x => x.Day.ToDateOnly() == day)?.ScheduleStart;
            DateTime? eventStart = userEvents.FirstOrDefault(x =>
            {
                var interval = x.GetInterval();
                var first = interval.Start;
                if (first.ToDateOnly() == day && first >= minimum)
                {
                    return true;
                }

                // An event overlapping this one-tick interval was still running at the minimum: a
                // previous start of 08:00 gives a minimum of 08:00 the next day, and an event from
                // 22:00 to 09:00 matches and is clamped to 08:00 below.
                var minimumInterval = new Interval<DateTime>(minimum, minimum.AddTicks(1));
                return interval.IntervalsOverlap(ref minimumInterval);
            })?.GetInterval().Start;
            if (eventStart is { } ta && ta < minimum)
            {
                eventStart = minimum;
            }
            // The lifted comparison is false if either side is null, so the event wins only when
            // both exist and it is earlier; otherwise the schedule start is used, falling back to
            // the event start.
            DateTime? bestTime = eventStart < scheduleStart ? eventStart : scheduleStart ?? eventStart;
            if (!bestTime.HasValue)
            {
                bestTime = eventStart;
            }
            // A day with neither a schedule nor an event sets this to null, which resets the
            // minimum for the next day.
            dayStart = bestTime;
        }

        return dayStart;
    }

    /// <summary>
    /// Built as an expression tree so EF Core can translate it; both window ends are inclusive, and
    /// a day counts as working if it has both schedule times or positive work-hours ticks.
    /// </summary>
    private static Expression<Func<CalendarDay, bool>> IsWorkingSchedule(string userId, DateOnly date, DateOnly oneWeekAgo) =>
        x => x.Day <= date.ToDateTime(TimeOnly.MinValue) && x.Day >= oneWeekAgo.ToDateTime(TimeOnly.MinValue)
            && x.UserId == userId && (x.ScheduleStart.HasValue && x.ScheduleEnd.HasValue || x.ScheduleWorkHoursTicks > 0);

    /// <summary>
    /// Contains becomes an SQL IN filter over all requested users, and the upper bound is the
    /// latest requested date.
    /// </summary>
    private static Expression<Func<CalendarDay, bool>> IsWorkingSchedule(List<string> userIds, DateOnly date, DateOnly oneWeekAgo) =>
        x => x.Day <= date.ToDateTime(TimeOnly.MinValue) && x.Day >= oneWeekAgo.ToDateTime(TimeOnly.MinValue)
            && userIds.Contains(x.UserId) && (x.ScheduleStart.HasValue && x.ScheduleEnd.HasValue || x.ScheduleWorkHoursTicks > 0);
}
