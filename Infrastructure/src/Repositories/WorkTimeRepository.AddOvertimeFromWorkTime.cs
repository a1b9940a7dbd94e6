/*
 * Decides whether a finished work time entry exceeds the user's scheduled hours by enough to count
 * as overtime, and if so creates an overtime user application covering that surplus at the end of
 * the entry. It loads the user's calendar day and the company's overtime tolerance, then collects
 * the user's cached work times and applications that overlap the entry. These are summed in a
 * UserBalanceCalculator and compared with the schedule. Several checks return null early. A
 * created application is linked to the work time and, depending on the flags, attached to it or
 * added to the context.
 */
using Application.Core;
using Application.Core.Helpers;
using Application.Core.Models.Dto;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.DomainExtensions;
using Domain;
using Domain.Abstractions;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    public async Task<UserApplication?> AddOvertimeFromWorkTimeAsync(Guid companyId, WorkTime workTime, int definitionId,
        WorkTimeValidatorDestinationDto? workTimeValidatorDestination,
        int? applicationIdToValidate, bool trackEntry, bool addContext)
    {
        // Returns null if either date is missing. It also returns null when a validator
        // destination is given, its configuration is enabled, and the user's company roles and
        // groups fail its access check.
        if (!workTime.StartDate.HasValue ||
            !workTime.EndDate.HasValue ||
            workTimeValidatorDestination is not null && workTimeValidatorDestination.ConfigurationEnabled() &&
            !workTimeValidatorDestination.HasAccess(_cache.FindUser(workTime.UserId).GetUserRoleIds(companyId),
                _cache.FindUser(workTime.UserId).GetGroupIds()))

        {
            return null;
        }

        var calendarDay = await _calendarDayService.Get(workTime.Day, workTime.UserId, workTime.CompanyId);

        var config = await _context.WorkTimeConfigurations
            .Select(c => new
            {
                c.CompanyId,
                c.OvertimeApplicationTolerance
            })
            .FirstOrDefaultAsync(c => c.CompanyId == companyId);

        // Matches closed entries that intersect the interval, plus open entries with no exit whose
        // entrance lies strictly inside it.
        var workTimesThatOverlap =
            _workTimeCache.Where(x => x.UserId == workTime.UserId &&
                                      ((x.Entrance < workTime.EndDate && x.Exit > workTime.StartDate) ||
                                       (x.Exit is null && x.Entrance < workTime.EndDate &&
                                        x.Entrance > workTime.StartDate))
            )
            .Select(x => new
            {
                x.Entrance,
                x.Exit,
                x.TimeType
            }
            ).ToList();

        // Holds the non-rejected, non-deleted applications overlapping the interval, so that their
        // DontIncludeOvertime flag can be looked up by Id in the loop below.
        var conflictedApplications = _applicationCache.GetCache().Where(c =>
                c.EmployeeId == workTime.UserId &&
                (c.RequestFrom < workTime.EndDate && c.RequestTo > workTime.StartDate))
            .Where(c => c.ApplicationStatus is not ApplicationStatusType.Rejected and not ApplicationStatusType.Deleted)
            .Select(c => new { c.Id, c.DontIncludeOvertime })
            .ToList();

        var conflictedApplicationsIds = conflictedApplications.Select(x => x.Id).ToList();

        var balanceCalculator = new UserBalanceCalculator();

        foreach (var conflictedApplication in _userApplicationCache.GetCache().RemoveRejected()
                     .Where(x => x.UserId == workTime.UserId)
                     .Where(x => x.StartTime < workTime.EndDate && x.EndTime > workTime.StartDate)
                     .ToList())
        {
            if (conflictedApplication.HasTime())
            {
                // First throws if no application with this ApplicationId passed the status filter
                // above, so every overlapping user application needs a matching entry there.
                var conflictedApp =
                    conflictedApplications.First(x => x.Id == conflictedApplication.ApplicationId);
                var workTimeVal = conflictedApplication.GetWorkTime() ?? TimeSpan.Zero;
                balanceCalculator.AddBalanceFromApplication(conflictedApplication.StartTime!.Value,
                    conflictedApplication.EndTime!.Value,
                    workTimeVal,
                    conflictedApp.DontIncludeOvertime);
            }
        }

        foreach (var existing in workTimesThatOverlap)
        {
            // While an overlapping remote, working, delegation or training entry is still open, no
            // overtime is computed.
            if (existing.Entrance is not null && existing.Exit is null &&
                existing.TimeType is WorkTimeType.RemoteWork or WorkTimeType.WorkingTime
                    or WorkTimeType.Delegation or WorkTimeType.Training)
            {
                return null;
            }

            if (existing.Entrance is not null && existing.Exit is not null)
            {
                var exitTime = existing.Exit.Value;
                var entranceTime = existing.Entrance!.Value;
                // An exit at or before the entrance is treated as crossing midnight. For example,
                // 22:00 to 02:00 becomes 22:00 to 26:00, which is four hours.
                if (exitTime <= entranceTime)
                {
                    exitTime = exitTime.Add(TimeSpan.FromHours(24));
                }

                balanceCalculator.AddBalanceFromWorkTimes(entranceTime, exitTime);
            }
        }

        balanceCalculator.AddBalanceFromWorkTimes(workTime.StartDate.Value, workTime.EndDate.Value);

        // With no calendar day the schedule is zero, and the schedule comparison below is skipped.
        var schedule = calendarDay is null ? TimeSpan.Zero : TimeSpan.FromTicks(calendarDay.ScheduleWorkHoursTicks);
        balanceCalculator.SetSchedule(calendarDay);
        var balance = balanceCalculator.GetTotalBalance();

        // No overtime when the total balance does not exceed the scheduled hours.
        if (calendarDay is not null &&
            balance.Ticks <= calendarDay.ScheduleWorkHoursTicks
           )
        {
            return null;
        }

        // Repeats the overlap query from the balance loop, but below it skips the application
        // being validated, so that application's own time is not subtracted.
        var conflictedApplicationWorkTime = _userApplicationCache.GetCache().RemoveRejected()
            .Where(x => x.UserId == workTime.UserId)
            .Where(x => x.StartTime < workTime.EndDate && x.EndTime > workTime.StartDate)
            .ToList();

        var conflictedApplicationsWorkTimeSum = TimeSpan.Zero;

        foreach (var conflictedApplication in conflictedApplicationWorkTime)
        {
            if (conflictedApplication.HasTime())
            {
                if (applicationIdToValidate == conflictedApplication.Id)
                {
                    continue;
                }

                var workTimeVal = conflictedApplication.GetWorkTime() ?? TimeSpan.Zero;
                conflictedApplicationsWorkTimeSum += workTimeVal;
            }
        }

        // For example, a balance of 10h minus an 8h schedule minus 1h of other applications gives
        // 1h of overtime.
        var overtimeInTicks = balance.Ticks
                              - schedule.Ticks
                              - conflictedApplicationsWorkTimeSum.Ticks;

        var overtimeInTimeSpan = TimeSpan.FromTicks(overtimeInTicks);

        if (overtimeInTimeSpan.TotalHours < 0)
        {
            return null;
        }


        // config is null when the company has no work time configuration, and the tolerance
        // check is then skipped.
        if (config is not null && overtimeInTimeSpan.TotalMinutes < config.OvertimeApplicationTolerance)
        {
            return null;
        }

        var user = await _context.Users.FirstAsync(c => c.Id == workTime.UserId);

        // The overtime is placed at the end of the entry. An end of 18:00 with 1h30 of overtime
        // gives a start of 16:30.
        var validationFrom = workTime.EndDate?.Subtract(overtimeInTimeSpan);

        // The application is dated to the work day. When there is no application to validate, 0 is
        // passed in its place.
        var userApplication =
            await _userApplicationRepository.Create(workTime.CompanyId, user.Id, definitionId, workTime.Day.Date,
                workTime.Day.Date, validationFrom, workTime.EndDate, applicationIdToValidate ?? 0,
                true);

        if (userApplication is null)
        {
            return null;
        }

        userApplication.WorkTimeId = workTime.Id;

        if (trackEntry)
        {
            // Attaches the work time entity itself only when the caller asks for it to be tracked.
            // The id link above is set in every case.
            userApplication.WorkTime = workTime;
        }

        if (addContext)
        {
            // Adds the application to the context only on request. This method does not save.
            await _context.UserApplications.AddAsync(userApplication);
        }

        return userApplication;
    }
}
