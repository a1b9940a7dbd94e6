/*
 * Reads per-company work-time configuration, closes overdue work-from-outside entries, applies
 * manual edits to a work time and its schedules, and builds the applications tied to a work time.
 * The edit and application methods change entities tracked by _context, and none of them calls
 * SaveChangesAsync, so a caller has to save afterwards; CloseBusinessEntrances is the only method
 * here that saves. Creating acceptance, overtime and private-exit applications all goes through
 * CreateAcceptanceApplication, which gives null for incomplete or already covered work times.
 * Lookups by day or by recent application combine the shared cache with entities tracked but not
 * yet saved.
 */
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

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    /// <summary>
    /// Projects the first configuration row of the company, or returns a default DTO when the
    /// company has none; role ids come sorted by their Order column.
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
    /// Same projection pattern for the entrance mail flags; when no row exists, the fallback sets
    /// only the company manager flag, to false.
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
    /// Only ever changes the type to InPrivateOpportunity and never resets it. For example, with
    /// private exit enabled, a schedule end of 16:00 and an exit at 14:30, the type is changed;
    /// with an exit at 16:00 or later it is kept.
    /// </summary>
    private void ValidateTimeType(WorkTime wt, CalendarDay? calendarDay, bool privateExitEnabled = false)
    {
        // Without a calendar day there is no schedule end to compare, so the type stays as it is.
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
    /// close-after offset, but only once that moment has passed.
    /// </summary>
    public async Task CloseBusinessEntrances()
    {
        // Company is included because its close-after offset is read in the loop; rows without a
        // start date, an offset or a user are left out, so the null-forgiving reads below hold.
        var openedBusinessEntrances = await _context.WorkTimes
        .Include(wt => wt.Company)
        .Where(wt => wt.EndDate == null)
        .Where(wt => wt.TimeType == WorkTimeType.WorkFromOutside)
        .Where(wt => wt.StartDate.HasValue && wt.Company!.CloseBusinessEntrancesAfter.HasValue)
        .Where(wt => wt.UserId != null)
        .ToArrayAsync();

        // The clock is read once, so every entry is compared against the same instant.
        DateTime now = DateTime.Now;
        foreach (var wt in openedBusinessEntrances)
        {
            // The deadline is the value of EndOfDay for the start date plus the offset; with an
            // offset of two hours, it is two hours after that value.
            var endDate = wt.StartDate!.Value.EndOfDay().Add(wt.Company!.CloseBusinessEntrancesAfter!.Value);
            if (now >= endDate)
            {
                // Closes at the computed deadline rather than at now, so the stored exit does not
                // depend on when this job runs.
                wt.Close(endDate, null, null);
            }
        }

        // Saved before the cache reload so that the reload reads the persisted end dates.
        await _context.SaveChangesAsync();

        // Entries still before their deadline keep a null EndDate and are left out of the refresh.
        var closedKeys = openedBusinessEntrances.Where(wt => wt.EndDate != null).Select(wt => wt.Id).ToList();
        await _workTimeCache.LoadByCondition(workTime => closedKeys.Contains(workTime.Id), _context);
    }

    public async Task AddSchedule(WorkTimeScheduleCreateModel model, Guid companyId)
    {
        // An Id of 0 marks a work time that has not been saved, which cannot have a schedule
        // added.
        if (model.Id == 0)
        {
            throw new ArgumentException();
        }

        var workTime = await _context.WorkTimes
        .Include(c => c.WorkTimeSchedules)
        .ThenInclude(c => c.Values)
        .FirstAsync(c => c.Id == model.Id);

        int? timeValidatingComponentId = await _workTimeScheduleDxManager.GetTimeValidatingComponentId(companyId);
        // Unlike Update, a company without a time-validating component makes this method throw.
        ArgumentNullException.ThrowIfNull(timeValidatingComponentId);

        // The schedule is attached to the tracked work time only; it is persisted by the caller's
        // save.
        _workTimeScheduleRepository.AddSchedule(workTime, model, timeValidatingComponentId.Value);
    }

    public async Task UpdateSchedulesOnly(WorkTimeUpdateViewModel model)
    {
        // Touches only schedules: dates, type and coordinates stay as they are.
        if (model.Id == 0)
        {
            throw new ArgumentException();
        }

        var workTime = await _context.WorkTimes
        .Include(c => c.WorkTimeSchedules)
        .ThenInclude(c => c.Values)
        .FirstAsync(c => c.Id == model.Id);

        // The company comes from the loaded work time here, not from a parameter as in
        // AddSchedule.
        int? timeValidatingComponentId = await _workTimeScheduleDxManager.GetTimeValidatingComponentId(workTime.CompanyId);
        ArgumentNullException.ThrowIfNull(timeValidatingComponentId);

        _workTimeScheduleRepository.AssignScheduleToWorkTime(workTime, model.WorkTimeScheduleElements, timeValidatingComponentId.Value);
    }

    public async Task<WorkTime> Update(WorkTimeUpdateViewModel model, string userId, Guid companyId)
    {
        // At least one of entrance and exit must be given; the side that is null keeps its stored
        // value below.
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

        // Checks the location only when users edit their own entry that has no stored location,
        // and before any field is changed.
        if (workTime.UserId == userId && !workTime.HasLocation())
        {
            await EnsureUserLocationValidated(userId, workTime.CompanyId, model.Latitude, model.Longitude);
        }

        int? timeValidatingComponentId = await _workTimeScheduleDxManager.GetTimeValidatingComponentId(companyId);
        // A missing component skips schedule assignment instead of failing.
        if (timeValidatingComponentId != null)
        {
            _workTimeScheduleRepository.AssignScheduleToWorkTime(workTime, model.WorkTimeScheduleElements, timeValidatingComponentId.Value);
        }

        var newEntranceDate = model.Entrance.ToDateTime();
        var newExitDate = model.Exit.ToDateTime();
        // A side that gets a new date loses its original date; a side left null keeps it. Given
        // only an exit, StartDateOriginal is kept and EndDateOriginal becomes null.
        var newEntranceOriginalDate = newEntranceDate is null ? workTime.StartDateOriginal : null;
        var newExitOriginalDate = newExitDate is null ? workTime.EndDateOriginal : null;
        if (newEntranceDate != workTime.StartDate || newExitDate != workTime.EndDate)
        {
            // The "after" times fall back to the stored times for a side the model leaves null,
            // and the "before" times record the values prior to this edit.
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
        // The time type is taken from the model on every update, and the ERP flag is cleared on
        // every update.
        workTime.TimeType = model.TimeType;
        workTime.SynchronizedWithErp = false;
        // Coordinates are filled only by the owner and only where none are stored, so a later edit
        // never moves an existing point.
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
        // Returned without saving; the caller persists the change.
        return workTime;
    }

    /// <summary>
    /// Each Validated method is a thin wrapper around the matching overlap check for its
    /// application kind.
    /// </summary>
    private async Task<bool> ValidatedAcceptanceApplication(UserApplicationCacheModel userApplication)
        => await CheckNotOverlappingAcceptanceAsync(userApplication);

    /// <summary>
    /// Returns null when either date is missing, when a saved work time already has an application
    /// of this definition, or when Create returns null. Otherwise it gives an application spanning
    /// the work time's day.
    /// </summary>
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

        // An unsaved work time has Id 0 and nothing to look up, so the existing-application check
        // is skipped.
        if (workTime.Id > 0 && _userApplicationRepository.Any(definitionId, workTime.Id, applicationIdToValidate))
        {
            return null;
        }

        var application = await _userApplicationRepository.Create(workTime.CompanyId, workTime.UserId, definitionId, workTime.Day.Date, workTime.Day.Date, workTime.StartDate, workTime.EndDate, applicationIdToValidate ?? 0, true);
        if (application is null)
        {
            return null;
        }

        // For an unsaved work time this Id is 0; with trackEntry the navigation is set as well, so
        // Entity Framework can fill the key when both are saved.
        application.WorkTimeId = workTime.Id;
        if (trackEntry)
        {
            application.WorkTime = workTime;
        }

        // Callers that pass addContext false get the application back without it being added to
        // the context.
        if (addContext)
        {
            await _context.UserApplications.AddAsync(application);
        }

        return application;
    }

    /// <summary>
    /// Finds the application of the given definition, owned by the work time's user, that
    /// GetBetweenTimes matches for the work time's start and end; both dates must be set.
    /// </summary>
    private T? FindRecentlyAddedApplication<T>(IEnumerable<T> applications, WorkTime workTime, int definitionId)
        where T : UserApplicationCore
        => applications.GetBetweenTimes(workTime.StartDate!.Value, workTime.EndDate!.Value)
        .FirstOrDefault(app => app.ApplicationId == definitionId
        && app.OwnerId == workTime.UserId);

    /// <summary>
    /// Sets the end of the user's earlier application of this definition to the start of this work
    /// time, so that the two do not run into each other.
    /// </summary>
    private async Task TryClosePreviousPrivateExitApplication(WorkTime workTime, int definitionId)
    {
        if (!workTime.Closed())
        {
            return;
        }

        // The cache is searched first; on a hit the entity is loaded by id and both copies are
        // updated. On a miss, applications added but not yet saved are searched instead.
        var cachedApplications = _userApplicationRepository.UserApplicationCache.GetCache();
        var applicationFromCache = FindRecentlyAddedApplication(cachedApplications, workTime, definitionId);
        var application = applicationFromCache is not null
        ? await _userApplicationRepository.FindAsync(applicationFromCache.Id)
        : FindRecentlyAddedApplication(_context.UserApplications.Local, workTime, definitionId);
        applicationFromCache?.UpdateEndTime(workTime.StartDate);
        application?.UpdateEndTime(workTime.StartDate);
    }

    private async Task<bool> ValidatedPrivateExitApplication(UserApplicationCacheModel userApplication)
        => await CheckNotOverlappingPrivateExitAsync(userApplication);

    private async Task<UserApplication?> TryCreatePrivateExitApplication(WorkTime workTime, int definitionId, bool trackEntry,
        bool addContext = true, int? applicationIdToValidate = null)
    {
        // The earlier application is shortened before the new one is created, so the new one
        // starts where the old one now ends.
        await TryClosePreviousPrivateExitApplication(workTime, definitionId);
        return await CreateAcceptanceApplication(workTime, definitionId, trackEntry, addContext
        , applicationIdToValidate);
    }

    private async Task<bool> ValidatedOvertimeApplication(UserApplicationCacheModel userApplication)
        => await CheckNotOverlappingOvertimeAsync(userApplication);

    /// <summary>
    /// Creates the same acceptance application as CreateAcceptanceApplication; the remaining
    /// parameters are not passed on.
    /// </summary>
    private async Task<UserApplication?> CreateOvertimeApplication(WorkTime workTime, int definitionId, bool trackEntry, Guid companyId,
        bool addContext = true, int? applicationIdToValidate = null, WorkTimeValidatorDestinationDto? workTimeValidatorDestination = null, bool subtractWorkTime = false)
        => await CreateAcceptanceApplication(workTime, definitionId, trackEntry, addContext, applicationIdToValidate);

    /// <summary>
    /// Is first time tracking between other times by user and day
    /// <br/>
    /// <b>Value is valid only before save</b>
    /// </summary>
    private bool IsFirstByDate(string userId, DateTime day, Guid companyId, int workTimeId)
    {
        // Cache entries are matched on Date, tracked entities on Day; both must share the user,
        // the calendar day and the company.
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

        // With no entry that day, the work time counts as the first.
        if (existing.Count == 0)
        {
            return true;
        }

        // When a new work time with Id 0 meets more than one entry, it is never the first.
        if (existing.Count > 1 && workTimeId == 0)
        {
            return false;
        }

        // Otherwise the entry with the earliest start decides. With ids 5 at 08:00 and 7 at 12:00,
        // id 5 gives true and id 7 gives false.
        return existing.OrderBy(c => c.StartDate).First().Id == workTimeId;
    }

    private async Task<bool> ValidatedLatenessApplication(UserApplicationCacheModel userApplication)
        => await CheckNotOverlappingLatenessAsync(userApplication);

    /// <summary>
    /// Lateness uses CreateRelatedLongAbsenceRequest instead of the acceptance path; its argument
    /// order puts applicationIdToValidate before trackEntry.
    /// </summary>
    private async Task<UserApplication?> CreateLatenessApplication(WorkTime workTime, int definitionId, bool trackEntry, bool addContext = true, int? applicationIdToValidate = null)
        => await CreateRelatedLongAbsenceRequest(workTime, definitionId, applicationIdToValidate, trackEntry, addContext);
}
