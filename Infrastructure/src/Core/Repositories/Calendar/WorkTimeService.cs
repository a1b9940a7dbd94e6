/*
 * Lists the users of a company who should be told they have not registered work time although
 * their scheduled day is under way. Candidates come from a fixed role. Each is checked in turn
 * against that day's schedule, the cached work times and the cached applications that conflict
 * with work time, and any match excludes the user.
 */
namespace Infrastructure.Core.Repositories.Calendar;

using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.Core.Solid.UserEntities;

using Domain;
using Domain.Abstractions;
using Domain.Helpers;

internal sealed class WorkTimeService : IWorkTimeService
{
    private readonly IDataProvider<WorkTimeCacheModel> _workTimeDataProvider;
    private readonly IUserService _userService;
    private readonly IScheduleService _scheduleService;
    private readonly IDataProvider<UserApplicationCacheModel> _userApplicationDataProvider;
    private readonly IDataProvider<ApplicationBase> _applicationDataProvider;

    public WorkTimeService(IDataProvider<WorkTimeCacheModel> workTimeDataProvider, IUserService userService,
        IScheduleService scheduleService, IDataProvider<UserApplicationCacheModel> userApplicationDataProvider,
        IDataProvider<ApplicationBase> applicationDataProvider)
    {
        _workTimeDataProvider = workTimeDataProvider;
        _userService = userService;
        _scheduleService = scheduleService;
        _userApplicationDataProvider = userApplicationDataProvider;
        _applicationDataProvider = applicationDataProvider;
    }

    public async Task<List<string>> GetUserIdsToNotifyAboutLackOfWorkTimes(Guid companyId, DateTime dateTime, int tolerance = 0)
    {
        string role = "CanCalendarNoEntranceNotify";

        IEnumerable<CacheUser> users = _userService.GetUsersInRole(companyId, role);

        List<string> usersToNotify = [];

        // Only users whose membership in this company is enabled are checked, and schedules are
        // awaited one user at a time.
        foreach (CacheUser user in users.Where(x => x.Companies.Any(c => c.CompanyId == companyId && c.Disabled == false)))
        {
            CalendarDay? schedule = await _scheduleService.Get(companyId, dateTime.Date, user.Id);

            if (schedule?.ScheduleStart is not { } scheduleStart || schedule.ScheduleEnd is not { } scheduleEnd)
            {
                continue;
            }

            // Tolerance in minutes delays the start of the check: with a schedule of 08:00–16:00
            // and a tolerance of 15, a call at 08:10 skips the user and a call at 08:20 includes
            // them if nothing else matches.
            DateTime start = scheduleStart.AddMinutes(tolerance);
            DateTime end = scheduleEnd;

            DatesCompareModel dates = new(start, end);

            // Both bounds are inclusive, so a call exactly at the shifted start or at the schedule
            // end is still checked.
            if (dates.StartDate > dateTime || dateTime > dates.EndDate)
            {
                continue;
            }

            if (WorkTimeExists(dates, user.Id, companyId))
            {
                continue;
            }

            if (UserApplicationExists(dates, user.Id, companyId))
            {
                continue;
            }

            usersToNotify.Add(user.Id);
        }

        return usersToNotify;
    }

    public bool UserApplicationExists(DatesCompareModel dates, string userId, Guid companyId)
    {
        // Only application types in this company's categories that are flagged as conflicting with
        // work time count.
        List<int>? applicationIds = _applicationDataProvider.GetAll()
            .Where(c => c.Category.CompanyId == companyId)
            .Where(c => c.WorkTimeConflict)
            .Select(c => c.Id)
            .ToList();

        List<UserApplicationCacheModel> userApplications = _userApplicationDataProvider.GetAll()
            .Where(a => a.OwnerId == userId)
            .Where(a => a.CompanyId == companyId)
            .Where(a => applicationIds.Contains(a.ApplicationId))
            .GetBetweenDates(dates.StartDate, dates.EndDate)
            .ToList();

        var sameDayApplications = userApplications
            .Where(a => a.StartDate.Date == dates.StartDate.Date)
            .Where(a => a.HasTime())
            .ToList();

        // Any matching application between the dates that has no time excludes the user, without
        // the same-day condition applied to timed ones.
        if (userApplications
            .Where(a => !a.HasTime())
            .ToList()
            .Any())
            return true;

        // Timed applications count only when they start on the schedule's day and satisfy
        // TimeBetweenNoEquals against the range.
        if (sameDayApplications
            .Any(a => a.TimeBetweenNoEquals(dates)))
        {
            return true;
        }

        return false;
    }

    public bool WorkTimeExists(DatesCompareModel dates, string userId, Guid companyId)
    {
        // Filters the whole cached work-time set on every call.
        var workTimes = _workTimeDataProvider.GetAll()
            .Where(wt => wt.UserId == userId)
            .Where(wt => wt.CompanyId == companyId)
            .Where(wt => wt.BetweenNoEquals(dates));

        return workTimes.Any();
    }
}
