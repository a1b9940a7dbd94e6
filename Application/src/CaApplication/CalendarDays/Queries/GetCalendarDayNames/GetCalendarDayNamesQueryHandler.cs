/*
 * Returns the schedule names used in calendar days for the current user's company within a
 * requested date range, for filter dropdowns. Users without the admin-view role only see names
 * from days of users in their own structure plus their own days. Event names and day names are
 * fetched by two separate queries on the same filtered base query, then merged and sorted.
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.DomainExtensions;
using Domain;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.CalendarDays.Queries.GetCalendarDayNames;

/// <summary>
/// Gets distinct, non-null schedule-name strings for the dropdown filters on the calendar day page.
/// </summary>
public class GetCalendarDayNamesQueryHandler : IRequestHandler<GetCalendarDayNamesQuery, ICollection<CalendarDayNameBrief>>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly ICache _userCache;
    private readonly IUserRepository _userRepository;

    public GetCalendarDayNamesQueryHandler(IAppDbContext context, ICurrentUserService currentUserService, ICache userCache, IUserRepository userRepository)
    {
        _context = context;
        _currentUserService = currentUserService;
        _userCache = userCache;
        _userRepository = userRepository;
    }

    public async Task<ICollection<CalendarDayNameBrief>> Handle(GetCalendarDayNamesQuery request, CancellationToken cancellationToken)
    {
        // Requires a current user with a company; `Value` throws InvalidOperationException when
        // `CompanyId` is null.
        var companyId = _currentUserService.CompanyId!.Value;
        var userId = _currentUserService.UserId!;
        var user = _userCache.FindUser(userId);
        var isAdmin = user.InRole(companyId, _userCache, AuthRoles.CanCalendarTableAdminView, true);

        // Time parts are dropped so both ends compare against midnight of the requested days.
        var startDate = request.StartDate.ToDateTime().Date;
        var endDate = request.EndDate.ToDateTime().Date;

        var query = _context.CalendarDays
            .Where(x => x.CompanyId == companyId)
            .Where(x => x.Day >= startDate && x.Day <= endDate)
            .AsQueryable();

        if (!isAdmin)
        {
            var structure = _userRepository.BuildUserStructure(companyId, user, false, false, !request.ShowDisabled, false);
            var structureIds = structure.GetUserIds(true, true);
            // The caller's own id is added so a non-admin always sees their own calendar days,
            // even if the structure omits them.
            structureIds.Add(userId);
            query = query.Where(x => structureIds.Contains(x.UserId)).AsQueryable();
        }

        // Distinct applies per column only, so a string used both as an event name and as a day
        // name appears twice in the merged result.
        var scheduleNames = await query
            .Select(x => new CalendarDayNameBrief { Name = x.ScheduleEventName })
            .Where(x => x.Name != null)
            .Distinct()
            .ToListAsync(cancellationToken);

        var dayNames = await query
            .Select(x => new CalendarDayNameBrief { Name = x.ScheduleDayName })
            .Where(x => x.Name != null)
            .Distinct()
            .ToListAsync(cancellationToken);

        var combined = new List<CalendarDayNameBrief>(scheduleNames.Count + dayNames.Count);
        combined.AddRange(scheduleNames);
        combined.AddRange(dayNames);

        // Ordering uses Polish collation rules rather than ordinal comparison.
        return combined.OrderByPolishCulture(x => x.Name).ToList();
    }
}
