/*
 * Contract for work time records: creating them manually, by smart entry and exit, or remotely,
 * and checking tolerance and location rules. It imports card readings and RCP data in the
 * background, creates and rejects related applications, sends reminders and notifications, and
 * handles import configurations, rounding and statistics. IWorkTimeService adds existence checks
 * and the query for users without work times, and LocationValidationStatus is what
 * ValidateUserLocation returns.
 */
using Application.Controllers.Resources;
using Application.Core.Models.Dto;
using Application.Core.Solid.WorkTimeSchedule;
using Domain;
using Domain.Abstractions;
using Domain.Common;

namespace Application.Core.Repositories.Calendar;

public interface IWorkTimeRepository
{
    Task AddSchedule(WorkTimeScheduleCreateModel model, Guid companyId);
    /// <summary>
    /// The two smart tolerance checks share a signature and differ only in whether the time is an
    /// exit or an entrance.
    /// </summary>
    Task<bool> CanExitSmartTolerance(Guid companyId, string userId, DateTime exitDateTime, WorkTimeType type);

    Task<bool> CanEntranceSmartTolerance(Guid companyId, string userId, DateTime entranceDateTime, WorkTimeType type);

    /// <summary>
    /// endTime is nullable, so the check can be asked for a period without an end.
    /// </summary>
    Task<bool> CanCreateRemoteWorkTimeAsync(Guid companyId, string userId, DateTime startTime, DateTime? endTime, WorkTimeType timeType, CancellationToken cancellationToken = default);
    /// <summary>
    /// Two overloads: a list of work time ids with optional rejection text, or a single id with no
    /// text parameter.
    /// </summary>
    Task RejectApplicationsForRecalculatedWorkTimes(List<int> workTimeIds, Guid companyId, string rejectedText = null);

    Task RejectApplicationsForRecalculatedWorkTimes(int workTimeId, Guid companyId);

    Task<List<WorkTime>> Create(WorkTimeCreateViewModel model, Guid companyId, string userId);
    /// <summary>
    /// Both location members take nullable coordinates; ValidateUserLocation reports the outcome as
    /// a LocationValidationStatus, while EnsureUserLocationValidated returns no value.
    /// </summary>
    Task EnsureUserLocationValidated(string userId, Guid companyId, double? latitude, double? longitude);
    Task<LocationValidationStatus> ValidateUserLocation(string userId, Guid companyId, double? latitude, double? longitude);

    Task<WorkTime> CreateSmart(Guid companyId, string userId, CreateSmartModel model);

    Task<WorkTime> ExitSmart(Guid companyId, string userId, ExitSmartModel model);

    Task<WorkTime> Update(WorkTimeUpdateViewModel model, string userId, Guid companyId);

    Task UpdateSchedulesOnly(WorkTimeUpdateViewModel model);

    /// <summary>
    /// Takes a collection of IBackgroundWorkTimeModel readings; every behaviour flag defaults to
    /// false, and the result is a bool.
    /// </summary>
    Task<bool> RunBackgroundTask(ICollection<IBackgroundWorkTimeModel> workTimes, Guid companyId, bool allowAddEmptyEntrance = false, bool disableMultipleWorkTimes = false,  bool disableRounds = false, bool enableTicketLogs = false, bool autoCloseOnEntrance = false);
    
    Task<List<Coordinates>> GetAvailableCoordinates(string userId, Guid companyId);
    
    Task<List<Coordinates>> GetNotAcceptedCoordinates(string userId, Guid companyId);
    
    Task<int?> GetChangeLocationApplicationId(Guid companyId);

    Task<WorkTimeStartLocationResource> GetWorkTimeStartLocation(Guid companyId, string userId);
    
    /// <summary>
    /// Synchronous and takes no company id, unlike most members here.
    /// </summary>
    string GetRemoteWorkAddressForToday(string userId);
    
    Task<GetOpenedWorkTimesMailReminderConfigurationResource> GetOpenedWorkTimesMailReminderConfiguration(Guid companyId);
    
    Task<NoEntryToleranceConfigurationDto> GetNoEntryToleranceConfiguration(Guid companyId);
    
    Task UpdateNoEntryToleranceConfiguration(Guid companyId, NoEntryToleranceConfigurationDto configurationDto);

    Task UpdateOpenedWorkTimesMailReminderConfiguration(GetOpenedWorkTimesMailReminderConfigurationResource model,
        Guid companyId);

    Task OpenedWorkTimesReminder(Guid companyId);

    /// <summary>
    /// Three overloads: one work time, a list with trackEntry defaulting to true, or a modified
    /// date.
    /// </summary>
    Task CreateRelatedApplications(WorkTime workTime);
    Task CreateRelatedApplications(List<WorkTime> workTimes, bool trackEntry = true);
    Task CreateRelatedApplications(DateTime modifiedDate);
    
    /// <summary>
    /// Synchronous and takes no arguments; it returns a DatesCompareModel, the same type
    /// IWorkTimeService takes for its existence checks.
    /// </summary>
    DatesCompareModel GetRecalculateWorkTimeDaysFromConfig();

    Task ValidateEarlyExitTask();
    
    Task<int> ValidateAbsenceTask();

    Task CreateWorkTimeValidationApplications(DateTime? startFrom = null);
    
    /// <summary>
    /// Synchronous reads that return cache models; GetWorkTimes has DateTime and DateOnly
    /// overloads, and GetWorkTimesToday takes no date at all.
    /// </summary>
    List<WorkTimeCacheModel> GetWorkTimesToday(string userId, Guid companyId);
    List<WorkTimeCacheModel> GetWorkTimes(DateTime dateTime, string userId, Guid companyId);
    List<WorkTimeCacheModel> GetWorkTimes(DateOnly dateTime, string userId, Guid companyId);
    DateTime GetTodayDate();
    
    Task CreateNoEntranceNotifications(Guid companyId);
    
    Task CloseBusinessEntrances();
    
    Task AddImportConfiguration(WorkTimeImportConfigurationCreateResource item, Guid companyId);
    
    Task<IEnumerable<WorkTimeImportConfigurationDto>> GetImportConfigurations(Guid companyId);
    
    /// <summary>
    /// Removes by id alone, with no company id.
    /// </summary>
    Task RemoveImportConfiguration(int id);

    Task RoundHours(WorkTime wt, CalendarDay calendarDay = null);

    /// <summary>
    /// Uses DateOnly bounds and accepts a cancellation token.
    /// </summary>
    Task CreateOvertimeApplicationForDates(Guid companyId, string userId, DateOnly startDate,
        DateOnly endDate, CancellationToken cancellationToken = default);

    /// <summary>
    /// The multiple and single RCP imports share a signature, and both report through Result.
    /// </summary>
    Task<Result> ImportDayMultipleRcpAsync(Guid companyId, List<TransportRcpModel> models, CancellationToken cancellationToken = default);

    Task<Result> ImportDaySingleRcpAsync(Guid companyId, List<TransportRcpModel> models, CancellationToken cancellationToken = default);

    Task<List<ApplicationUserWorkTimeDateStats>> GetUserBetweenDatesStats(Guid companyId, string userId, DateOnly from,
        DateOnly to);
}

/// <summary>
/// Service for checking if something exists
/// </summary>
public interface IWorkTimeService
{
    /// <summary>
    /// Check if UserApplication in DB exist for user in specified date range
    /// </summary>
    /// <param name="dates"></param>
    /// <param name="userId"></param>
    /// <returns></returns>
    bool UserApplicationExists(DatesCompareModel dates, string userId, Guid companyId);

    /// <summary>
    /// Check if WorkTime in DB exists for user in specified date range
    /// </summary>
    /// <param name="dates"></param>
    /// <param name="userId"></param>
    /// <returns></returns>
    bool WorkTimeExists(DatesCompareModel dates, string userId, Guid companyId);
    
    /// <summary>
    /// Returns ids of users who does not have worktime on given date
    /// </summary>
    /// <param name="companyId"></param>
    /// <param name="dateTime">
    /// Given date which means from when we count worktimes.
    /// Example:
    /// dateTime = 2020-04-10T07:30:00.000Z
    /// tolerance = 30
    /// Meaning we get wortimes from 2020-04-10T07:00:00.000Z (7:00 AM)
    /// </param>
    /// <param name="tolerance">Work-time entries created before dateTime minus tolerance returns in output. </param>
    /// <returns></returns>
    Task<List<string>> GetUserIdsToNotifyAboutLackOfWorkTimes(Guid companyId, DateTime dateTime, int tolerance = 0);
}

/// <summary>
/// Result of ValidateUserLocation: allowed, coordinates required, or not allowed.
/// </summary>
public enum LocationValidationStatus
{
    Ok,
    CoordinatesRequired,
    NotAllowed
}
