/*
 * Handles a one-click smart work-time entry and the application balance widget. Create checks
 * remote-work applications and, for presence types, the entrance tolerance. It then builds a full
 * entry from the day's norm or schedule, or records an open entry through the repository and
 * commits it with CompleteAsync. ApplicationBalancesWidget picks whose balances to show, filters
 * the cached applications that carry a balance element, loads each element's HR value format in
 * one query, and reads each value now and at the start of next year.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.CaApplication.Shared;
using Application.Core.Helpers;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.Hr;
using Microsoft.EntityFrameworkCore;
using Application.Core.Repositories.Calendar;
using Application.DomainExtensions;
using Application.Extensions;

namespace Presentation.Controllers
{
    public partial class CalendarController : CoreController
    {
        [HttpPost("smart")]
        public async Task<IActionResult> Create(CreateSmartModel model)
        {
            // The body's UserId, when given, takes precedence over the caller.
            var userId = model.UserId ?? UserId;
            var entranceTime = DateTime.Now;

            if (model.Type.RequiresRemoteWorkApplication())
            {
                // Remote-work types need an accepted application covering the entrance moment.
                // Here the end time is left open.
                var hasAcceptedApplication = await _workTimeRepository.CanCreateRemoteWorkTimeAsync(
                    GuidCompanyId,
                    userId,
                    entranceTime,
                    endTime: null, timeType: model.Type);
                if (!hasAcceptedApplication)
                    return BadRequest("No accepted application with the selected working time");
            }

            var isPresenceType = model.Type.IsPresenceWorkType();
            if (isPresenceType)
            {
                // Presence types must pass the entrance tolerance check at the current moment
                // before anything is created.
                var canEntranceWithTolerance = await _workTimeRepository
                    .CanEntranceSmartTolerance(GuidCompanyId, userId, entranceTime, model.Type);
                if (!canEntranceWithTolerance)
                    return BadRequest("Tolerance error");

                var calendarDay = await _calendarDayService.Get(DateTime.Today, userId, GuidCompanyId);
                var isHourlySchedule = model.Type == WorkTimeType.HourlyScheduleDrinkCoffee
                    || model.Type == WorkTimeType.HourlyScheduleSmoking
                    || model.Type == WorkTimeType.HourlyScheduleBreak;
                var hasValidSchedule = calendarDay != null &&
                    calendarDay.ScheduleStart.HasValue &&
                    calendarDay.ScheduleEnd.HasValue;
                var hasValidNorm = calendarDay != null &&
                    calendarDay.ScheduleStart.HasValue &&
                    calendarDay.ScheduleWorkHoursTicks > 0;

                // Hourly-schedule types need a day norm rather than both schedule bounds. Their
                // exit is the entrance plus whatever part of the norm applications have not
                // already used before the entrance.
                if (isHourlySchedule)
                {
                    if (!hasValidNorm)
                        return BadRequest("Day norm error");

                    var workConflictsForToday = _userApplicationRepository.GetHourlyWorkTimeConflictApplicationsForDay(
                        GuidCompanyId,
                        userId,
                        DateTime.Today);
                    // Only the conflicting applications found for today are weighed against the
                    // schedule bounds to find the time used before entrance.
                    var takenTimeBeforeEntrance = DayNormReductionCalculator.CalculateUsedBeforeEntrance(
                        entranceTime,
                        calendarDay!.ScheduleStart,
                        calendarDay.ScheduleEnd,
                        workConflictsForToday);
                    var remainingNormTicks = DayNormReductionCalculator.RemainingNormTicks(
                        calendarDay.ScheduleWorkHoursTicks,
                        takenTimeBeforeEntrance);

                    // For example, if RemainingNormTicks gives six hours, an entrance at 09:00
                    // gets an exit at 15:00. The entry is built by the Create overload that takes
                    // WorkTimeCreateViewModel.
                    return await Create(new WorkTimeCreateViewModel
                    {
                        Date = DateTime.Today.ToUnixTimestamp(),
                        Entrance = entranceTime.ToUnixTimestamp(),
                        Exit = entranceTime.AddTicks(remainingNormTicks).ToUnixTimestamp(),
                        TimeType = model.Type,
                        UserIds = new List<string> { userId },
                        Latitude = model.Coordinates?.Latitude,
                        Longitude = model.Coordinates?.Longitude
                    });
                }

                // Other presence types with both schedule bounds get the scheduled start and end,
                // not the current moment.
                if (hasValidSchedule)
                {
                    return await Create(new WorkTimeCreateViewModel
                    {
                        Date = DateTime.Today.ToUnixTimestamp(),
                        Entrance = calendarDay!.ScheduleStart!.Value.ToUnixTimestamp(),
                        Exit = calendarDay.ScheduleEnd!.Value.ToUnixTimestamp(),
                        TimeType = model.Type,
                        UserIds = new List<string> { userId },
                        Latitude = model.Coordinates?.Latitude,
                        Longitude = model.Coordinates?.Longitude
                    });
                }

                // A presence type with no usable schedule is recorded as NormalWork through the
                // smart path below.
                model.Type = WorkTimeType.NormalWork;
            }

            // The commit time is taken before the entry is created and is the one passed to
            // CompleteAsync.
            var catchEventTime = DateTime.Now;
            var workTime = await _workTimeRepository.CreateSmart(GuidCompanyId, userId, model);
            if (workTime is null)
                return BadRequest("Unable to create work time due to a conflicting event in this time period");

            // Coordinates are set on the entry before CompleteAsync commits it.
            workTime.StartLatitude  = model.Coordinates?.Latitude;
            workTime.StartLongitude = model.Coordinates?.Longitude;

            await _workTimeRepository.CreateRelatedApplications(workTime);
            await _unitOfWork.CompleteAsync(
                catchEventTime,
                CacheType.HangfireUpdate,
                CacheType.WorkTimeAll);
            // Returns the new entry's Id.
            return Ok(workTime.Id);
        }

        [HttpGet("application-balances-widget/{userId?}")]
        public async Task<IActionResult> ApplicationBalancesWidget(string userId)
        {
            var timeNow = DateTime.Now;
            var companyId = GuidCompanyId;
            var user = _repository.User.FindFromCache(UserId);
            // Another user's balances are shown only under admin view or when that user is in the
            // caller's structure. Otherwise the caller's own user is used without error.
            if (userId != null && user.Id != userId)
            {
                var canViewAdmin = CanStructureAndContactAdminView();
                var userIds = _repository.User.BuildUserStructure(companyId, user)
                                              .GetUserIds();

                if (canViewAdmin || userIds.Contains(userId))
                    user = _repository.User.FindFromCache(userId);
            }

            var roleIds = user.GetUserRoleIds(companyId).ToList();
            var groupIds = user.GetUserGroupIds(companyId).ToList();

            var hasAdministrationClaim = CanApplicationAdminView();
            // Keeps cached applications in active categories, available to the chosen user's
            // groups and roles, and carrying a balance element.
            var applications = _applicationCache.GetCache()
                .Where(c => c.Category.Active)
                .Where(c => c.IsAvailable(hasAdministrationClaim, groupIds, roleIds))
                .Where(c => c.VacationBalanceId != null)
                .ToList();

            // The balance and max-balance element ids are combined, so one query below loads every
            // value format needed.
            var elementsIds = applications
                .Select(x => x.VacationBalanceId)
                .Where(x => x.HasValue)
                .Concat(applications.Select(x => x.VacationMaxBalanceId).Where(x => x.HasValue));

            var components = await _context.HrComponents
                .Where(x => x.CompanyId == companyId)
                .Where(x => elementsIds.Contains(x.Id))
                .Select(x => new HrComponentValueFormatDefinitionDto(
                    x.Id,
                    x.Name,
                    x.ValueType,
                    x.Multivalue,
                    x.Procent,
                    x.DecimalPipe,
                    x.SumMultivalueAmounts,
                    x.PresentHoursAndMinutes,
                    x.Currency))
                .AsNoTracking()
                .ToListAsync();

            var result = new List<ApplicationBalanceWidgetModel>();
            foreach (var application in applications)
            {
                var format = components.FirstOrDefault(x => x.Id == application.VacationBalanceId);
                var maxBalanceFormat = components.FirstOrDefault(x => x.Id == application.VacationMaxBalanceId);

                // validFrom is read here so it can be compared with the next-year read at 930.
                var value = format.Format(user.GetElementValue(
                    companyId,
                    timeNow,
                    application.VacationBalanceId,
                    application.VacationBalanceParentId,
                    out var validFrom,
                    out var validUntil));
                var maxBalanceValue = maxBalanceFormat.Format(user.GetElementValue(
                    companyId,
                    timeNow,
                    application.VacationMaxBalanceId,
                    application.VacationMaxBalanceParentId,
                    out _,
                    out var maxBalanceValidUntil));
                var applicationWidget = new ApplicationBalanceWidgetModel
                {
                    Name = application.Name,
                    Value = value,
                    MaxBalanceValue = maxBalanceValue,
                    Color = application.Color,
                    EventId = application.Id,
                    Year = timeNow.Year,
                    CanCreate = application.IsAvailable(hasAdministrationClaim, groupIds, roleIds, ApplicationVisibilityType.Create)
                };

                // The next-year value is read at 1 January of the following year. For example,
                // during year Y the read is at 1 January Y+1.
                value = format.Format(user.GetElementValue(
                    companyId,
                    new DateTime(timeNow.Year + 1, 1, 1),
                    application.VacationBalanceId,
                    application.VacationBalanceParentId,
                    out var nextYearValidFrom,
                    out var nextYearValidUntil));
                applicationWidget.ValueNextYear = value;
                // When hiding is enabled and both reads report the same validFrom, the next-year
                // value is cleared.
                if (application.HideBalanceForNextYear && validFrom == nextYearValidFrom)
                    applicationWidget.ValueNextYear = null;

                result.Add(applicationWidget);
            }

            return Ok(result);
        }
    }
}
