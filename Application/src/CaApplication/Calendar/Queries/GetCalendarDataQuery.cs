/*
 * Gathers one month of calendar events for a set of users: schedule days, work time records and
 * requests. Each kind is read untracked from the database and turned into CalendarEvent objects in
 * memory. The handler narrows the requested users to those the caller may see and always adds the
 * caller. It then names each event's owner from the user cache and sorts by owner, start time and
 * type.
 */
namespace Application.CaApplication.Calendar.Queries;

using Application.Controllers.Resources;

using AutoMapper;

using global::DevExtreme.AspNet.Data;

using MediatR;

using System.Collections.Generic;

using Domain;
using Domain.Helpers;
using Persistence;

using Microsoft.EntityFrameworkCore;

/// <summary>
/// Sent through MediatR; record equality also compares Filter using Filter's own Equals.
/// </summary>
public sealed record GetCalendarDataQuery(
        int Year, short Month, short Day,
        CalendarFilterModel Filter): IRequest<List<CalendarEvent>>;

/// <summary>
/// The month of the given date for the caller and the users of the filter that the caller may
/// see (his structure, or everyone with the calendar table admin view): the schedules of the
/// calendar days, the work times and the requests, each as the filter's Show flags ask.
/// </summary>
public sealed class GetCalendarDataQueryHandler(
    global::Application.Abstractions.IAppDbContext context,
    global::Application.Abstractions.ICurrentUserService currentUser,
    global::Application.Core.Container.ICache cache,
    global::Application.Core.IRepositoryWrapper repository) : IRequestHandler<GetCalendarDataQuery, List<CalendarEvent>>
{
    public async Task<List<CalendarEvent>> Handle(GetCalendarDataQuery request, CancellationToken cancellationToken)
    {
        var companyId = currentUser.GetCompanyIdOrThrow();
        var user = cache.Find(currentUser.GetUserIdOrThrow());
        // Day is not used, because the window is always the whole month. Month 2 with any day
        // gives the first of February as start and the first of March as the exclusive end.
        var start = new DateTime(request.Year, request.Month, 1);
        var end = start.AddMonths(1);
        // A missing filter falls back to a default filter object.
        var filter = request.Filter ?? new CalendarFilterModel();

        // Users with the calendar table admin view get the filter's users as given. Everyone else
        // keeps only those users who are also in their own structure.
        var visible = currentUser.CanCalendarTableAdminView()
            ? filter.UserIds
            : repository.User.BuildUserStructure(companyId, user).GetUserIds().Intersect(filter.UserIds).ToList();
        // The caller is always included, even with an empty filter, and Distinct removes the
        // caller if already listed.
        var userIds = visible.Append(user.Id).Distinct().ToList();
        var events = new List<CalendarEvent>();

        if (filter.ShowSchedule)
            events.AddRange((await context.CalendarDays.AsNoTracking()
                    .Where(c => c.CompanyId == companyId && userIds.Contains(c.UserId) && c.Day >= start && c.Day < end && c.ScheduleStart != null)
                    .ToListAsync(cancellationToken))
                .Select(c => new CalendarEvent
                {
                    Type = CalendarEventType.Schedule, OwnerId = c.UserId, Date = c.Day.ToUnixTimestamp(), DayOfWeek = c.Day.DayOfWeek,
                    EventName = c.ScheduleEventName, DayName = c.ScheduleDayName, ScheduleTooltip = c.ScheduleDescription,
                    BackgroundColor = c.ScheduleBackgroundColor, FontColor = c.ScheduleFontColorColor ?? "#ffffff", DayOff = c.ScheduleIsDayOff,
                    EventStartDate = c.ScheduleStart.Value.ToUnixTimestamp(), EventEndDate = c.ScheduleEnd.GetValueOrDefault(c.Day).ToUnixTimestamp(),
                    TimeStart = c.ScheduleStart?.ToString("HH:mm"), TimeEnd = c.ScheduleEnd?.ToString("HH:mm"),
                    WorkTimeSum = TimeSpan.FromTicks(c.ScheduleWorkHoursTicks), Priority = c.SchedulePriority ?? 0,
                }));

        // A work time's event end falls back from its end to its start and then to the day. The
        // worked time is counted only when both start and end are set, and is zero otherwise.
        if (filter.ShowRcp)
            events.AddRange((await context.WorkTimes.AsNoTracking()
                    .Where(w => w.CompanyId == companyId && userIds.Contains(w.UserId) && w.Day >= start && w.Day < end)
                    .ToListAsync(cancellationToken))
                .Select(w => new CalendarEvent
                {
                    Type = CalendarEventType.Rcp, EventId = w.Id, OwnerId = w.UserId, Date = w.Day.ToUnixTimestamp(), DayOfWeek = w.Day.DayOfWeek,
                    TimeType = w.TimeType, TimeStart = w.StartDate?.ToString("HH:mm"), TimeEnd = w.EndDate?.ToString("HH:mm"),
                    EventStartDate = (w.StartDate ?? w.Day).ToUnixTimestamp(), EventEndDate = (w.EndDate ?? w.StartDate ?? w.Day).ToUnixTimestamp(),
                    WorkTimeSum = w.StartDate != null && w.EndDate != null ? w.EndDate - w.StartDate : TimeSpan.Zero,
                    SynchronizedWithErp = w.SynchronizedWithErp,
                }));

        if (filter.ShowApplications)
            events.AddRange((await context.UserApplications.AsNoTracking().Include(a => a.Application)
                    .Where(a => a.CompanyId == companyId && userIds.Contains(a.OwnerId) && a.StartDate < end && a.EndDate >= start)
                    .Where(a => filter.FilteredApplicationStatuses.Count == 0 || filter.FilteredApplicationStatuses.Contains(a.Status))
                    .Where(a => filter.FilteredApplicationTypes.Count == 0 || filter.FilteredApplicationTypes.Contains(a.ApplicationId))
                    .ToListAsync(cancellationToken))
                .Select(a => new CalendarEvent
                {
                    Type = CalendarEventType.Application, EventId = a.Id, OwnerId = a.OwnerId, EventName = a.Application.Name,
                    Color = a.Application.Color, BackgroundColor = a.Application.Color, Icon = a.Application.Icon, Status = a.Status.ToString(),
                    Date = a.StartDate.ToUnixTimestamp(), DayOfWeek = a.StartDate.DayOfWeek, ErpStatus = a.ErpStatus,
                    EventStartDate = a.StartDate.ToUnixTimestamp(), EventEndDate = a.EndDate.ToUnixTimestamp(),
                }));

        // Owners missing from the user cache leave OwnerName null.
        foreach (var calendarEvent in events)
            calendarEvent.OwnerName = cache.FindUser(calendarEvent.OwnerId)?.DisplayName;
        // Start times are compared by their long value, so events of one owner run in time order,
        // with the event type breaking ties.
        return events.OrderBy(e => e.OwnerId).ThenBy(e => (long)e.EventStartDate).ThenBy(e => e.Type).ToList();
    }
}
