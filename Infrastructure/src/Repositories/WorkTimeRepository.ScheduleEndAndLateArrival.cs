/*
 * Closes business-entrance work-time records that were left open and creates late-arrival requests
 * for the day's first entry. The closing pass filters the work-time cache for open entries from
 * the last seven days before today. It then loads each record from the database and checks company
 * settings against the calendar schedule. It sets an end time and logs a change history entry, and
 * saves everything at the end. The request method adds the new application to the context but does
 * not save it.
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Exceptions;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Domain;
using Domain.Abstractions;
using lanreRex.Translate;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    public async Task ChangeCalendarEndToScheduleEndWithDelay()
    {
        // The window runs from seven days back, inclusive, up to today, exclusive, so today's open
        // entries are never touched.
        System.DateTime limitDate = System.DateTime.Today.AddDays(-7);
        System.DateTime today = System.DateTime.Today;
        var filteredWorkTimervations = _workTimeCache
            .Where(c => c.TimeType == WorkTimeType.BusinessEntrance)
            .Where(c => c.Exit == null)
            .Where(c => c.Date >= limitDate)
            .Where(c => c.Date < today)
            .ToList();

        // Returning here avoids loading the user and company settings when there is nothing to
        // close.
        if (filteredWorkTimervations.Count == 0) return;

        var dateNow = DateTime.Now;
        // FirstAsync throws if no user with this name exists, which aborts the whole pass before
        // any record changes.
        var user = await _context.Users.FirstAsync(c => c.UserName == "importer");

        var companiesSettings = await _context.Companies
            .Select(x => new
            {
                x.Id,
                x.AutoBusinessEntranceExitOff,
                x.AutoBusinessEntranceExitBasedOnDuration
            })
            .ToListAsync();

        var cache = _workTimeCache.GetCache();
        foreach (var workTimeCache in filteredWorkTimervations)
        {
            var workTimeFromDb = await _context.WorkTimes.FindAsync(workTimeCache.Id);

            bool hasBusinessEntranceExitAutomationOption =
                companiesSettings.FirstOrDefault(x => x.Id == workTimeCache.CompanyId)
                    ?.AutoBusinessEntranceExitOff != true;

            // A missing company or a null setting falls through to true, so the duration-based end
            // is the default.
            bool basedOnDuration =
                companiesSettings.FirstOrDefault(x => x.Id == workTimeCache.CompanyId)
                    ?.AutoBusinessEntranceExitBasedOnDuration ?? true;

            // The loop goes past this check only when AutoBusinessEntranceExitOff is not true.
            // A missing company row is treated as having the automation enabled.
            if (workTimeFromDb == null || !hasBusinessEntranceExitAutomationOption)
                continue;
            CalendarDay? calendarDay =
                await _calendarDayService.Get(workTimeFromDb.Day, workTimeFromDb.UserId,
                    workTimeCache.CompanyId);
            // A record is skipped if the day has no scheduled end or the scheduled end is still in
            // the future.
            if (calendarDay?.ScheduleEnd == null
                || dateNow < calendarDay.ScheduleEnd) continue;

            workTimeFromDb.LastModified = dateNow;
            if (workTimeFromDb.StartDate.HasValue && basedOnDuration)
            {
                // These are the same user's other entrances that day in the same company, read
                // from the full cache, with business entrance and exit rows excluded.
                var businessEntries = cache.Where(c => c.Date == workTimeFromDb.Day)
                    .Where(c => c.UserId == workTimeFromDb.UserId)
                    .Where(c => c.CompanyId == workTimeFromDb.CompanyId)
                    .Where(x => x.Entrance != null)
                    .Where(x => x.TimeType != WorkTimeType.BusinessEntrance
                                && x.TimeType != WorkTimeType.BusinessExit)
                    .Select(x => x.Entrance.Value);

                // If no other entrance exists, the schedule start is used, or the record's own
                // start if there is no schedule start.
                var businessFirstEntry = businessEntries.DefaultIfEmpty(calendarDay.ScheduleStart ??
                        workTimeFromDb.StartDate.Value)
                    .Min();

                // For example, a first entry at 08:00 plus eight scheduled hours gives 16:00.
                var businessLastEntry = businessFirstEntry.AddTicks(calendarDay.ScheduleWorkHoursTicks);

                // The end is clamped so it is never before the start: with a 17:00 start, the
                // 16:00 result becomes 17:00.
                workTimeFromDb.EndDate =
                    businessLastEntry < workTimeFromDb.StartDate.Value
                        ? workTimeFromDb.StartDate.Value
                        : businessLastEntry;
            }
            else
            {
                workTimeFromDb.EndDate = calendarDay.ScheduleEnd;
            }

            // The history always records the scheduled end's time of day, even when the duration
            // branch chose a different end.
            workTimeFromDb.ChangeHistories.Add(new()
            {
                UserId = user.Id,
                ExitBefore = null,
                ExitAfter = calendarDay.ScheduleEnd.Value.TimeOfDay
            });
        }

        // This runs once after the loop, so the changes from every record go through a single
        // call.
        await _unitOfWork.CompleteAsync(dateNow, CacheType.WorkTime);
    }

    public async Task<UserApplication?> CreateRelatedLongAbsenceRequest(Domain.WorkTime workTime, int definitionId,
        int? applicationIdToValidate,
        bool trackEntry = true, bool addContext = true)
    {
        if (!workTime.StartDate.HasValue) return null;
        // Only the first work-time of the user's day in that company is checked for a late
        // arrival.
        if (!IsFirstByDate(workTime.UserId, workTime.Day, workTime.CompanyId, workTime.Id)) return null;
        var calendarDay = await _calendarDayService.Get(workTime.Day, workTime.UserId, workTime.CompanyId);
        if (calendarDay is not { ScheduleStart: not null }) return null;
        var diff = workTime.StartDate.Value - calendarDay.ScheduleStart.Value;
        // The start must be at least five minutes after the schedule start: 08:07 against 08:00
        // passes, while 08:04 or an early start returns null.
        if (diff.TotalMinutes < 5D) return null;
        // This returns null if a matching application already exists for this definition, user and
        // day.
        if (_userApplicationRepository.Any(definitionId, workTime.UserId, workTime.Day, applicationIdToValidate))
            return null;
        UserApplication? userApplication = await _userApplicationRepository.Create(workTime.CompanyId,
            workTime.UserId,
            definitionId, workTime.Day, workTime.Day, calendarDay.ScheduleStart.Value, workTime.StartDate,
            applicationIdToValidate ?? 0);
        if (userApplication == null) return null;
        userApplication.WorkTimeId = workTime.Id;
        // Setting the navigation property is optional, and the WorkTimeId is set either way.
        if (trackEntry)
            userApplication.WorkTime = workTime;

        // The application is only added to the context here, so the caller must save it.
        if (addContext) await _context.UserApplications.AddAsync(userApplication);
        return userApplication;
    }
}
