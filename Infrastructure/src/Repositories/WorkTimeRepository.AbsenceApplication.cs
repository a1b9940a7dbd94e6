/*
 * Generates absence applications for users who had a scheduled day with no qualifying work time
 * entry and no application covering it. For each company whose configuration enables the feature,
 * it walks every day from the first of the previous month to today or yesterday. On each day it
 * checks the user's role, work time entries and non-rejected applications, then asks the calendar
 * service for that day's schedule. Created items are collected, saved in one batch, and counted
 * for the return value.
 */
using Application;
using Application.Abstractions;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.DomainExtensions;
using Domain;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    public async Task<int> CreateAbsenceApplicationAsync()
    {
        var configurations = await _context.WorkTimeConfigurations.Select(c => new { c.AbsenceApplicationId, c.AbsenceApplicationGenerateImmediatelySwitch, c.AbsenceApplicationSwitch, c.AbsenceApplicationTolerance, c.CompanyId }).ToListAsync();

        // Captured once before the loops so the whole batch is completed with a single timestamp.
        DateTime dateTime = DateTime.Now;

        // Example: a run on 15 March gives a minDate of 1 February and a yesterday of 14 March.
        DateTime minDate = DateTime.Today.AddMonths(-1).GetFirstDayOfMonth();
        DateTime yesterday = DateTime.Today.AddDays(-1);

        List<UserApplication> list = [];

        foreach (var configuration in configurations)
        {
            if (configuration.AbsenceApplicationId is null || configuration.AbsenceApplicationSwitch == false)
                continue;

            List<int> conflictedDefinitionIds = _applicationCache.GetCache().Where(a => a.Category.CompanyId == configuration.CompanyId).Where(a => a.GetType() != typeof(AbsenceApplication)).Select(c => c.Id).ToList();

            // With the immediate switch on, today is included, but the tolerance check below still
            // skips it until the schedule end plus the tolerance minutes has passed.
            DateTime maxDate = configuration.AbsenceApplicationGenerateImmediatelySwitch ? DateTime.Today : yesterday;
            List<UserApplicationCacheModel> userApplications = _userApplicationCache.GetCache().RemoveRejected().Where(a => a.Application.Definition?.CompanyId == configuration.CompanyId).GetBetweenDates(minDate, maxDate).ToList();

            IEnumerable<WorkTimeCacheModel> workTimes = _workTimeCache.GetCache().Where(a => a.CompanyId == configuration.CompanyId).Where(wt => wt.WorkTimeNorm != 0 && wt.Category != WorkTimeCategory.Nwd);
            var workTimePresenceKeys = workTimes.Select(c => new { c.Id, c.UserId, c.Date.Date }).ToList();

            List<ApplicationUserStructureDto> users = _cache.GetStructureUsers(configuration.CompanyId, true);
            foreach (ApplicationUserStructureDto user in users)
            {
                var userWorkTimePresenceKeys = workTimePresenceKeys.Where(k => k.UserId == user.Id).ToList();
                List<UserApplicationCacheModel> currentUserApplications = [.. userApplications.Where(a => a.UserId == user.Id)];

                foreach (DateTime day in minDate.EachDay(maxDate))
                {
                    // A day qualifies only when the user holds the role, has no work time key on
                    // that date, and has no non-rejected application overlapping it.
                    if (_cache.Find(user.Id).InRole(configuration.CompanyId, _cache, "28", true) && !userWorkTimePresenceKeys.Any(c => c.UserId == user.Id && c.Date == day) && !currentUserApplications.GetBetweenDates(day, day).Any())
                    {
                        CalendarDay? calendarDay = await _calendarDayService.Get(day, user.Id, configuration.CompanyId);
                        // Days without both a schedule start and a schedule end get no
                        // application.
                        if (calendarDay is null || calendarDay.ScheduleStart is null || calendarDay.ScheduleEnd is null)
                            continue;

                        if (DateTime.Now < calendarDay.ScheduleEnd.Value.AddMinutes(configuration.AbsenceApplicationTolerance))
                            continue;

                        // The application covers the single day, from the scheduled start to the
                        // scheduled end; a null result is not added.
                        UserApplication? item = await _userApplicationRepository.Create(configuration.CompanyId, user.Id, configuration.AbsenceApplicationId.Value, day, day, calendarDay.ScheduleStart.Value, calendarDay.ScheduleEnd.Value, 0, true);

                        if (item is not null)
                            list.Add(item);
                    }
                }
            }
        }

        // Nothing is saved when no application was created, and the method then returns zero.
        if (list.Count > 0)
        {
            await _context.UserApplications.AddRangeAsync(list);
            await _unitOfWork.CompleteAsync(dateTime, CacheType.Application);
        }

        return list.Count;
    }
}
