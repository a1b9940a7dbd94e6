/*
 * Builds a per-user, per-day work-time export for one month, or for one day when the company's
 * night-hours export type is daily and a day is selected. It first narrows the user list by
 * viewing rights, the user filter and the department filter. It then loads the period's
 * applications, work times, calendar days, user cards, night hours and overtime data in bulk. A
 * loop over the sorted users and the days of the period combines these into one
 * WorkTimeExportModel per user per day: time worked, breaks, overtime, absence columns and
 * validation state. Progress is pushed through the hub as each user starts, and the rows come back
 * together with the month's nominal hours and the report column definitions.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Application.Core.Authorization;
using Application.Core.Models;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Overtimes;
using Application.Core.Solid.NightHours;
using Application.DomainExtensions;
using Application.Helpers;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.Overtimes;
using Domain.StringBuilderPools;

namespace Presentation.Controllers;

public partial class CalendarController : CoreController
{
    /// <summary>
    /// Returns 400 with a text message if cancellation is seen between users, and any rows built so
    /// far are dropped. Values are given in minutes when filter.ConvertHours is set and in hours
    /// otherwise.
    /// </summary>
    [HttpGet("GenerateExport")]
    public async Task<IActionResult> GenerateExport([FromQuery] Application.Controllers.Resources.CalendarFilterModel filter, CancellationToken cancellationToken )
    {
        var result = new List<WorkTimeExportModel>();
        var now = DateTime.Now;
        // Decides whether the candidate users come from the whole company structure or only from
        // the structure under the current user.
        var canViewAll = CanCalendarTableAdminView();
        var companyId = GuidCompanyId;
        var currentUser = _cache.FindUser(UserId);
        var structure = _repository.User.BuildUserStructure(companyId, currentUser, false, false, !filter.ShowDisabled, false);

        // The ShowDisabled flag is inverted, so disabled users are left out unless the filter asks
        // for them.
        var ids = canViewAll
            ? _cache.GetStructureUsers(companyId, !filter.ShowDisabled).Select(c => c.Id).ToList()
            : structure.GetUserIds(true, true);

        // The requesting user is always added to the candidates, but the user and group filters
        // below can still remove them.
        if (!ids.Contains(currentUser.Id))
            ids.Add(currentUser.Id);

        // An empty UserIds filter means no narrowing. Otherwise only ids that are both visible and
        // requested remain.
        if (filter.UserIds.Count > 0)
            ids = ids.Where(c => filter.UserIds.Contains(c)).ToList();

        if (filter.GroupIds.Count > 0)
        {
            // Builds the set of users whose department is one of the requested groups. Users with
            // no department never match, so they drop out as soon as any group filter is given.
            var filteredUserIdsByGroup = _cache.GetShortUsers(companyId, null, false, false)
                .Select(c => new { c.Id, DepartmentId = c.GetDepartmentId() })
                .Where(c => c.DepartmentId.HasValue && filter.GroupIds.Contains(c.DepartmentId.Value))
                .Select(c => c.Id)
                .ToList();
            ids = ids.Where(c => filteredUserIdsByGroup.Contains(c)).ToList();
        }

        // The period is half-open, from the first of the month up to but not including the first
        // of the next month. For example, a filter of month 3 gives 1 March inclusive to 1 April
        // exclusive.
        var startDate = new DateTime(filter.Year, filter.Month, 1);
        var endDate = startDate.AddMonths(1);

        // Falls back to a default configuration when the company has none, so the night-hour and
        // export-type reads below always have a value.
        var nightHoursConfiguration = _cacheManager.NightHoursConfigurationCache.GetCache().FirstOrDefault(c => c.CompanyId == companyId)
                                      ?? NightHoursConfigurationCacheModel.CreateDefault();

        // In daily export mode the half-open range shrinks to one day. The day loop then runs
        // once, although work times are still loaded for the whole month and filtered per day.
        if (nightHoursConfiguration?.ExportType == NightHoursExportType.Daily && filter.SelectedDay.HasValue)
        {
            var selectedDay = filter.SelectedDay.Value.ToDateTime().Date;
            startDate = selectedDay;
            endDate = selectedDay.AddDays(1);
        }

        // The order of this array sets both the order of the rows in the export and the order of
        // the progress counts.
        var users = _cache.GetShortUsers(companyId, ids, false, false)
            .OrderByPolishCulture(c => c.DisplayName)
            .ToArray();

        // Sends a 0-of-N progress message before any work. The loop then reports 1..N as each user
        // starts.
        await _hub.SendProgress(0, users.Length, "calendar.export", UserId);

        // Loads the report column definitions in Lp order. A configuration whose Configurations
        // collection is non-empty is flagged HasParent. Such configurations are skipped as
        // top-level columns both in the per-day absence values and in the response, so they appear
        // only as sub-configurations of another entry.
        var configurations = await _context.CalendarReportConfigurations
            .Where(conf => conf.CompanyId == GuidCompanyId)
            .OrderBy(c => c.Lp)
            .Select(conf => new
            {
                conf.Id,
                conf.Name,
                conf.Shortcut,
                conf.ShowOnPrint,
                HasParent = conf.Configurations.Count > 0,
                ApplicationIds = conf.Applications.Select(application => application.ApplicationId).ToList(),
                SubConfigurations = conf.SubConfigurations.Select(sub => new
                {
                    ApplicationIds = sub.SubConfiguration.Applications.Select(application => application.ApplicationId).ToList(),
                    sub.SubConfiguration.Name,
                    sub.SubConfiguration.Shortcut,
                    sub.SubConfiguration.ShowOnPrint,
                    sub.SubConfiguration.Id
                }).ToList()
            })
            .AsNoTracking()
            .ToListAsync(cancellationToken);

        var definitions = _applicationCache.GetCache().GetByCompanyId(companyId).ToList();
        // Applications whose definition is marked WorkTimeConflict are kept apart. Only the part
        // of them that does not overlap recorded work time counts later.
        var definitionWithWorkTimeConflict = definitions.Where(c => c.WorkTimeConflict).Select(c => c.Id).ToList();

        // Keeps the candidates' applications that match this company's definitions and touch the
        // period. It also applies the removed-from-ERP visibility rule for the current user's
        // permission.
        var userApplications = _userApplicationCache.GetCache()
            .Where(c => ids.Contains(c.UserId))
            .GetByDefinitions(definitions)
            .GetBetweenDates<UserApplicationCacheModel>(startDate, endDate)
            .ApplyRemovedFromErpPermissions(CanApplicationRemovedFromErp())
            .Where(c => c.CompanyId == companyId)
            .ToArray();

        var userIds = users.Select(u => u.Id).ToList();
        // Work times are fetched for the filter's whole month, even in daily mode. Each day later
        // picks its own entries by date.
        var workTimes = _workTimeCache.GetCache()
            .GetForOneMonth(companyId, userIds, filter.Year, filter.Month, null, false)
            .OrderBy(c => c.Entrance)
            .ToArray();

        // A lookup returns an empty sequence for users with no predefined hours, so the per-user
        // read below needs no null check.
        var predefinedHoursByUser = _userApplicationRepository.GetPredefinedApplicationHoursDayBrief(companyId).ToLookup(x => x.UserId);

        var calendarDays = await _calendarDayService.GetList(startDate, endDate, userIds, companyId, true);

        // Finds this company's user-card HR element. If it does not exist, userCards stays empty
        // and no card suffix is added to any display name.
        var userCardHrModel = _cacheManager.HrComponentCache.GetCache()
            .Select(c => new { c.Id, c.Name, c.CompanyId })
            .FirstOrDefault(c => c.CompanyId == companyId && c.Name == Constants.HrElements.UserCardElementName());

        var userCards = new List<UserWorkTimeCard>();
        if (userCardHrModel != null)
        {
            // A missing StartDate or EndDate is widened to DateTime.MinValue or MaxValue, so an
            // open-ended card value counts as valid on every date.
            userCards = await _context.HrComponentUserValue
                .Where(c => c.HrComponentUser.HrComponentModelId == userCardHrModel.Id)
                .Select(c => new UserWorkTimeCard
                {
                    CardId = c.Value,
                    StartDate = c.StartDate ?? DateTime.MinValue,
                    EndDate = c.EndDate ?? DateTime.MaxValue,
                    UserId = c.HrComponentUser.ApplicationUserId
                })
                .ToListAsync(cancellationToken);
        }

        // Night hours are keyed by user and day. Only entries inside the half-open period for the
        // candidate users are kept.
        var nightHours = _cacheManager.NightHours.GetCache()
            .Where(c => ids.Contains(c.Key.UserId) && c.Key.Day >= startDate && c.Key.Day < endDate)
            .ToList();

        var hrNumberSettings = await _context.Companies
            .AsNoTracking()
            .Where(x => x.Id == companyId)
            .Select(x => new CompanyController.SetElementArgs { ElementId = x.HrNumberId, ParentId = x.HrNumberParentId })
            .FirstOrDefaultAsync(cancellationToken);

        // The company's overtime calculation type picks one of two sources. The application-based
        // report is loaded once for all users in the period, with userIds null. Otherwise per-user
        // data comes from the overtime manager inside the loop.
        var overtimeConfig = await _overtimeManager.TryGetOvertimeConfig(companyId);
        Dictionary<string, UserApplicationOvertimePeriodBriefExtended> overtimeReport = null;
        var useApplicationOvertime = overtimeConfig?.CalculationType == OvertimeCalculationType.UserApplications;
        if (useApplicationOvertime)
        {
            overtimeReport = await _userApplicationOvertimeService.GetOvertimeBetweenDatesExtendedReport(
                companyId, startDate.ToDateOnly(), endDate.ToDateOnly(), userIds: null, cancellationToken: cancellationToken);
        }

        // One pooled builder is acquired for the whole request and handed to each day's validation
        // call. The using declaration returns it to the pool when the method exits.
        using var pooledBuilder = StringBuilderPool.Acquire();
        var builder = pooledBuilder.Builder;

        for (var userIndex = 0; userIndex < users.Length; userIndex++)
        {
            // Progress is reported before the cancellation check, so the last message sent before
            // a cancellation still counts the user that was not processed.
            await _hub.SendProgress(userIndex + 1, users.Length, "calendar.export", UserId);

            if (cancellationToken.IsCancellationRequested)
                return BadRequest("Cancellation requested");

            var filteredUser = users[userIndex];
            var hasBreakPermission = filteredUser.UserHasPermission(AuthRoles.CanCalendarWorkTimeAllowExitDuringBreak);
            var userWorkTimes = workTimes.Where(c => c.UserId == filteredUser.Id).ToList();
            var overtimeSummary = _overtimeManager.FindSummary(filter.Year, filter.Month, filteredUser.Id, companyId);

            // Maps each day to that day's historical overtime balance. A user missing from the
            // application report gets an empty map, so every day falls back to the default below.
            Dictionary<DateTime, UserOvertimeBalance> overtimeHistory;
            if (useApplicationOvertime)
            {
                // Balances are grouped by the start date of their application. Each group is
                // combined with the user's collects, indexed by the start date of the collecting
                // application.
                overtimeHistory = overtimeReport.TryGetValue(filteredUser.Id, out var overtimeBalances)
                    ? overtimeBalances.Balances
                        .GroupBy(x => x.UserApplication.StartDate.Date)
                        .ToDictionary(
                            x => x.Key,
                            x => BriefToBalanceSelector(x, overtimeBalances.Collects.ToLookup(c => c.CollectingUserApplication.StartDate.Date, c => c)))
                    : new Dictionary<DateTime, UserOvertimeBalance>();
            }
            else
            {
                overtimeHistory = _overtimeManager.GetUserHistoryBalanceForMonth(filter.Year, filter.Month, filteredUser.Id, companyId);
            }

            // Only a card valid on the first day of the period is used, and its id is shown in
            // parentheses after the display name.
            var userCard = userCards.GetBetweenDates<UserWorkTimeCard>(startDate, startDate).FirstOrDefault(c => c.UserId == filteredUser.Id);
            var cardSuffix = string.Empty;
            if (userCard?.CardId != null)
                cardSuffix += " (" + userCard.CardId + ")";

            // Days flagged as holiday for this user. They are OR-ed into each day's holiday flag
            // below.
            var userHolidays = calendarDays.Where(c => c.UserId == filteredUser.Id && c.ScheduleIsHoliday).ToList();
            var predefinedHours = predefinedHoursByUser[filteredUser.Id].ToList();

            // Walks the period one day at a time. The bound is exclusive, so a month gives one
            // iteration per calendar day and daily mode gives exactly one.
            for (var i = startDate; i < endDate; i = i.AddDays(1))
            {
                var onlyAccepted = true;
                // Applications of this user touching day i, with rejected ones removed. Because
                // onlyAccepted is set just above, unaccepted ones are removed as well.
                var dayApplications = userApplications
                    .Where(c => c.UserId == filteredUser.Id)
                    .GetBetweenDates<UserApplicationCacheModel>(i, i)
                    .RemoveRejected();
                if (onlyAccepted)
                    dayApplications = dayApplications.RemoveNotAccepted();
                var applications = dayApplications.ToList();

                // A missing calendar day leaves the schedule values null and skips break
                // subtraction, and the scheduled hours then count as zero in the overtime test.
                var calendarDay = calendarDays.FirstOrDefault(c => c.UserId == filteredUser.Id && c.Day == i);
                var isDayOff = false;
                if (calendarDay != null)
                {
                    // isDayOff is read before the Sunday flag is updated on the next lines. A
                    // Sunday whose schedule did not set ScheduleIsSunday can therefore still count
                    // as a day off here.
                    isDayOff = calendarDay.ScheduleIsDayOff && !calendarDay.ScheduleShowOnAdditional && !calendarDay.ScheduleIsSunday;
                    // These assignments change the shared calendarDays objects, and the holiday
                    // and Sunday checks further down read the updated flags.
                    calendarDay.ScheduleIsHoliday = calendarDay.ScheduleIsHoliday || userHolidays.Any(c => c.Day == i);
                    calendarDay.ScheduleIsSunday = calendarDay.ScheduleIsSunday || i.DayOfWeek == DayOfWeek.Sunday;
                }

                var scheduleWorkHours = calendarDay?.ScheduleWorkHoursTicks.TicksToTimeSpan();
                var breakHoursTotal = calendarDay?.ScheduleBreakTotalHoursTicks.TicksToTimeSpan();
                var scheduleEnd = calendarDay?.ScheduleEnd;
                var scheduleShortcut = calendarDay?.ScheduleShortcut;

                // Start and end shown in the export come from the first entry with an entrance and
                // the last entry with an exit. They are taken before the break step below can
                // change the list.
                var dayWorkTimes = userWorkTimes.Where(c => c.Date == i).OrderBy(c => c.Entrance).ToList();
                var firstEntrance = dayWorkTimes.FirstOrDefault(c => c.Entrance.HasValue);
                var lastExit = dayWorkTimes.LastOrDefault(c => c.Exit.HasValue);
                var start = firstEntrance?.Entrance;
                var end = lastExit?.Exit;

                var allWorkHours = "";
                var remoteWorkHours = "";
                var breakHours = breakHoursTotal ?? TimeSpan.Zero;
                var sumWorkedOfHours = 0d;
                var remoteWorkedHours = 0d;
                var sumWorkedOfHoursTimeSpan = TimeSpan.Zero;
                var remoteWorkedTimeSpan = TimeSpan.Zero;

                if (calendarDay != null)
                {
                    // Only users with the exit-during-break permission and a calendar day reach
                    // this step. The list is then re-ordered with WorkTimeExtensions.Order before
                    // intervals are read.
                    if (hasBreakPermission)
                    {
                        calendarDay.CreateTempBreakHours(dayWorkTimes, i, filteredUser.Id);
                        dayWorkTimes = WorkTimeExtensions.Order(dayWorkTimes);
                    }
                }

                // Builds semicolon-separated texts of all intervals and of remote intervals. A
                // separator is added only once the text is non-empty, so there is never a leading
                // "; ".
                foreach (var workTime in dayWorkTimes)
                {
                    if (!string.IsNullOrWhiteSpace(allWorkHours))
                        allWorkHours += "; ";

                    var isRemoteWork = workTime.TimeType == WorkTimeType.RemoteWork || workTime.TimeType == WorkTimeType.RemoteWorkOccasional;
                    if (isRemoteWork)
                    {
                        if (!string.IsNullOrWhiteSpace(remoteWorkHours))
                            remoteWorkHours += "; ";
                        remoteWorkHours += workTime.ToString();
                    }

                    allWorkHours += workTime.ToString();

                    // Only closed intervals add time. For example, 08:00–12:00 and 12:30–16:30 add
                    // 8.0 hours, while an entry with no exit adds nothing.
                    if (workTime.Entrance.HasValue && workTime.Exit.HasValue)
                    {
                        var workedTime = workTime.Exit.Value.Subtract(workTime.Entrance.Value);
                        sumWorkedOfHours += workedTime.TotalHours;
                        sumWorkedOfHoursTimeSpan += workedTime;
                        if (isRemoteWork)
                        {
                            remoteWorkedHours += workedTime.TotalHours;
                            remoteWorkedTimeSpan += workedTime;
                        }
                    }
                }

                // Keeps only the day's applications whose definition counts as work time. These
                // feed both the worked totals and the day validation.
                var applicationsWithWorkTime = applications
                    .Where(c => definitions.Any(d => d.Id == c.ApplicationId && d.WorkTimeApplication))
                    .ToList();

                var sumOfWorkHoursFromApplications = TimeSpan.Zero;
                var sumOfDecreaseTimeBalanceFromApplications = TimeSpan.Zero;
                var nightHoursFromApplications = TimeSpan.Zero;
                // Conflict-flagged applications are skipped here and handled after the snapshot
                // below. Applications that decrease the time balance are summed apart and are not
                // added to worked time. All others add their full length to the worked totals.
                applicationsWithWorkTime.ForEach(application =>
                {
                    if (definitionWithWorkTimeConflict.Contains(application.ApplicationId))
                        return;

                    // An application without both a start and an end time counts as zero length.
                    var applicationTime = application.EndTime.HasValue && application.StartTime.HasValue
                        ? application.EndTime.Value - application.StartTime.Value
                        : TimeSpan.Zero;

                    if (application.DecreaseTimeBalance)
                    {
                        sumOfDecreaseTimeBalanceFromApplications += applicationTime;
                        return;
                    }

                    sumOfWorkHoursFromApplications += applicationTime;
                    nightHoursFromApplications += application.StartTime.HasValue && application.EndTime.HasValue
                        ? NightHours.Calculate(application.StartTime.Value, application.EndTime.Value, nightHoursConfiguration.Start, nightHoursConfiguration.End)
                        : TimeSpan.Zero;
                    sumWorkedOfHours += applicationTime.TotalHours;
                    sumWorkedOfHoursTimeSpan += applicationTime;
                });

                // The snapshot already holds the non-conflicting applications. From here on only
                // the "with applications" totals grow, so the Work column never includes
                // conflict-flagged time.
                var workedHoursWithApplications = sumWorkedOfHours;
                var workedTimeWithApplications = sumWorkedOfHoursTimeSpan;

                foreach (var application in applicationsWithWorkTime.Where(c => definitionWithWorkTimeConflict.Contains(c.ApplicationId)))
                {
                    // A missing start or end time counts as zero length, as in the summing loop
                    // above, so such an application adds nothing here.
                    if (!application.EndTime.HasValue || !application.StartTime.HasValue)
                        continue;

                    var applicationTime = application.EndTime.Value - application.StartTime.Value;
                    // TotalCommonOverlap is computed over the day's closed work intervals plus the
                    // application, and only a positive remainder of the application is added. For
                    // example, if a 4-hour application has 2 hours of overlap, 2 hours are added.
                    var overlap = dayWorkTimes
                        .Where(w => w.Entrance.HasValue && w.Exit.HasValue)
                        .Cast<IInterval<DateTime>>()
                        .Append(application)
                        .TotalCommonOverlap();
                    var notOverlapped = applicationTime - overlap;
                    if (notOverlapped > TimeSpan.Zero)
                    {
                        workedTimeWithApplications += notOverlapped;
                        workedHoursWithApplications += notOverlapped.TotalHours;
                    }
                }

                // Breaks are subtracted from both totals after the conflict additions and before
                // the overtime test. Without a calendar day the totals stay gross.
                if (calendarDay != null)
                {
                    var workedTime = sumWorkedOfHoursTimeSpan;
                    sumWorkedOfHoursTimeSpan = calendarDay.MinusBreakHours(workedTime);
                    sumWorkedOfHours = calendarDay.MinusBreakHours(workedTime).TotalHours;
                    var workedTimeWithApplicationsBeforeBreaks = workedTimeWithApplications;
                    workedTimeWithApplications = calendarDay.MinusBreakHours(workedTimeWithApplicationsBeforeBreaks);
                    workedHoursWithApplications = calendarDay.MinusBreakHours(workedTimeWithApplicationsBeforeBreaks).TotalHours;
                }

                // Gives the day's Valid flag and error message. The check near the end of the loop
                // clears both for days whose schedule has not yet ended.
                var dayValidation = _scheduleRepository.ValidateDay(companyId, filteredUser.Id, i, builder, calendarDay, "; ", dayWorkTimes, applicationsWithWorkTime, Array.Empty<string>());

                // Overtime is the part of worked time, including applications, above the scheduled
                // hours. With no calendar day the schedule counts as 0, so any worked time counts
                // as overtime.
                var hasOvertime = workedHoursWithApplications > (scheduleWorkHours?.TotalHours ?? 0d);
                var isHoliday = calendarDay?.ScheduleIsHoliday == true || (calendarDay?.ScheduleIsSunday ?? false);
                // A day counts as additional only when it is a scheduled day off shown on the
                // additional list and is not a holiday or Sunday.
                var isAdditional = calendarDay != null && calendarDay.ScheduleIsDayOff && calendarDay.ScheduleShowOnAdditional && !isHoliday;
                var onlyWorkTime = calendarDay != null && calendarDay.ScheduleOnlyWorkTime;
                var nightHour = nightHours.FirstOrDefault(c => c.Key.UserId == filteredUser.Id && c.Key.Day == i);
                var scheduleWorkTime = calendarDay?.ScheduleWorkHoursTicks.TicksToTimeSpan();

                // Rounding to 2 decimals affects only the hour output. The minute output reads the
                // unrounded TimeSpan totals.
                sumWorkedOfHours = Math.Round(sumWorkedOfHours, 2);
                remoteWorkedHours = Math.Round(remoteWorkedHours, 2);
                var nightHoursTotal = Math.Round(nightHour?.NightHoursTotalHours ?? 0d, 2);

                // The first word of the display name becomes LastName and the second becomes
                // FirstName. A one-word name leaves FirstName empty, and any third word is
                // dropped.
                var names = filteredUser.DisplayName.Split(' ', StringSplitOptions.None);
                var hrNumber = _cache.Find(filteredUser.Id).TryGetHrValue(companyId, hrNumberSettings.ElementId, hrNumberSettings.ParentId);

                var item = new WorkTimeExportModel
                {
                    Valid = dayValidation.ValidatedSuccessfully,
                    ErrorMessage = dayValidation.ErrorMessage,
                    Department = filteredUser.GetDepartment(),
                    Day = i.Day,
                    Year = filter.Year,
                    Month = filter.Month,
                    UserId = filteredUser.Id,
                    DisplayName = filteredUser.DisplayName + cardSuffix,
                    FirstName = names.Length > 1 ? names[1] : string.Empty,
                    LastName = names[0],
                    ErpId = filteredUser.ErpId,
                    HrNumber = hrNumber,
                    DayOfWeek = i.DayOfWeek,
                    Hours = new WorkTimeExportModel.WorkTimeExportModelTime
                    {
                        AllWorkHoursPerDay = allWorkHours,
                        RemoteWorkHoursPerDay = remoteWorkHours,
                        BreakHours = breakHours.ToShortTime(),
                        ScheduleShortcut = scheduleShortcut
                    }
                };

                // Application-based overtime aggregates that user's balances for the date. A user
                // absent from the report gets UserApplicationOvertimeBalance.Empty, and otherwise
                // the monthly summary gives the day's overtime.
                IOvertimeReport overtime;
                if (useApplicationOvertime)
                {
                    var date = i.ToDateOnly();
                    overtime = overtimeReport.TryGetValue(filteredUser.Id, out var userOvertime)
                        ? userOvertime.FindBalances(date).ToAggregate(date)
                        : UserApplicationOvertimeBalance.Empty;
                }
                else
                {
                    overtime = overtimeSummary.FindOvertime(i, true);
                }

                var overtimeDescription = overtime.GetDescription(filter.Language, _erpSystemSettings, filter.ConvertHours, filter.HideZero);
                var overtimeTooltip = overtime.GetTooltip(filter.Language, _erpSystemSettings, false, null, "; ", false);
                item.Hours.OvertimeBalance = overtimeDescription.Item1;
                item.Comments = overtimeTooltip;

                // A day with no history entry falls back to default.
                var historyBalance = overtimeHistory.TryGetValue(i, out var dayHistoryBalance) ? dayHistoryBalance : default;

                // Minute mode fills the columns from TimeSpan values. The else branch fills the
                // same columns in hours, partly rounded.
                if (filter.ConvertHours)
                {
                    var workedMinutes = sumWorkedOfHoursTimeSpan.TotalMinutes;
                    item.Hours.Work = workedMinutes;
                    item.Hours.RemoteWork = remoteWorkedTimeSpan.TotalMinutes;

                    // The overtime columns depend on the concrete report type. Any other type
                    // leaves Overtime100 and Overtime50 unset.
                    if (overtime is OvertimeCacheModel overtimeCache)
                    {
                        item.Hours.Overtime100 = overtimeCache.GetOvertimeFromHolidays().ToTimeSpan().TotalMinutes;
                        item.Hours.Overtime50 = overtimeCache.GetOvertimeFromWorkedDays().ToTimeSpan().TotalMinutes;
                    }
                    else if (overtime is UserApplicationOvertimeBalance overtimeBalance)
                    {
                        // The 100% and 50% columns each sum the earned, collected and paid parts.
                        // The ToCollect columns hold only the earned part.
                        item.Hours.Overtime100 = (overtimeBalance.TimeFromHolidayUserApplication + overtimeBalance.TimeCollectedFromHolidayUserApplication() + overtimeBalance.TimePayedFromHolidayUserApplication).TotalMinutes;
                        item.Hours.Overtime50 = (overtimeBalance.TimeFromUserApplication + overtimeBalance.TimeCollectedFromUserApplication() + overtimeBalance.TimePayedFromUserApplication).TotalMinutes;
                        item.Hours.Overtime50ToCollect = overtimeBalance.TimeFromUserApplication.TotalMinutes;
                        item.Hours.Overtime100ToCollect = overtimeBalance.TimeFromHolidayUserApplication.TotalMinutes;
                    }

                    // Predefined hours for this date and type are summed in hours and turned into
                    // minutes. For example, 1.5 hours becomes 90.
                    item.Hours.SpecialEnvironmentWork = TimeSpan.FromHours(predefinedHours.Where(x => x.Date == DateOnly.FromDateTime(i) && x.PredefinedApplicationType == PredefinedApplicationType.SzW).Sum(x => x.Hours)).TotalMinutes;
                    item.Hours.D50 = TimeSpan.FromHours(predefinedHours.Where(x => x.Date == DateOnly.FromDateTime(i) && x.PredefinedApplicationType == PredefinedApplicationType.D50).Sum(x => x.Hours)).TotalMinutes;
                    item.Hours.D100 = TimeSpan.FromHours(predefinedHours.Where(x => x.Date == DateOnly.FromDateTime(i) && x.PredefinedApplicationType == PredefinedApplicationType.D100).Sum(x => x.Hours)).TotalMinutes;

                    item.Hours.OvertimeHistoryHoursFromBusinessDays = historyBalance.HoursFromBusinessDays.ToTimeSpan().TotalMinutes;
                    item.Hours.OvertimeHistoryHoursFromHolidays = historyBalance.HoursFromHolidays.ToTimeSpan().TotalMinutes;
                    item.Hours.OvertimeHistoryDaysFromHolidays = historyBalance.DaysFromHolidays.ToTimeSpan().TotalMinutes;

                    // Overtime is set here only when the day is not a day off, while the hour
                    // branch sets it regardless. For example, 8:30 worked against 8:00 scheduled
                    // gives 30.
                    if (!isDayOff)
                    {
                        item.Hours.Overtime = hasOvertime
                            ? (workedTimeWithApplications - (scheduleWorkHours ?? TimeSpan.Zero)).TotalMinutes
                            : 0d;
                    }

                    // Holiday and additional columns repeat the day's worked minutes after breaks,
                    // without conflict-flagged application time.
                    item.Hours.Holiday = isHoliday ? workedMinutes : 0d;
                    item.Hours.Additional = isAdditional ? workedMinutes : 0d;
                    item.Hours.Night = nightHour != null ? nightHour.NightHoursTotal.TotalMinutes : 0d;
                    item.Hours.BreakHoursDouble = breakHours.TotalMinutes;
                    item.Hours.Start = start.ToShortTime();
                    item.Hours.End = end.ToShortTime();
                    item.Hours.StartOriginal = firstEntrance != null ? firstEntrance.EntranceOriginal.ToShortTime() : null;
                    item.Hours.EndOriginal = lastExit != null ? lastExit.ExitOriginal.ToShortTime() : null;

                    // When no original time exists, the flag is cleared and the current time is
                    // copied in, so the Original columns are never blank if Start or End has a
                    // value.
                    item.Hours.HasStartOriginal = true;
                    if (string.IsNullOrWhiteSpace(item.Hours.StartOriginal))
                    {
                        item.Hours.HasStartOriginal = false;
                        item.Hours.StartOriginal = item.Hours.Start;
                    }

                    item.Hours.HasEndOriginal = true;
                    if (string.IsNullOrWhiteSpace(item.Hours.EndOriginal))
                    {
                        item.Hours.HasEndOriginal = false;
                        item.Hours.EndOriginal = item.Hours.End;
                    }

                    // Work-time-only schedules show empty schedule bounds, and days with no
                    // calendar day show null.
                    item.Hours.ScheduleStart = onlyWorkTime ? string.Empty : calendarDay != null ? calendarDay.ScheduleStart.ToShortTime() : null;
                    item.Hours.ScheduleEnd = onlyWorkTime ? string.Empty : calendarDay != null ? calendarDay.ScheduleEnd.ToShortTime() : null;
                    item.Hours.ScheduleWorkTimeHours = scheduleWorkTime?.TotalMinutes ?? 0d;
                }
                else
                {
                    // Hour mode writes the rounded values. For example, 9.25 hours worked with
                    // applications against 8 scheduled gives Overtime 1.25.
                    item.Hours.Work = sumWorkedOfHours;
                    item.Hours.RemoteWork = remoteWorkedHours;
                    item.Hours.Overtime = hasOvertime
                        ? Math.Round(workedHoursWithApplications - (scheduleWorkHours?.TotalHours ?? 0d), 2)
                        : 0d;
                    item.Hours.BreakHoursDouble = breakHours.TotalHours;
                    item.Hours.Start = start.ToShortTime();
                    item.Hours.End = end.ToShortTime();
                    item.Hours.StartOriginal = firstEntrance != null ? firstEntrance.EntranceOriginal.ToShortTime() : null;
                    item.Hours.EndOriginal = lastExit != null ? lastExit.ExitOriginal.ToShortTime() : null;

                    item.Hours.OvertimeHistoryHoursFromBusinessDays = historyBalance.HoursFromBusinessDays.ToTimeSpan().TotalHours;
                    item.Hours.OvertimeHistoryHoursFromHolidays = historyBalance.HoursFromHolidays.ToTimeSpan().TotalHours;
                    item.Hours.OvertimeHistoryDaysFromHolidays = historyBalance.DaysFromHolidays.ToTimeSpan().TotalHours;

                    if (overtime is OvertimeCacheModel overtimeCache)
                    {
                        item.Hours.Overtime100 = overtimeCache.GetOvertimeFromHolidays().ToTimeSpan().TotalHours;
                        item.Hours.Overtime50 = overtimeCache.GetOvertimeFromWorkedDays().ToTimeSpan().TotalHours;
                    }
                    else if (overtime is UserApplicationOvertimeBalance overtimeBalance)
                    {
                        item.Hours.Overtime100 = (overtimeBalance.TimeFromHolidayUserApplication + overtimeBalance.TimeCollectedFromHolidayUserApplication() + overtimeBalance.TimePayedFromHolidayUserApplication).TotalHours;
                        item.Hours.Overtime50 = (overtimeBalance.TimeFromUserApplication + overtimeBalance.TimeCollectedFromUserApplication() + overtimeBalance.TimePayedFromUserApplication).TotalHours;
                        item.Hours.Overtime50ToCollect = overtimeBalance.TimeFromUserApplication.TotalHours;
                        item.Hours.Overtime100ToCollect = overtimeBalance.TimeFromHolidayUserApplication.TotalHours;
                    }

                    item.Hours.SpecialEnvironmentWork = TimeSpan.FromHours(predefinedHours.Where(x => x.Date == DateOnly.FromDateTime(i) && x.PredefinedApplicationType == PredefinedApplicationType.SzW).Sum(x => x.Hours)).TotalHours;
                    item.Hours.D50 = TimeSpan.FromHours(predefinedHours.Where(x => x.Date == DateOnly.FromDateTime(i) && x.PredefinedApplicationType == PredefinedApplicationType.D50).Sum(x => x.Hours)).TotalHours;
                    item.Hours.D100 = TimeSpan.FromHours(predefinedHours.Where(x => x.Date == DateOnly.FromDateTime(i) && x.PredefinedApplicationType == PredefinedApplicationType.D100).Sum(x => x.Hours)).TotalHours;

                    item.Hours.HasStartOriginal = true;
                    if (string.IsNullOrWhiteSpace(item.Hours.StartOriginal))
                    {
                        item.Hours.HasStartOriginal = false;
                        item.Hours.StartOriginal = item.Hours.Start;
                    }

                    item.Hours.HasEndOriginal = true;
                    if (string.IsNullOrWhiteSpace(item.Hours.EndOriginal))
                    {
                        item.Hours.HasEndOriginal = false;
                        item.Hours.EndOriginal = item.Hours.End;
                    }

                    item.Hours.ScheduleStart = onlyWorkTime ? string.Empty : calendarDay != null ? calendarDay.ScheduleStart.ToShortTime() : null;
                    item.Hours.ScheduleEnd = onlyWorkTime ? string.Empty : calendarDay != null ? calendarDay.ScheduleEnd.ToShortTime() : null;
                    // Unlike minute mode, this stays null when there is no calendar day instead of
                    // becoming 0.
                    item.Hours.ScheduleWorkTimeHours = calendarDay?.ScheduleWorkHoursTicks.TicksToTimeSpan().TotalHours;
                    item.Hours.Holiday = isHoliday ? sumWorkedOfHours : 0d;
                    item.Hours.Additional = isAdditional ? sumWorkedOfHours : 0d;
                    item.Hours.Night = nightHoursTotal;
                }

                // Adds one absence value per top-level column. A configuration with
                // sub-configurations gives one value per sub-configuration and none for itself.
                // Index is the position in item.Absence at insertion time.
                if (configurations.Count > 0)
                {
                    var definitionsWithHours = new List<int>();

                    foreach (var configuration in configurations.Where(conf => !conf.HasParent))
                    {
                        if (configuration.SubConfigurations.Count > 0)
                        {
                            foreach (var subConfiguration in configuration.SubConfigurations)
                            {
                                // Along with the hours for the given application ids, this returns
                                // the contributing definition ids and the absence time. The minute
                                // output uses the absence time.
                                var subHours = applications.CalculateWorkHoursByDefinitions(subConfiguration.ApplicationIds, scheduleWorkHours, out var subDefinitionIds, out var subAbsenceTime);
                                definitionsWithHours.AddRange(subDefinitionIds);
                                if (filter.ConvertHours)
                                    item.Absence.Add(new WorkTimeExportModel.WorkTimeExportModelAbsence { ColumnId = subConfiguration.Id, Value = subAbsenceTime.TotalMinutes, Index = item.Absence.Count });
                                else
                                    item.Absence.Add(new WorkTimeExportModel.WorkTimeExportModelAbsence { ColumnId = subConfiguration.Id, Value = subHours, Index = item.Absence.Count });
                            }

                            continue;
                        }

                        var hours = applications.CalculateWorkHoursByDefinitions(configuration.ApplicationIds, scheduleWorkHours, out var definitionIds, out var absenceTime);
                        definitionsWithHours.AddRange(definitionIds);
                        if (filter.ConvertHours)
                            item.Absence.Add(new WorkTimeExportModel.WorkTimeExportModelAbsence { ColumnId = configuration.Id, Value = absenceTime.TotalMinutes, Index = item.Absence.Count });
                        else
                            item.Absence.Add(new WorkTimeExportModel.WorkTimeExportModelAbsence { ColumnId = configuration.Id, Value = hours, Index = item.Absence.Count });
                    }

                    // Lists the names of the definitions that produced hours, in cache order and
                    // separated by commas. Iterating the cache means an id collected twice still
                    // yields its name once.
                    if (definitionsWithHours.Count > 0)
                    {
                        var index = 0;
                        _applicationCache.Where(c => definitionsWithHours.Contains(c.Id)).ToList().ForEach(definition =>
                        {
                            item.Hours.ActiveApplications += (index > 0 ? ", " : string.Empty) + definition.Name;
                            index++;
                        });
                    }
                }

                // A missing schedule end makes the comparison false, so such days and days whose
                // schedule end is still in the future are forced valid with no error message.
                if (!(scheduleEnd < now))
                {
                    item.Valid = true;
                    item.ErrorMessage = null;
                }

                result.Add(item);
            }
        }

        // The nominal hours cover the whole filter month, even when daily mode exported a single
        // day.
        var norm = WorkTimeNormHelper.ComputeMonthlyNorm(filter.Year, filter.Month);

        // Returns the rows plus top-level column definitions with their sub-columns. The
        // application id lists and HasParent used for the calculation are left out.
        return Ok(new
        {
            Items = result,
            norm.NominalHours,
            Configurations = configurations
                .Where(conf => !conf.HasParent)
                .Select(conf => new
                {
                    conf.Id,
                    conf.Name,
                    conf.Shortcut,
                    conf.ShowOnPrint,
                    SubConfigurations = conf.SubConfigurations.Select(sub => new
                    {
                        sub.Id,
                        sub.Name,
                        sub.Shortcut,
                        sub.ShowOnPrint
                    }).ToList()
                })
                .ToList()
        });
    }
}
