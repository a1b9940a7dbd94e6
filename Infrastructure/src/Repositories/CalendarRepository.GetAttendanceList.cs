/*
 * Builds the attendance list for one company and day. Each user the report can see is classed as
 * present, after work, before work, on a private exit, planned absent or absent, and listed with
 * the recorded times. The code resolves the company's attendance-list report and gets its
 * accessible users through MediatR. It then narrows cached applications, work times and calendar
 * days to that day and classifies each user in turn. Users with no activity are left out when
 * their day has zero schedule hours or work-time validation is off. The response holds the first
 * resultLimit rows, per-status counts over all rows, and the report's column settings.
 */
using Application.Controllers.Resources;
using Application.CaApplication.Reports.Queries.GetCreateReportViewModel;
using Application.CaApplication.Reports.Queries.GetReportData;
using Application.Core.Models.Dto;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.DomainExtensions;
using Domain;
using Domain.CalendarConfigurations;
using Domain.Enums;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

internal sealed partial class CalendarRepository
{
    public async Task<GetAttendanceListResponse> GetAttendanceList(
        string userId, Guid companyId, DateTime day, int resultLimit = 50, bool validateStartHours = true,
        int? reportId = null, bool showArchivalUsers = false)
    {
        // When validateStartHours is set, a time before 06:00 moves the query day back one day, so
        // a call at 03:00 on the 10th reads the 9th. Only the date part is kept.
        var context = new
        {
            reportId, companyId,
            day = (validateStartHours && day.Hour < 6 ? day.AddDays(-1) : day).Date
        };

        var reportQuery = _context.Reports
            .Include(r => r.PredefinedReportColumnsConfigurations)
            .Include(report => report.Accesses)
            .AsNoTracking();
        // Without reportId, the first attendance-list report of the company is used. With
        // reportId, that report must also have this origin and company.
        if (context.reportId.HasValue)
            reportQuery = reportQuery.Where(x => x.Id == context.reportId.Value);
        var report = await reportQuery
            .FirstOrDefaultAsync(x =>
                x.Origin == ReportOrigin.AttendanceList
                && x.CompanyId == context.companyId);
        // If no report matches, the call ends with a null response.
        if (report is null)
            return null!;

        // The report's own user filter applies only when archival users are requested; otherwise
        // only active users are listed.
        var filterType = showArchivalUsers ? report.UserFilter : UserFilterType.OnlyActive;
        var structureUsers = await _mediator.Send(new GetAccessibleUsersQuery(report.Accesses.ToList(), filterType));
        var structureIds = structureUsers.Select(x => x.Id).ToList();
        // now is fixed once, so every user's AfterWork test compares against the same moment.
        var now = DateTime.Now;

        // Only applications marked as work-time conflicts, or tied to the required ERP ids, feed
        // the absence checks below.
        var relatedErpIds = _userApplicationRepository.GetRequiredConflictErpIds(context.companyId);
        var allApplications = _cacheManager.ApplicationCache
            .GetCache().GetByCompanyId(context.companyId)
            .Where(application => application.WorkTimeConflict || application.IsErpRelatedApplication(relatedErpIds))
            .ToList();

        // Keeps Zaakceptowany applications whose date range, compared by date only, contains the
        // query day. They are ordered by creation, so FirstOrDefault below picks the earliest
        // full-day one.
        var allUserApplications = _cacheManager.UserApplicationCache.GetCache()
            .GetByDefinitions(allApplications)
            .Where(c => c.Status == ApplicationStatus.Zaakceptowany && context.day.Between(c.StartDate.Date, c.EndDate.Date))
            .OrderBy(c => c.Created)
            .Select(UserApplicationTableDto.Map)
            .ToList();

        var allWorkTimes = _cacheManager.WorkTimeCache.GetCache()
            .Where(c => c.CompanyId == context.companyId)
            .Where(c => c.Date.Date == context.day)
            .Where(c => structureIds.Contains(c.UserId))
            .ToList();

        var defaultWorkTypeNames = await _context.Companies
            .Select(c => new { c.Id, c.StanowiskoId, c.StanowiskoParentId })
            .FirstOrDefaultAsync(c => c.Id == context.companyId);
        // The loop takes the first calendar entry with the user's id. A user without one gets null
        // schedule data in the row.
        var calendarDays = await _calendarDayService.GetList(context.day, context.day, structureIds, context.companyId, true);

        var attendanceList = new List<Attendance>();
        // The HR element ids for the work place are looked up once and reused for every user's
        // workPlace value.
        var elmResult = await GetElementIdsForWorkPlace(context.companyId);
        foreach (var id in structureIds)
        {
            var user = _cache.FindUser(id);
            var calendarDay = calendarDays
                .FirstOrDefault(c => c.UserId == id);
            var userApplications = allUserApplications
                .Where(c => c.OwnerId == id)
                .ToList();
            var workTimes = allWorkTimes
                .Where(c => c.UserId == id)
                .OrderBy(c => c.Entrance)
                .ToList();

            // A null calendarDay does not count as a non-working day; only a loaded day with zero
            // schedule ticks does.
            var isNonWorkingDay = calendarDay is { ScheduleWorkHoursTicks: 0 };
            var hasNoActivity = userApplications is [] && workTimes is [];
            if (isNonWorkingDay && hasNoActivity)
                continue;

            var userDetails = _userRepository.GetUserDetails(
                id, context.companyId, context.day,
                false, defaultWorkTypeNames?.StanowiskoId,
                defaultWorkTypeNames?.StanowiskoParentId);
            // Users whose details cannot be resolved for this company and day are dropped without
            // a row.
            if (userDetails is null)
                continue;
            if (!userDetails.IsWorkTimeValidationEnabled && hasNoActivity)
                continue;

            var type = AttendanceType.Absent;
            var description = string.Empty;
            // Two pooled builders collect the times as shown and as originally recorded. The
            // finally block returns both even if building the row throws, and the null checks
            // cover a failed second Acquire.
            Domain.StringBuilderPools.PooledStringBuilder? sbTimePool = null;
            Domain.StringBuilderPools.PooledStringBuilder? sbTimeOriginalPool = null;
            try
            {
                sbTimePool = Domain.StringBuilderPools.StringBuilderPool.Acquire();
                sbTimeOriginalPool = Domain.StringBuilderPools.StringBuilderPool.Acquire();
                var sbTime = sbTimePool.Value.Builder;
                var sbTimeOriginal = sbTimeOriginalPool.Value.Builder;
                foreach (var workTime in workTimes)
                {
                    sbTime.AppendLine(workTime.ToString());
                    // The original entrance and exit are used where they exist; each side falls
                    // back to its current value on its own.
                    sbTimeOriginal.AppendLine(workTime.ToString(
                        workTime.EntranceOriginal ?? workTime.Entrance,
                        workTime.ExitOriginal ?? workTime.Exit));
                }

                if (!workTimes.IsEmpty())
                {
                    // AfterWork needs every interval to be closed with an exit already past. One
                    // open or future exit makes the user Present.
                    if (workTimes.All(x => x.Entrance.HasValue && x.Exit.HasValue && x.Exit.Value < now))
                        type = AttendanceType.AfterWork;
                    else
                        type = AttendanceType.Present;

                    var lastWorkTime = workTimes.Last();
                    description = lastWorkTime.TimeTypeTranslate();
                    // The last interval by entrance supplies the description, and a private exit
                    // there overrides AfterWork or Present.
                    if (lastWorkTime.TimeType == WorkTimeType.PrivateExit)
                    {
                        type = AttendanceType.PrivateExit;
                        description = "W trakcie wyjścia pryw.";
                    }

                    // A schedule start still ahead of the clock turns any present state into
                    // BeforeWork, a private exit included.
                    if (calendarDay?.ScheduleStart is not null && DateTime.Now < calendarDay?.ScheduleStart)
                        type = AttendanceType.BeforeWork;
                }

                if (type == AttendanceType.Absent)
                {
                    var eventName = string.Empty;
                    // An application without time covers the whole day, so it marks planned
                    // absence at once and supplies the event name.
                    var fullDayApplication = userApplications.FirstOrDefault(c => c.HasTime() is false);
                    if (fullDayApplication is not null)
                    {
                        type = AttendanceType.PlannedAbsent;
                        eventName = allApplications.FirstOrDefault(c => c.Id == fullDayApplication.ApplicationId)?.Name;
                    }
                    else
                    {
                        // Timed applications are summed in ticks. For example, an 8-hour schedule
                        // with two 4-hour applications reaches 8 hours and becomes PlannedAbsent,
                        // while 3 plus 4 hours stays Absent. The event name comes from the first
                        // application that has one.
                        var calculation = 0L;
                        foreach (var a in userApplications.Where(c => c.HasTime()))
                        {
                            calculation += a.GetWorkTime(false)?.Ticks ?? 0L;
                            if (string.IsNullOrWhiteSpace(eventName))
                                eventName = allApplications.FirstOrDefault(c => c.Id == a.ApplicationId)?.Name;
                        }

                        // A day with zero or unknown schedule ticks never becomes planned absent
                        // through timed applications.
                        if (calendarDay?.ScheduleWorkHoursTicks is > 0 &&
                            calendarDay.ScheduleWorkHoursTicks <= calculation)
                            type = AttendanceType.PlannedAbsent;
                    }

                    // An absent user whose schedule has not started yet is shown as BeforeWork
                    // instead.
                    if (type == AttendanceType.Absent && calendarDay?.ScheduleStart is not null)
                        if (DateTime.Now < calendarDay?.ScheduleStart)
                            type = AttendanceType.BeforeWork;

                    if (string.IsNullOrWhiteSpace(description) && type == AttendanceType.PlannedAbsent)
                        description = structureIds.Contains(id) ? eventName : "Nieob. planowana";
                }

                // A row still without a description gets one of two fixed texts, chosen only by
                // BeforeWork versus any other type.
                if (string.IsNullOrEmpty(description))
                    description = type == AttendanceType.BeforeWork ? "Przed pracą" : "Nieobecność w pracy";

                attendanceList.Add(new Attendance(
                    userDetails,
                    type,
                    description,
                    calendarDay?.ScheduleDayName,
                    calendarDay?.ScheduleEventName,
                    calendarDay?.GetScheduleHours(),
                    sbTime.ToString(),
                    sbTimeOriginal.ToString(),
                    workPlace: user?.TryGetHrValue(context.companyId,
                        elmResult.ElementId, elmResult.ElementParentId)));
            }
            finally
            {
                sbTimeOriginalPool?.Dispose();
                sbTimePool?.Dispose();
            }
        }

        // ToDictionary throws if the report's column configurations contain a duplicate
        // ColumnName.
        var visibilityConfig = report.PredefinedReportColumnsConfigurations
            .ToDictionary(x => x.ColumnName, x => x.Hidden);
        // A column with no configuration entry yields false; otherwise the stored Hidden value is
        // returned as it is.
        bool IsVisible(string columnName) => visibilityConfig.TryGetValue(columnName, out bool isHidden) && isHidden;

        var columnsConfig = new AttendanceListReportColumnsConfig(
            IsVisible(nameof(AttendanceListReportColumnsConfig.UserName)),
            IsVisible(nameof(AttendanceListReportColumnsConfig.DisplayedStatus)),
            IsVisible(nameof(AttendanceListReportColumnsConfig.EventName)),
            IsVisible(nameof(AttendanceListReportColumnsConfig.ScheduleHours)),
            IsVisible(nameof(AttendanceListReportColumnsConfig.WorkPlace)),
            IsVisible(nameof(AttendanceListReportColumnsConfig.WorkTimes)),
            IsVisible(nameof(AttendanceListReportColumnsConfig.WorkTimesBeforeRound)),
            IsVisible(nameof(AttendanceListReportColumnsConfig.ScheduleEventName)),
            IsVisible(nameof(AttendanceListReportColumnsConfig.Position)),
            IsVisible(nameof(AttendanceListReportColumnsConfig.Departament)));

        // Rows are ordered by the enum order of Type, then by display name, and cut to
        // resultLimit. The counts are taken over the whole list, so they can exceed the number of
        // rows returned.
        var result = new GetAttendanceListResponse(attendanceList.OrderBy(c => c.Type)
                .ThenBy(c => c.User.DisplayName)
                .Take(resultLimit), attendanceList.Count(c => c.Type == AttendanceType.Present),
            attendanceList.Count(c => c.Type == AttendanceType.AfterWork),
            attendanceList.Count(c => c.Type == AttendanceType.PlannedAbsent),
            attendanceList.Count(c => c.Type == AttendanceType.Absent),
            attendanceList.Count(c => c.Type == AttendanceType.BeforeWork),
            attendanceList.Count(c => c.Type == AttendanceType.PrivateExit),
            report.Id, columnsConfig);
        return result;
    }
}
