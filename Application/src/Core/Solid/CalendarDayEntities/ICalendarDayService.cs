using Application.Abstractions;
using Application.Core.Container;
using Application.Core.Repositories.Calendar;
using Domain;

namespace Application.Core.Solid.CalendarDayEntities;

/// <summary>
/// Keeps per-user calendar days in line with schedules and patterns.
/// </summary>
public interface ICalendarDayService
{
    /// <summary>
    /// Updates calendar days schedules. Path: AddUpdateSchedule => IScheduleRepository.Update =>
    /// IScheduleService.RegenerateCalendar => ICalendarDayService.UpdateSchedules.
    /// </summary>
    /// <param name="scheduleRepository">If null is given AddUpdateSchedule was not called. Recalc from patterns not calendar days.</param>
    Task UpdateSchedules(
        IScheduleRepository scheduleRepository,
        DateTime startDate,
        DateTime endDate,
        string userId,
        string userDisplayName,
        Guid companyId,
        bool innerChange = false);

    /// <summary>
    /// Multi-user variant; the schedule repository may be null, and users are resolved through the
    /// given cache.
    /// </summary>
    Task UpdateSchedules(
        IScheduleRepository? scheduleRepository,
        ICache userCache,
        List<string> userIds,
        DateTime startDate,
        DateTime endDate,
        Guid companyId,
        bool innerChange = false);

    Task<CalendarDay?> Get(DateTime day, string userId, Guid companyId);
    Task<List<CalendarDay>> GetList(DateTime startDate, DateTime endDate, string userId, Guid companyId);
    Task<List<CalendarDay>> GetList(DateTime startDate, DateTime endDate, Guid companyId);
    /// <summary>
    /// Passing true for asNoTracking loads days without change tracking, for read-only use.
    /// </summary>
    Task<List<CalendarDay>> GetList(DateTime startDate, DateTime endDate, List<string>? userIds, Guid companyId, bool asNoTracking = false);

    /// <summary>
    /// Further narrows the days to schedules whose names are in the filter collection.
    /// </summary>
    Task<List<CalendarDay>> GetList(DateTime startDate, DateTime endDate, List<string>? userIds, Guid companyId, ICollection<string> scheduleNameFilter, bool asNoTracking = false);
    
    /// <summary>
    /// Recalculates calendar days for every user of the company over the date range.
    /// </summary>
    Task UpdateSchedulesForAllUsers(
        IScheduleRepository scheduleRepository,
        IAppDbContext context,
        DateTime startDate,
        DateTime endDate,
        Guid companyId,
        bool innerChange = false);

    Task CreateSchedule(CreateCalendarDayResource resource, Guid companyId);
    /// <summary>
    /// Enqueues a Hangfire job that updates calendar days based on pattern periods.
    /// </summary>
    void EnqueueUpdateScheduleJob(List<PatternPeriodApplicationUser> patterns, Guid companyId);
}
