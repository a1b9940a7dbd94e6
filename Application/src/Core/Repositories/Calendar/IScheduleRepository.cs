/*
 * Contract for schedule data: patterns and their periods, users' day schedules across dates, and
 * checking a day against its schedule and work times. It also covers pattern conflicts and the
 * company rules on who may edit schedules, backward or forward. Most members are async, but
 * ValidateDay is synchronous and writes its messages into the caller's StringBuilder.
 */
using Application.Controllers.Resources;
using Application.Core.Models;
using Application.Core.Models.Dto;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using System.Text;
using Application.Controllers.ViewModels;

namespace Application.Core.Repositories.Calendar;

public interface IScheduleRepository
{
    Task<PatternPeriodCacheModel> FindPatternAsync(int patternId);
    /// <summary>
    /// Takes ids as a params collection, so it accepts separate ints or any sequence; the result is
    /// keyed by int.
    /// </summary>
    Task<Dictionary<int, PatternPeriodCacheModel>> FindPatternsAsync(params IEnumerable<int> patternIds);
    Task<UserSchedule> TryGetUserScheduleFromDb(Guid companyId, DateTime date, string userId, bool skipTemp = false);
    Task<List<UserWorkTimeCard>> GetUsersCards(List<string> rcpCards, string rcpElementName, Guid companyId,
        DateTime dateToCheck);

    /// <summary>
    /// The separator defaults to "; ". Schedule, work times and conflicted applications are
    /// optional inputs that default to null, and errors is a trailing params array.
    /// </summary>
    DayValidation ValidateDay<TUserApplication>(Guid companyId, string userId, DateTime day,
        StringBuilder stringBuilder,
        CalendarDay schedule = null, string separator = "; ", List<WorkTimeCacheModel> userWorkTimes = null,
        List<TUserApplication> conflictedApplications = null, params string[] errors) where TUserApplication : UserApplicationCore;

    Task<List<PatternPeriodConflictResponse>> GetPeriodPatternConflicts(UnixTimestamp start, UnixTimestamp end,
        string userId, Guid companyId);

    ValueTask<PatternPeriod> SetPeriodPatternByName(Guid companyId, int? erpId, TimeSpan? timeStart, TimeSpan? timeEnd,
        string patternName, bool dayOff, List<PatternPeriod> periodsFromDb = null,
        List<PatternDay> patternDays = null);

    Task<PatternPeriod> CopyOneDaySchedule(UserSchedule schedule, Guid companyId,
        List<ScheduleHoursModel> dayHours);

    /// <summary>
    /// Two overloads: one for a single user, and one for the whole company with an asNoTracking
    /// flag that defaults to false.
    /// </summary>
    Task<List<UserCacheSchedule>> GetUserSchedulesBetweenDates(Guid companyId, string userId, DateTime startDate, DateTime endDate);
    Task<List<UserCacheSchedule>> GetUserSchedulesBetweenDates(Guid companyId, DateTime startDate, DateTime endDate, bool asNoTracking = false);

    Task<UserCacheSchedule> GetUserSchedule(Guid companyId, string userId, DateTime day,
        bool skipDefaultTimeDefinitionName = false);

    Task<ScheduleEditOptionDto> GetScheduleEditOptions(Guid companyId);
    
    Task<List<ScheduleForwardEditOptionDto>> GetScheduleForwardEditOptions(Guid companyId);

    Task DeleteScheduleForwardEditOptions(Guid companyId, int id);

    Task<ScheduleEditOptionBoth> GetScheduleEditOptionBoth(Guid companyId);
    
    Task UpdateScheduleEditOptions(Guid companyId, int dayTolerance, bool notEarlierThanTheCurrentMonth, List<int> roles);

    Task<int> UpdateScheduleForwardEditOptions(Guid companyId, int day, bool editNextMonth, List<int> roles, int? id = null);

    Task UpdateScheduleForwardEditOptionsOrder(Guid companyId, List<OrderElement<int>> orderElements);
    
    /// <summary>
    /// CanEditSchedule answers for one day, while CanEditScheduleOptions returns a response without
    /// taking a day.
    /// </summary>
    Task<bool> CanEditSchedule(DateTime day, string userId, Guid companyId);
    
    Task<ScheduleDayValidationResponse> CanEditScheduleOptions(string userId, Guid companyId);

    /// <summary>
    /// Takes dates as DateOnly but keys the inner dictionaries by DateTime; the outer dictionary is
    /// keyed by string.
    /// </summary>
    Task<Dictionary<string, Dictionary<DateTime, PatternPeriodPriorityDate>>> GetPatternPeriodsDatesPriorities(Guid companyId,
        IEnumerable<string> userIds, IEnumerable<DateOnly> dates, CancellationToken cancellationToken = default);
}
