using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.Core.Solid.WorkTimeSchedule;
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Dto;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Data;
using static Domain.Constants.DefaultApplicationCategory;
using static Domain.Constants.HelpingSlaApplicationDefinitions;

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    /// <summary>
    /// If the company has no configuration row, an empty DTO is returned instead of null. Role ids
    /// keep their configured Order.
    /// </summary>
    public async Task<NoEntryToleranceConfigurationDto> GetNoEntryToleranceConfiguration(Guid companyId)
        => await _context.WorkTimeConfigurations.Where(c => c.CompanyId == companyId)
        .Select(c => new NoEntryToleranceConfigurationDto
        {
            NoEntryToleranceTime = c.NoEntryToleranceTime,
            RoleIds = c.NoEntryToleranceRoles.OrderBy(role => role.Order).Select(role => role.RoleId).ToList()
        })
        .FirstOrDefaultAsync() ?? new NoEntryToleranceConfigurationDto();

    /// <summary>
    /// If there is no configuration row, a default resource is returned with company-manager mail
    /// turned off, so callers never receive null.
    /// </summary>
    private async Task<GetOpenedWorkTimesMailReminderConfigurationResource> GetEntranceMailConfiguration(Guid companyId)
        => await _context.WorkTimeConfigurations
        .Where(wtc => wtc.CompanyId == companyId)
        .Select(apcc => new GetOpenedWorkTimesMailReminderConfigurationResource
        {
            Id = apcc.Id,
            SendMailToUserWhenEntranceDepartmentManager = apcc.SendMailToUserWhenEntranceDepartmentManager,
            SendMailToUserWhenEntranceReferenceManager = apcc.SendMailToUserWhenEntranceReferenceManager,
            SendMailToUserWhenEntranceLocationManager = apcc.SendMailToUserWhenEntranceLocationManager,
            SendMailToUserWhenEntranceCompanyManager = apcc.SendMailToUserWhenEntranceCompanyManager,
            SendMailToUserRoles = apcc.SendMailToUserRoles.OrderBy(role => role.Order).Select(role => role.RoleId).ToList(),
        })
        .FirstOrDefaultAsync() ?? new() { SendMailToUserWhenEntranceCompanyManager = false };

    /// <summary>
    /// The type is changed only when private exit is enabled and the entry ends before the
    /// scheduled end. Without a calendar day, the type is left as it is.
    /// </summary>
    private void ValidateTimeType(WorkTime wt, CalendarDay? calendarDay, bool privateExitEnabled = false)
    {
        if (calendarDay is null)
        {
            return;
        }

        if (privateExitEnabled && calendarDay.ScheduleEnd is not null && wt.EndDate is not null && calendarDay.ScheduleEnd > wt.EndDate)
        {
            wt.TimeType = WorkTimeType.InPrivateOpportunity;
        }
    }

    /// <summary>
    /// This closes open work-from-outside entries at the end of their start day plus the company's
    /// close-after offset, but only once that moment has passed. Changes are tracked here but not
    /// saved.
    /// </summary>
    public async Task CloseBusinessEntrances()
    {
        var openedBusinessEntrances = await _context.WorkTimes
        .Include(wt => wt.Company)
        .Where(wt => wt.EndDate == null)
        .Where(wt => wt.TimeType == WorkTimeType.WorkFromOutside)
        .Where(wt => wt.StartDate.HasValue && wt.Company!.CloseBusinessEntrancesAfter.HasValue)
        .Where(wt => wt.UserId != null)
        .ToArrayAsync();

        DateTime now = DateTime.Now;
        foreach (var wt in openedBusinessEntrances)
        {
            // For example, a start on a Monday with an offset of 2h gives an end date of Monday's
            // end of day plus two hours.
            var endDate = wt.StartDate!.Value.EndOfDay().Add(wt.Company!.CloseBusinessEntrancesAfter!.Value).ToDateTime();
            if (now >= endDate)
            {
                wt.Close(endDate, null, null, false, false, false, false);
            }
        }
    }

    private async Task<bool> RunBackgroundTaskByDay(ICollection<IBackgroundWorkTimeModel> workTimes, Guid companyId, bool allowAddEmptyEntrance = false, bool disableMultipleWorkTimes = false, bool disableRounds = false, bool enableTicketLogs = false, bool autoCloseOnEntrance = false)
    {
        bool success = true;
        var workTimeDefinitions = _context.WorkTimeConfigurations
        .Include(wtc => wtc.NoEntryToleranceRoles)
        .Include(wtc => wtc.BreakReminderRoles)
        .Include(wtc => wtc.BreakReminderMailRoles)
        .ThenInclude(role => role.Role)
        .AsSplitQuery()
        .FirstOrDefault(wtd => wtd.CompanyId == companyId);
        var mailReminderConfiguration = await GetEntranceMailConfiguration(companyId);

        foreach (var wt in workTimes)
        {
            var users = _context.Users.AsNoTracking().Where(users_utils.GetSelectorForIds(wt.UserIds));

            foreach (var user in users)
            {
                var calendarDay = wt.RequirePunchDateTimeExtensions ? user.RequiredPunchDayByDate(wt.Day) : user.DayByDate(wt.Day);
                var rule = workTimeDefinitions?.NotifyOnEntranceRule;
                DateTime? privateExitEndDate = calendarDay?.GetPrivateExitEnd();
                WorkTimeType wtType = DetermineInitialWorkTimeType((WorkTimeType)(int)wt.Type, rule, privateExitEndDate, wt.Day);
                // The hours check runs twice: once for the entrance and exit together, and once
                // for the entrance alone. Either one marks the punch as out of hours.
                bool isOutOfHours = IsTimeSurelyOutOfWorkingHours(wt.Entrance, wt.Exit) || IsTimeSurelyOutOfWorkingHours(wt.Entrance);
                // Plain work that falls out of hours, on a day where a private-exit end exists, is
                // treated as private opportunity.
                if (isOutOfHours && privateExitEndDate.HasValue && wt.Type == (int)WorkTimeType.Default)
                {
                    wtType = WorkTimeType.InPrivateOpportunity;
                }
                var btd = await _workTimeScheduleRepository.UpdateAsync(false, false);
                var schedule = user.GetSchedule();
                var workTime = new WorkTime
                {
                    Company = user.Company,
                    User = user,
                    Day = wt.Day,
                    LastModified = wt.ModifyDate,
                    StartDate = wt.Entrance == null ? null : wt.Day.ToSpecificTime(wt.Entrance.Value),
                    EndDate = wt.Exit == null ? null : wt.Day.ToSpecificTime(wt.Exit.Value),
                    TimeType = wtType,
                    ComponentId = wt.ComponentId,
                    EventId = wt.EventId,
                    SynchronizedWithErp = false,
                    RoundingDate = wt.RoundingDate.HasValue
                };

                // The scheduled start and end are kept as originals whenever the punch falls after
                // or before the day's own time, or whenever it is private opportunity. This lets
                // later edits compare against the schedule.
                if (wt.Entrance.HasValue && wt.Entrance.Value > TimeOnly.FromDateTime(wt.Day)
                    || wt.Exit.HasValue && wt.Exit.Value < TimeOnly.FromDateTime(wt.Day)
                    || wtType == WorkTimeType.InPrivateOpportunity)
                {
                    workTime.StartDateOriginal = calendarDay?.ScheduleStart?.ToDateTime();
                    workTime.EndDateOriginal = calendarDay?.ScheduleEnd?.ToDateTime();
                }

                // A ticket log is created only for work types up to work-from-outside and for the
                // delegation start and end types, and only when the formatting flag is set.
                if (enableTicketLogs
                    && (workTime.TimeType <= WorkTimeType.WorkFromOutside || workTime.TimeType == WorkTimeType.DelegationTimeStart || workTime.TimeType == WorkTimeType.DelegationTimeEnd)
                    && wt.UseAmericanTimeFormatting != null
                    && (wt.Entrance == null || wt.Entrance.HasValue)
                    && (wt.Exit == null || wt.Exit.HasValue))
                {
                    var ticket = TicketsExtensions.CreateWorkTimeTicket(user, wt.StarterType, wt.Day, wt.Entrance, wt.Exit, workTime.Address, workTime.DepartmentId, wt.UseAmericanTimeFormatting.Value);
                    _context.Tickets.Add(ticket);
                    workTime.Ticket = ticket;
                }

                // The manager is looked up first among users with the same selector who have no
                // contract and do have a password, ranked by qualifications. The user themselves
                // is never chosen. If that fails, the parent company, location and department are
                // searched instead.
                if (mailReminderConfiguration.SendMailToUserWhenEntranceCompanyManager && user.CompanyContractId != null && user.CompanyId != null)
                {
                    var managerUserId = _context.Users
                        .Where(u => u.Selector == user.Selector)
                        .Where(u => u.CompanyContractId == null)
                        .Where(u => u.Password != null)
                        .OrderByDescending(u => u.QualificationsRank)
                        .Select(u => u.Id)
                        .FirstOrDefault();
                    if (managerUserId != null && managerUserId != user.Id)
                    {
                        workTime.SendReminderToUserId = managerUserId;
                    }
                    else
                    {
                        managerUserId = _context.Users
                            .Where(u => u.Company != null && u.Location != null && u.Department != null)
                            .Where(u => u.Selector == Domain.Companies.Company.Selector)
                            .Where(u => u.CompanyId == user.Company!.ParentCompanyId)
                            .Where(u => u.CompanyContract!.UserId == user.Id)
                            .Where(u => u.CompanyContract != null && u.CompanyContract.LocationId == user.Location!.ParentLocationId && u.CompanyContract.DepartmentId == user.Department!.ParentDepartmentId)
                            .Where(u => u.CompanyContractId != null)
                            .OrderByDescending(u => u.QualificationsRank)
                            .Select(u => u.Id)
                            .FirstOrDefault();
                        if (managerUserId != null)
                        {
                            workTime.SendReminderToUserId = managerUserId;
                        }
                    }
                }

                // When empty entrances are allowed, an exit-only punch at or after the schedule
                // end counts as accepted lateness. An entrance-only punch at or before the
                // schedule start counts as accepted overtime.
                if (calendarDay != null && allowAddEmptyEntrance && calendarDay.ScheduleStart != null && calendarDay.ScheduleEnd != null && wt.Entrance == null && wt.Exit >= calendarDay.ScheduleEnd)
                {
                    workTime.TimeType = WorkTimeType.AcceptedLateness;
                }
                else if (calendarDay != null && allowAddEmptyEntrance && calendarDay.ScheduleStart != null && calendarDay.ScheduleEnd != null && wt.Exit == null && wt.Entrance <= calendarDay.ScheduleStart)
                {
                    workTime.TimeType = WorkTimeType.AcceptedOvertime;
                }
                else if (schedule != null)
                {
                    var request = workTime.Day.AnyAbsenceTakings(workTime.UserId, _context.AbsenceTakings
                    .Where(at => at.AbsenceDefinitionId == AbsenceApplication));
                    if (request != null)
                    {
                        // A partial absence that starts at or after 06:30 counts as the shorter
                        // kind. Its end is then anchored to the schedule end, not to schedule
                        // start plus the required time.
                        bool shorterAbsence = request.Value.offsetStart >= new TimeOnly(6, 30);
                        var shortEnd = calendarDay!.ScheduleStart!.Value
                            .ToDateTime(new TimeOnly(request.Value.offsetStart.Hour, request.Value.offsetStart.Minute))
                            .AddMilliseconds(schedule.RequiredTime(calendarDay?.Date ?? DateTime.Now.EndOfDay()));
                        if (shorterAbsence)
                        {
                            shortEnd = calendarDay.ScheduleEnd!.Value
                                .ToDateTime(new TimeOnly(request.Value.offsetStart.Hour, request.Value.offsetStart.Minute));
                        }

                        if (!disableRounds)
                        {
                            // Rounding goes down to the full hour for the shorter kind and up
                            // otherwise. For example, an absence offset of 09:20 rounds to 9 for
                            // the shorter kind and to 10 for the other kind.
                            var round = shorterAbsence ? request.Value.offsetStart.RoundDownToFullHour().Hour : request.Value.offsetStart.RoundUpToFullHour().Hour;
                            shortEnd = shorterAbsence
                                ? calendarDay.ScheduleEnd.Value.ToDateTime(TimeOnly.FromTimeSpan(new TimeSpan(round, 0, 0)))
                                : calendarDay.ScheduleStart.Value.ToDateTime(TimeOnly.FromTimeSpan(new TimeSpan(round, 0, 0)));
                        }

                        // Exit plus one hour, rounded down, gives the next full hour. An exit at
                        // 14:20 becomes 15:00. This value is used only when a punch exit equals
                        // the absence offset exactly.
                        var roundExit = wt.Exit?.AddHours(1).RoundDownToFullHour();
                        workTime.EndDate = wt.StarterType == WorkTimeType.Punch && wt.Exit != null && request.Value.offsetStart == wt.Exit.Value
                            ? calendarDay.ScheduleEnd!.Value.ToDateTime(TimeOnly.FromTimeSpan(new TimeSpan(roundExit!.Value.Hour, 0, 0)))
                            : shortEnd;

                        if (!disableMultipleWorkTimes && request.Value.breakTime.BreakableTakingHours >= 6 * 60 &&
                            request.Value.offsetStart >= calendarDay!.ScheduleEnd!.Value
                            .ToDateTime(TimeOnly.FromTimeSpan(new TimeSpan(11, 30, 0))))
                        {
                            workTime.TimeType = WorkTimeType.AcceptedOvertime;
                        }
                        else if (!disableMultipleWorkTimes && request.Value.breakTime.BreakableTakingHours >= 10 * 60 &&
                            request.Value.offsetStart < calendarDay!.ScheduleStart!.Value
                            .ToDateTime(TimeOnly.FromTimeSpan(new TimeSpan(11, 30, 0))))
                        {
                            workTime.TimeType = WorkTimeType.AcceptedLateness;
                        }
                        else if (request.Value.offsetStart >= calendarDay!.ScheduleEnd!.Value
                            .ToDateTime(TimeOnly.FromTimeSpan(new TimeSpan(7, 0, 0))))
                        {
                            workTime.TimeType = WorkTimeType.AcceptedLateness; // zaakceptowane spoznienie
                        }
                    }
                    else if ((wtType <= WorkTimeType.WorkFromOutside || wtType >= WorkTimeType.DelegationTimeStart) && !disableMultipleWorkTimes &&
                        _context.Tickets.Where(t => t.WorkTime != null && t.WorkTime.Day == workTime.Day && t.User == user)
                        .Where(t => t.TicketType == TicketType.Application)
                        .Where(t => t.ApplicationDefinitionId == 392534 || t.ApplicationDefinitionId == 392536 || t.ApplicationDefinitionId == 392538)
                        .Any())
                    {
                        workTime.TimeType = WorkTimeType.InProgramOpportunity; // rozszerzenie programu pracy
                    }
                }

                // If the type was private opportunity from the start and none of the branches
                // above replaced it, it is stored as out-of-hours work with a reason.
                if (wtType == WorkTimeType.InPrivateOpportunity && workTime.TimeType == WorkTimeType.InPrivateOpportunity)
                {
                    workTime.TimeType = WorkTimeType.OutOfHoursWorkWithReason;
                }

                if (wt.Entrance != null)
                {
                    schedule?.RecalculateCreatingForward(wt.Day, BreakTimeDefinition);
                    var day = schedule?.GetWorkingScope(wt.Day, (uint)calendarDay?.PreBreakableTimeInMs, (uint)calendarDay?.PostBreakableTimeInMs, false, true, false);
                    // 21600000 ms is 6 hours. The day is enclosed only when its net working time
                    // reaches at least that.
                    if (day != null && day.NetWorkingMilliseconds >= 21600000)
                    {
                        schedule?.EncloseDay(day);
                    }

                    if (autoCloseOnEntrance)
                    {

                        // This looks for an entry from the previous day that is still open. It is
                        // closed only if it started on the same day of the month as the new punch.
                        var lastWorkTime = _context.WorkTimes.Where(wt => wt.UserId == user.Id && wt.Day == workTime.Day.AddDays(-1) && wt.EndDate == null).ToList().FirstOrDefault();
                        if (lastWorkTime != null && lastWorkTime.StartDate!.Value.Day == wt.Day.Day)
                        {
                            lastWorkTime.Close((calendarDay?.ScheduleStart == null || user.IsFlexible ? wt.Day : wt.Day.Date.ToSpecificTime(calendarDay.ScheduleStart.Value)).AddDays(-1).EndOfDay(), null, null);
                        }
                        if (_context.PunchApplications
                             .Where(pa => pa.UserId == user.Id)
                             .Where(pa => pa.PunchExit == null)
                             .OrderByDescending(pa => pa.PunchEntrance)
                             .FirstOrDefault() is PunchApplication punchApplication)
                        {
                            // An open punch application that started before this work time is
                            // dropped. Otherwise its exit is filled in, but only when the work
                            // time has an end.
                            if (workTime.StartDate > punchApplication.PunchEntrance.ToDateTime())
                            {
                                _context.PunchApplications.Remove(punchApplication);
                            }
                            else if (workTime.EndDate != null)
                            {
                                punchApplication.PunchExit = ((int?)workTime.EndDate?.Millisecond)?.MillisecondsUnixTimestampTruncatedToSeconds();
                            }
                        }
                    }
                }
                _context.WorkTimes.Add(workTime);
                // Each punch is saved on its own before the business-trip lookup, so that
                // workTime.Id is generated by then; the delegation ticket below reuses that Id.
                // The method's result turns false if any of these saves writes no rows, but the
                // loop still runs through every remaining user.
                var result = await _context.SaveChangesAsync();
                success &= result > 0;
                var businessTrip = _context.DelegationExpenses
                   .Where(de => de.BusinessTripId == wt.BusinessTripId)
                   .FirstOrDefault();
                // The lookup runs even when BusinessTripId is null, but a null trip id always
                // skips the ticket, whatever the query returns.
                if (wt.BusinessTripId == null || businessTrip == null)
                {
                    continue;
                }
                var delegationTicket = new Ticket
                {
                    Id = workTime.Id,
                    TicketType = TicketType.DelegationExpense,
                    TicketState = usr => TicketState.New,
                    DateTime = wt.Day,
                    DelegationExpense = new DelegationExpense(workTime.EndDate, businessTrip.TotalAmount, businessTrip.Id),
                    HasAssignmentsInModel = true
                };
                if (delegationTicket != null)
                {
                    // The work time is detached before the second save, so that this save writes
                    // only the delegation ticket and does not touch the work-time row again.
                    _context.Entry(workTime).State = EntityState.Detached;
                    _context.Tickets.Add(delegationTicket);
                    result = await _context.SaveChangesAsync();
                    success &= result > 0;
                }
            }
        }
        return success;
    }

    public async Task AddSchedule(WorkTimeScheduleCreateModel model, Guid companyId)
    {
        // An Id of 0 means an unsaved entry, which cannot carry a schedule.
        if (model.Id == 0)
        {
            throw new ArgumentException();
        }

        var workTime = await _context.WorkTimes
        .Include(c => c.WorkTimeSchedules)
        .ThenInclude(c => c.Values)
        .FirstAsync(c => c.Id == model.Id);

        int? timeValidatingComponentId = await _workTimeScheduleDxManager.GetTimeValidatingComponentId(companyId);
        // Adding a schedule needs the company's time-validating component. If it is missing, the
        // call throws instead of skipping.
        ArgumentNullException.ThrowIfNull(timeValidatingComponentId);

        _workTimeScheduleRepository.AddSchedule(workTime, model, timeValidatingComponentId.Value);
    }

    public async Task UpdateSchedulesOnly(WorkTimeUpdateViewModel model)
    {
        if (model.Id == 0)
        {
            throw new ArgumentException();
        }

        var workTime = await _context.WorkTimes
        .Include(c => c.WorkTimeSchedules)
        .ThenInclude(c => c.Values)
        .FirstAsync(c => c.Id == model.Id);

        int? timeValidatingComponentId = await _workTimeScheduleDxManager.GetTimeValidatingComponentId(workTime.CompanyId);
        ArgumentNullException.ThrowIfNull(timeValidatingComponentId);

        _workTimeScheduleRepository.AssignScheduleToWorkTime(workTime, model.WorkTimeScheduleElements, timeValidatingComponentId.Value);
    }

    public async Task<WorkTime> Update(WorkTimeUpdateViewModel model, string userId, Guid companyId)
    {
        // At least one of entrance or exit must be given. A value that is not given keeps the
        // current time below.
        if (model.Entrance == null && model.Exit == null)
        {
            throw new NoNullAllowedException();
        }

        if (model.Id == 0)
        {
            throw new ArgumentException();
        }

        var workTime = await _context.WorkTimes
        .Include(c => c.WorkTimeSchedules)
        .ThenInclude(c => c.Values)
        .FirstAsync(c => c.Id == model.Id);

        if (workTime.UserId == userId && !workTime.HasLocation())
        {
            await EnsureUserLocationValidated(userId, workTime.CompanyId, model.Latitude, model.Longitude);
        }

        int? timeValidatingComponentId = await _workTimeScheduleDxManager.GetTimeValidatingComponentId(companyId);
        // Unlike AddSchedule, this only skips the schedule assignment when no validating component
        // exists.
        if (timeValidatingComponentId != null)
        {
            _workTimeScheduleRepository.AssignScheduleToWorkTime(workTime, model.WorkTimeScheduleElements, timeValidatingComponentId.Value);
        }

        var newEntranceDate = model.Entrance.ToDateTime();
        var newExitDate = model.Exit.ToDateTime();
        // An original time is kept only while that side stays unchanged. Setting a new entrance or
        // exit clears its original.
        var newEntranceOriginalDate = newEntranceDate is null ? workTime.StartDateOriginal : null;
        var newExitOriginalDate = newExitDate is null ? workTime.EndDateOriginal : null;
        // A history row is written only when a time actually changes. Each "after" value falls
        // back to the current time.
        if (newEntranceDate != workTime.StartDate || newExitDate != workTime.EndDate)
        {
            workTime.ChangeHistories.Add(new WorkTimeChangeHistory
            {
                UserId = userId,
                EntranceAfter = newEntranceDate?.TimeOfDay ?? workTime.StartDate?.TimeOfDay,
                ExitAfter = newExitDate?.TimeOfDay ?? workTime.EndDate?.TimeOfDay,
                EntranceBefore = workTime.StartDate?.TimeOfDay,
                ExitBefore = workTime.EndDate?.TimeOfDay,
                OriginalEntrance = newEntranceOriginalDate?.TimeOfDay,
                OriginalExit = newExitOriginalDate?.TimeOfDay
            });
        }

        workTime.StartDate = newEntranceDate ?? workTime.StartDate;
        workTime.EndDate = newExitDate ?? workTime.EndDate;
        workTime.StartDateOriginal = newEntranceOriginalDate;
        workTime.EndDateOriginal = newExitOriginalDate;
        workTime.LastModified = DateTime.Now;
        workTime.TimeType = model.TimeType;
        workTime.SynchronizedWithErp = false;
        // Coordinates are filled only when the owner edits their own entry, and only on sides that
        // have none yet.
        if (userId == workTime.UserId)
        {
            if (workTime.StartLatitude is null)
            {
                workTime.StartLatitude = model.Latitude;
                workTime.StartLongitude = model.Longitude;
            }

            if (workTime.EndLatitude is null)
            {
                workTime.EndLatitude = model.Latitude;
                workTime.EndLongitude = model.Longitude;
            }
        }
        return workTime;
    }

    private async Task<bool> ValidatedAcceptanceApplication(UserApplicationCacheModel userApplication)
        => (await _context.UserApplications.AsNoTracking()
        .Where(ap => ap.OwnerId == userApplication.OwnerId && ap.Day == userApplication.Day && ap.WorkTimeApplications.Any())
        .Where(ap => ap.Definition!.ApplicationCategory!.Id == Acceptance)
        .ToArrayAsync()).Any(ap => ap.WorkTimeApplications.All(wt => wt.ValidatedUserApplication(userApplication)));

    private async Task<bool> ValidatedWorkTimeRemoteAcceptanceApplication(UserApplicationCacheModel userApplication)
        => (await _context.UserApplications.AsNoTracking()
        .Where(ap => ap.OwnerId == userApplication.OwnerId && ap.Day == userApplication.Day && ap.Application!.WorkTimeApplication)
        .Where(ap => ap.Definition!.ApplicationCategory!.Id == RemoteAcceptanceCategory)
        .ToArrayAsync()).Any();

    private async Task<bool> ValidatedWorkTimeRemoteOccasionalAcceptanceApplication(UserApplicationCacheModel userApplication)
        => (await _context.UserApplications.AsNoTracking()
        .Where(ap => ap.OwnerId == userApplication.OwnerId && ap.Day == userApplication.Day && ap.Application!.WorkTimeApplication)
        .Where(ap => ap.Definition!.ApplicationCategory!.Id == RemoteOccasionalAcceptanceCategory)
        .ToArrayAsync()).Any();

    private async Task<UserApplication?> CreateAcceptanceApplication(WorkTime workTime, int definitionId, bool trackEntry, bool addContext = true, int? applicationIdToValidate = null)
    {
        if (workTime.StartDate == null)
        {
            return null;
        }

        if (workTime.EndDate == null)
        {
            return null;
        }

        // A saved work time that already has an application of this definition gets no second one.
        if (workTime.Id > 0 && _userApplicationRepository.Any(definitionId, workTime.Id, applicationIdToValidate))
        {
            return null;
        }

        var application = await _userApplicationRepository.Create(workTime.CompanyId, workTime.UserId, definitionId, workTime.Day.Date, workTime.Day.Date, workTime.StartDate, workTime.EndDate, applicationIdToValidate ?? 0, true);
        if (application is null)
        {
            return null;
        }

        application.WorkTimeId = workTime.Id;
        if (trackEntry)
        {
            application.WorkTime = workTime;
        }

        if (addContext)
        {
            await _context.UserApplications.AddAsync(application);
        }

        return application;
    }

    /// <summary>
    /// This matches by time range, definition and owner. The caller must have checked that both
    /// start and end are set.
    /// </summary>
    private T? FindRecentlyAddedApplication<T>(IEnumerable<T> applications, WorkTime workTime, int definitionId)
        where T : UserApplicationCore
        => applications.GetBetweenTimes(workTime.StartDate!.Value, workTime.EndDate!.Value)
        .FirstOrDefault(app => app.ApplicationId == definitionId
        && app.OwnerId == workTime.UserId);

    private async Task TryClosePreviousPrivateExitApplication(WorkTime workTime, int definitionId)
    {
        if (!workTime.Closed())
        {
            return;
        }

        var cachedApplications = _userApplicationRepository.UserApplicationCache.GetCache();
        var applicationFromCache = FindRecentlyAddedApplication(cachedApplications, workTime, definitionId);
        // The tracked entity is loaded by the cached id when the cache has a match. Otherwise,
        // applications added but not yet saved are searched. Both copies get the new end time.
        var application = applicationFromCache is not null
        ? await _userApplicationRepository.FindAsync(applicationFromCache.Id)
        : FindRecentlyAddedApplication(_context.UserApplications.Local, workTime, definitionId);
        applicationFromCache?.UpdateEndTime(workTime.StartDate);
        application?.UpdateEndTime(workTime.StartDate);
    }

    private async Task<bool> ValidatedPrivateExitApplication(UserApplicationCacheModel userApplication)
        => (await _context.UserApplications.AsNoTracking()
        .Where(ap => ap.OwnerId == userApplication.OwnerId && ap.Day == userApplication.Day && ap.WorkTimeApplications.Any())
        .Where(ap => ap.Definition!.ApplicationCategory!.Id == PrivateExitCategory)
        .ToArrayAsync()).Any(app => app.WorkTimeApplications.All(wt => wt.ValidatedUserApplication(userApplication)));

    private async Task<UserApplication?> TryCreatePrivateExitApplication(WorkTime workTime, int definitionId, bool trackEntry,
        bool addContext = true, int? applicationIdToValidate = null)
    {
        // The previous private exit is closed at this entry's start before the new application is
        // created.
        await TryClosePreviousPrivateExitApplication(workTime, definitionId);
        return await CreateAcceptanceApplication(workTime, definitionId, trackEntry, addContext
        , applicationIdToValidate);
    }

    private async Task<bool> ValidatedOvertimeApplication(UserApplicationCacheModel userApplication)
        => (await _context.UserApplications.AsNoTracking()
        .Where(ap => ap.OwnerId == userApplication.OwnerId && ap.Day == userApplication.Day && ap.WorkTimeApplications.Any())
        .Where(ap => ap.Definition!.ApplicationCategory!.Id == Overtime)
        .ToArrayAsync()).Any(ap => ap.WorkTimeApplications.All(wt => wt.ValidatedUserApplication(userApplication)));

    private async Task CreateOvertimeApplicationForDatesBySchedule(Guid companyId, string userId, DateOnly startDate, DateOnly endDate, CancellationToken cancellationToken = default)
    {
        var stats = await _workTimeScheduleRepository.UpdateAsync(callDayListener: false, false);
        var dates = _context.ScheduleDates.Where(d => d.Date >= startDate && d.Date <= endDate).ToDictionary(d => d.Date);
        var ids = stats.Select(s => s.UserId).ToArray();
        var users = await _context.Users.AsNoTracking()
            .Include(u => u.Location)
            .Include(u => u.Department)
            .Where(users_utils.GetSelectorForIds(ids)).ToListAsync();

        var userUpdated = false;
        var dateTime = startDate.ToDateTime();
        var endDateTime = endDate.ToDateTime();
        // The loop stops at the first date that has no schedule-date row. Days after it are not
        // processed.
        while (dateTime <= endDateTime)
        {
            var dateOnly = DateOnly.FromDateTime(dateTime);
            if (!dates.ContainsKey(dateOnly)) break;
            var date = dates[dateOnly];
            var userBalances = stats.Where(s => s.Date == dateOnly && s.OvertimeUpdate);
            if (!userBalances.Any())
            {
                dateTime = dateTime.AddDays(1);
                continue;
            }

            var absenceTakings = await _context.AbsenceTakings.Where(at => at.AbsenceDefinitionId == AbsenceApplication)
                .GetAbsenceTakings(dateOnly).RemoveByUserScope().Where(at => users.Select(i => i.Id).Contains(at.UserId)).ToListAsync();
            for (int i = 0; i < users.Count; i++)
            {
                bool recreateForecast = false;
                var user = users[i];
                var userBalance = userBalances.SingleOrDefault(b => b.UserId == user.Id);
                if (userBalance == null) continue;
                var userAbsences = absenceTakings.Where(at => at.UserId == user.Id).ToArray();
                // Schedule counters are refreshed only for past days. A changed counter forces the
                // forecast to be rebuilt.
                if (dateTime.Date < DateTime.Now.Date)
                {
                    for (int j = 0; j < userAbsences.Length; j++)
                    {
                        var absenceTaking = userAbsences[j];
                        userAbsences[j] = absenceTaking with
                        {
                            ScheduleCounter = stats.Where(s => s.UserId == user.Id && s.Date == absenceTaking.ScheduleCounter.Date).Select(s => s.Counter).SingleOrDefault()
                        };
                        if (absenceTaking.ScheduleCounter != userAbsences[j].ScheduleCounter)
                        {
                            recreateForecast = true;
                        }
                    }
                }
                userBalance.Runtime = date.Runtime;
                if (await _workTimeScheduleRepository.UpdateBalanceOvertime(userBalance, userAbsences))
                {
                    recreateForecast = true;
                    userUpdated = true;
                }
                // Wywołaj recreateForecast jeżeli: zmienił się OvertimeWeighted a nie był negative lub ponownie wyliczał prognozę
                // i nie ma goodStartDate (po co ponawiać jeżeli nie ma od kiedy)
                if ((userBalance.OvertimeWeighted != userBalance.StaleOvertimeWeighted &&
                    userBalance.OvertimeWeighted != "-" && userBalance.StaleOvertimeWeighted != "-" ||
                    recreateForecast) && userBalance.GoodStartDate != null)
                {
                    await _workTimeScheduleRepository.RecreateForecast(user, userBalance.Date, userId);
                }
            }
            dateTime = dateTime.AddDays(1);
        }
        // Saving happens only once, after all days, and only if some balance was updated.
        if (userUpdated)
        {
            await _context.SaveChangesAsync(cancellationToken);
        }
    }

    private async Task<UserApplication?> CreateOvertimeApplication(WorkTime workTime, int definitionId, bool trackEntry, Guid companyId,
        bool addContext = true, int? applicationIdToValidate = null, WorkTimeValidatorDestinationDto? workTimeValidatorDestination = null, bool subtractWorkTime = false)
    {
        if (workTime.StartDate is null)
        {
            return null;
        }

        if (workTime.EndDate is null)
        {
            return null;
        }

        int? balanceId = null;
        // The balance is recalculated only for work types that count toward it, and only for the
        // user's first entry of the day.
        if ((workTime.TimeType <= WorkTimeType.WorkFromOutside || workTime.TimeType >= WorkTimeType.DelegationTimeStart) &&
            IsFirstByDate(workTime.UserId, workTime.StartDate.Value, companyId, workTime.Id))
        {
            var stats = await _workTimeScheduleRepository.UpdateAsync(callDayListener: false, false, workTime.UserId);
            var dates = _context.ScheduleDates.Where(d => d.Date == DateOnly.FromDateTime(workTime.StartDate.Value)).ToDictionary(d => d.Date);
            var ids = stats.Select(s => s.UserId).ToArray();
            var users = _context.Users.AsNoTracking()
                .Include(u => u.Location)
                .Include(u => u.Department)
                .Where(users_utils.GetSelectorForIds(ids));
            foreach (var user in users)
            {
                var date = dates[DateOnly.FromDateTime(workTime.StartDate.Value)];
                var userBalances = stats.Where(s => s.UserId == user.Id && s.Date == date.Date && s.OvertimeUpdate);
                if (!userBalances.Any())
                {
                    continue;
                }
                var absenceTakings = await _context.AbsenceTakings.Where(at => at.UserId == user.Id && at.AbsenceDefinitionId == HelpingSlaApplicationDefinitions.AbsenceApplication)
                    .GetAbsenceTakings(user.Locate)
                    .Select(at => new AbsenceTakingDto { AbsenceId = at.AbsenceTypeId, Hours = at.BreakableTakingHours, Scope = at.AbsenceTakeRemovingType })
                    .ToArrayAsync();
                var userBalance = userBalances.Single();
                userBalance.Runtime = date.Runtime;
                if (await _workTimeScheduleRepository.UpdateBalanceOvertime(userBalance, absenceTakings))
                {
                    await _workTimeScheduleRepository.RecreateForecast(user, date.Date, null);
                }
                balanceId = await _workTimeScheduleRepository.UpdateOvertimeBalance(user.Id, userBalance.Date, userBalance.Overtime);
            }
        }
        if (workTime.Id > 0 && _userApplicationRepository.Any(definitionId, workTime.Id, applicationIdToValidate))
        {
            return null;
        }

        var definition = _context.ApplicationDefinitions.First(dd => dd.Id == definitionId);
        var validatorDestination = workTimeValidatorDestination ?? new WorkTimeValidatorDestinationDto { ValidatorDestination = ValidatorDestination.Manager };
        // A nonzero SLA on the definition sends validation to the user with that SLA, overriding
        // any destination that was passed in.
        if (definition.DefaultDestinationValidatorDayHours != 0)
        {
            validatorDestination.ValidatorDestination = ValidatorDestination.User;
            validatorDestination.ValidatorDestinationSLA = definition.DefaultDestinationValidatorDayHours;
            validatorDestination.ValidatorDestinationSlaAudit = definition.DefaultDestinationValidatorDayAuditHours;
        }
        var application = await _userApplicationRepository.Create(workTime.CompanyId, workTime.UserId, definitionId, workTime.Day.Date, workTime.Day.Date, workTime.StartDate, workTime.EndDate, applicationIdToValidate ?? 0, true, validatorDestination);
        if (application is null)
        {
            return null;
        }

        application.WorkTimeId = workTime.Id;
        application.TicketBalanceId = balanceId;
        // IsFirstByDate is checked again here, so it must return the same answer as before. Its
        // result is valid only before saving.
        application.OvertimeRecalculated = (workTime.TimeType <= WorkTimeType.WorkFromOutside || workTime.TimeType >= WorkTimeType.DelegationTimeStart) &&
            IsFirstByDate(workTime.UserId, workTime.StartDate.Value, companyId, workTime.Id);
        application.ApplyWorkTimeChanges = workTime.Type == (int)WorkTimeType.InProgramOpportunity;
        if (trackEntry)
        {
            application.WorkTime = workTime;
        }

        if (addContext)
        {
            await _context.UserApplications.AddAsync(application);
        }

        return application;
    }

    /// <summary>
    /// Is first time tracking between other times by user and day
    /// <br/>
    /// <b>Value is valid only before save</b>
    /// </summary>
    private bool IsFirstByDate(string userId, DateTime day, Guid companyId, int workTimeId)
    {
        var existingInCache = _workTimeCache.GetCache()
        .Where(c =>
        {
            if (c.UserId != userId || c.Date.Date != day.Date)
            {
                return false;
            }
            return c.CompanyId == companyId;
        })
        .Select(c => c.ToShortModel())
        .ToList();
        var existingTracking = _context.WorkTimes.Local
        .Where(c =>
        {
            if (c.UserId != userId || c.Day.Date != day.Date)
            {
                return false;
            }
            return c.CompanyId == companyId;
        })
        .Select(c => c.ToShortModel())
        .ToList();
        List<WorkTimeShortModel> existing = new();
        existing.AddRange(existingInCache);
        existing.AddRange(existingTracking);

        // With no other entries, this one is the first. With several entries and an unsaved one
        // (Id 0), it is not. Otherwise it is the first only if it has the earliest start.
        if (existing.Count == 0)
        {
            return true;
        }

        if (existing.Count > 1 && workTimeId == 0)
        {
            return false;
        }

        return existing.OrderBy(c => c.StartDate).First().Id == workTimeId;
    }

    private async Task<bool> ValidatedLatenessApplication(UserApplicationCacheModel userApplication)
        => (await _context.UserApplications.AsNoTracking()
        .Where(ap => ap.OwnerId == userApplication.OwnerId && ap.Day == userApplication.Day && ap.WorkTimeApplications.Any())
        .Where(ap => ap.Definition!.ApplicationCategory!.Id == Lateness)
        .ToArrayAsync()).Any(ap => ap.WorkTimeApplications.All(wt => wt.ValidatedUserApplication(userApplication)));

    private async Task<UserApplication?> CreateLatenessApplication(WorkTime workTime, int definitionId, bool trackEntry, bool addContext = true, int? applicationIdToValidate = null)
    {
        if (workTime.StartDate is null)
        {
            return null;
        }

        if (workTime.EndDate is null)
        {
            return null;
        }

        if (workTime.Id > 0 && _userApplicationRepository.Any(definitionId, workTime.Id, applicationIdToValidate))
        {
            return null;
        }

        var definition = _context.ApplicationDefinitions.First(dd => dd.Id == definitionId);
        WorkTimeValidatorDestinationDto validatorDestination = new() { ValidatorDestination = ValidatorDestination.Manager };

        // This uses the same SLA override as for overtime. A definition with zero day hours keeps
        // manager validation.
        if (definition.DefaultDestinationValidatorDayHours != 0)
        {
            validatorDestination.ValidatorDestination = ValidatorDestination.User;
            validatorDestination.ValidatorDestinationSLA = definition.DefaultDestinationValidatorDayHours;
            validatorDestination.ValidatorDestinationSlaAudit = definition.DefaultDestinationValidatorDayAuditHours;
        }

        var application = await _userApplicationRepository.Create(workTime.CompanyId, workTime.UserId, definitionId, workTime.Day.Date, workTime.Day.Date, workTime.StartDate, workTime.EndDate, applicationIdToValidate ?? 0, true, validatorDestination);
        if (application is null)
        {
            return null;
        }

        application.WorkTimeId = workTime.Id;
        if (trackEntry)
        {
            application.WorkTime = workTime;
        }

        if (addContext)
        {
            await _context.UserApplications.AddAsync(application);
        }

        return application;
    }
}
