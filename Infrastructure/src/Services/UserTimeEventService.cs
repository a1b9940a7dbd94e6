/*
 * Gathers a user's time events from three caches. Work-time entries and accepted timed
 * applications are filtered by company, user and day range. Applications are then kept only when
 * their definition in the application cache is marked as conflicting with work time.
 * EnumerateEventsBetween merges both kinds, sorts them by interval start and yields those that
 * overlap the requested range. CheckWholeTimeEvent runs the same definition lookup for untimed
 * applications on one date and returns the first match or null.
 */
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.CaApplication.TimeEvents;
using Application.Core.Solid.UserEntities;
using Domain;
using Domain.Abstractions;
using Domain.Enums;
using Domain.Helpers;

namespace Infrastructure.Services;

internal sealed class UserTimeEventService(
    ICacheService<WorkTime, WorkTimeCacheModel> workTimeCache,
    ICacheService<UserApplication, UserApplicationCacheModel> userApplicationCache,    
    ICacheService<Domain.Application, ApplicationBase> applicationCache
    ) : IUserTimeEventService
{
    public IEnumerable<IUserTimeEvent> EnumerateEventsBetween(Guid companyId, string userId, DateTime start, DateTime end)
    {
        // Dates are compared through ToDateOnly on both sides, so a start of 10:00 on the 3rd and
        // an end of 09:00 on the 5th admit entries dated the 3rd through the 5th. Timesheet and
        // RemoteWork entries are excluded.
        var workTimes = workTimeCache.GetCache()
            .Where(x =>
                x.CompanyId == companyId
                && x.UserId == userId
                && x.TimeType != WorkTimeType.Timesheet
                && x.TimeType != WorkTimeType.RemoteWork
                && x.Date.ToDateOnly() >= start.ToDateOnly() && x.Date.ToDateOnly() <= end.ToDateOnly()
            )
            .ToArray();

        // Applications are matched on their start date only, so one that starts before the range
        // but runs into it is not picked up here.
        var applications = userApplicationCache.GetCache()
            .Where(x =>
                x.CompanyId == companyId
                && x.OwnerId == userId
                && x.HasTime()
                && x.Status == ApplicationStatus.Zaakceptowany
                && x.StartDate.ToDateOnly() >= start.ToDateOnly() && x.StartDate.ToDateOnly() <= end.ToDateOnly()
            )
            .ToArray();

        var applicationsDefinitionIds = applications
            .DistinctBy(x => x.ApplicationId)
            .Select(x => x.ApplicationId);

        var conflictingApplicationDefinitionsIds = applicationCache.GetCache()
            .Where(x => applicationsDefinitionIds.Contains(x.Id) && x.WorkTimeConflict)
            .Select(x => x.Id);

        var conflictingApplications = applications.Where(x => conflictingApplicationDefinitionsIds.Contains(x.ApplicationId));

        var events = workTimes.Cast<IUserTimeEvent>()
                       .Concat(conflictingApplications)
                       .OrderBy(x => x.GetInterval().Start);

        var requestedInterval = new Interval<DateTime>(start, end);

        // Because the method is an iterator, the caches are read only once enumeration begins. The
        // exact DateTime overlap check drops events that passed the day-level filters but fall
        // outside the requested times.
        foreach (var e in events)
        {
            if (requestedInterval.IntervalsOverlap(e))
                yield return e;       
        }
    }

    public IUserTimeEvent? CheckWholeTimeEvent(Guid companyId, string userId, DateOnly date)
    {
        var applications = userApplicationCache.GetCache()
            .Where(x =>
                x.CompanyId == companyId
                && x.OwnerId == userId
                && !x.HasTime()
                && x.StartDate.ToDateOnly() == date
            )
            .ToArray();

        var applicationsDefinitionIds = applications
            .DistinctBy(x => x.ApplicationId)
            .Select(x => x.ApplicationId);

        var conflictingApplicationDefinitionsIds = applicationCache.GetCache()
            .Where(x => applicationsDefinitionIds.Contains(x.Id) && x.WorkTimeConflict)
            .Select(x => x.Id);

        var conflictingApplication = applications
            .Where(x => conflictingApplicationDefinitionsIds.Contains(x.ApplicationId))
            .FirstOrDefault();

        return conflictingApplication;
    }
}
