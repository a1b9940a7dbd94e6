/*
 * Reads a company's reminder settings for opened work times from the database. It also computes,
 * for one user, the worked time against the scheduled time for each day in a date range. The stats
 * method filters in-memory caches of work entries, leave applications and application definitions
 * down to that user and range, and fetches calendar days from the calendar service. It then walks
 * each day: it sums the work entries, adds penalty time for conflicting applications, subtracts
 * their overlap with work entries, and caps worked time that falls within the break allowance.
 */
using Application.Controllers.Resources;
using Application.Core.Models.Dto;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.Helpers;
using Domain.WorkTimes;
using lanreRex.Translate;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;


namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    public async Task<GetOpenedWorkTimesMailReminderConfigurationResource> GetOpenedWorkTimesMailReminderConfiguration(
    Guid companyId)
    {
        // SingleOrDefaultAsync throws if a company has more than one configuration row. Role ids
        // are returned sorted by their Order value.
        var config = await _context.WorkTimeConfigurations.Select(c =>
            new
            {
                c.CompanyId,
                c.OpenedWorkTimesMailReminder,
                c.OpenedWorkTimesMailReminderDayTolerance,
                c.OpenedWorkTimesMailReminderScheduleTimeTolerance,
                RoleIds = c.OpenedWorkTimesReminderRoles.OrderBy(role => role.Order).Select(role => role.RoleId)
                    .ToList()
            }).SingleOrDefaultAsync(c => c.CompanyId == companyId);

        // A company with no configuration row gets a default-constructed resource, not null.
        if (config == null)
            return new GetOpenedWorkTimesMailReminderConfigurationResource();

        return new GetOpenedWorkTimesMailReminderConfigurationResource
        {
            Enabled = config.OpenedWorkTimesMailReminder,
            DayTolerance = config.OpenedWorkTimesMailReminderDayTolerance,
            ScheduleTimeTolerance = config.OpenedWorkTimesMailReminderScheduleTimeTolerance,
            RoleIds = config.RoleIds
        };
    }

    /// <summary>
    /// Finds the precalculated worked time
    /// </summary>
    public async Task<List<ApplicationUserWorkTimeDateStats>> CalculateUserStats(Guid companyId,
        string userId, DateOnly from, DateOnly to)
    {
        // Equal dates are allowed and give a single-day range.
        if (from > to)
            throw new ArgumentException("From date should be less than to date");
        var userWorkTimeCache =
        _workTimeCache.GetCache().Where(x => x.UserId == userId && from <= x.Date.Date.ToDateOnly()
            && x.Date.Date.ToDateOnly() <= to).ToArray();
        var userApplicationCache = _userApplicationCache.GetCache().Where(x =>
            x.UserId == userId && x.StartDate.ToDateOnly() >= from && x.StartDate.ToDateOnly() <= to).ToArray();
        var applicationsDefinitionIds = userApplicationCache.DistinctBy(x => x.ApplicationId).Select(x => x.ApplicationId);
        // Only active definitions are kept. The next filter drops applications whose definition is
        // inactive or missing, so they add neither overlap nor penalty.
        var applicationDefinitions = _applicationCache.GetCache().Where(x => x.Active).ToDictionary(x => x.Id);
        userApplicationCache = userApplicationCache.Where(x =>
            applicationDefinitions.ContainsKey(x.ApplicationId)).ToArray();
        var calendarDays =
            await _calendarDayService.GetList(from.ToDateTime(), to.ToDateTime(), [userId], companyId, true);
        var userWorkTimeStats = new List<ApplicationUserWorkTimeDateStats>(from.EachDay(to).Count());
        foreach (var date in from.EachDay(to))
        {
            // When no calendar day matches, the scheduled work and break times both fall back to
            // zero.
            var calendarDay = calendarDays.Find(x => x.Day.Date == date.ToDateTime());
            var workTimeScheduled = calendarDay?.ScheduleWorkHoursTicks.TicksToTimeSpan() ?? TimeSpan.Zero;
            var breakTimeScheduled = calendarDay?.ScheduleBreakTotalHoursTicks.TicksToTimeSpan() ?? TimeSpan.Zero;
            var userWorkTimes = userWorkTimeCache.Where(x => x.Date.Date == date.ToDateTime());
            // An application counts for a day when that day lies between its start date and end
            // date, both inclusive, comparing dates only.
            var validUserApplications = userApplicationCache.Where(x =>
                x.StartDate.Date <= date.ToDateTime() && date.ToDateTime() <= x.EndDate.Date);

            var intersections = userWorkTimes.Cast<IInterval<DateTime>>()
                .Concat(validUserApplications.Cast<IInterval<DateTime>>()).ToArray();
            // Sums the time where the work entries and the active leave requests intersect. The
            // TotalWorkedTime sum below removes it from the total.
            var workTimeOverlap = intersections.TotalCommonOverlap();
            var applicationsPenaltyTime = TimeSpan.Zero;
            foreach (var userApplication in intersections.OfType<UserApplicationCacheModel>())
            {
                // Only definitions flagged WorkTimeConflict add penalty time. An application
                // without a time range charges the whole scheduled workday; for example, an 8h
                // schedule adds 8h.
                if (applicationDefinitions.TryGetValue(userApplication.ApplicationId, out var def) && def.WorkTimeConflict)
                {
                    if (!userApplication.HasTime())
                    {
                        applicationsPenaltyTime += workTimeScheduled;
                        continue;
                    }

                    applicationsPenaltyTime += userApplication.GetWorkTime(true) ?? TimeSpan.Zero;
                }
            }
            var totalWorkedTime = intersections.OfType<WorkTimeCacheModel>()
                .Aggregate(TimeSpan.Zero, (current, workTime) => current + workTime.GetTime());
            // Worked time that runs past the scheduled work but stays within work plus break is
            // cut back to the scheduled work. For example, with 8h of work and a 30m break, 8h20m
            // becomes 8h, while 8h40m is kept.
            if (breakTimeScheduled > TimeSpan.Zero)
            {
                var totalScheduledHours = workTimeScheduled + breakTimeScheduled;
                if (totalWorkedTime > workTimeScheduled && totalWorkedTime <= totalScheduledHours)
                {
                    totalWorkedTime = workTimeScheduled;
                }
            }

            var wt = new ApplicationUserWorkTimeDateStats { Date = date };
            // For example, 6h of work entries, a 2h conflicting application and a 1h overlap give
            // 6 + 2 − 1 = 7h.
            wt.TotalWorkedTime = totalWorkedTime + applicationsPenaltyTime - workTimeOverlap;
            wt.TotalScheduledTime = workTimeScheduled;
            userWorkTimeStats.Add(wt);
        }

        return userWorkTimeStats;
    }
}
