/*
 * Lists the HR component notifications that are active today and share at least one role with the
 * current user, newest start date first, shaped as widget briefs. The user's role ids and the
 * notification filter are combined into one query, and the database does the work in a single call
 * that honours cancellation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.HrComponent.Queries.HrComponentNotification;

public class GetHrComponentNotificationWidgetQueryHandler : IRequestHandler<GetHrComponentNotificationWidgetQuery, List<HrComponentNotificationWidgetBrief>>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly Core.Container.ICache _cache;
    public GetHrComponentNotificationWidgetQueryHandler(IAppDbContext context, ICurrentUserService currentUserService, Core.Container.ICache cache)
    {
        _context = context;
        _currentUserService = currentUserService;
        _cache = cache;
    }
    public async Task<List<HrComponentNotificationWidgetBrief>> Handle(GetHrComponentNotificationWidgetQuery request, CancellationToken cancellationToken)
    {
        // This query is not run on its own here. It is built into the role filter below, so the
        // role lookup happens in the same database query.
        var userRoleIds = _context.ApplicationRoleApplicationUser.Where(u => u.ApplicationUserId == _currentUserService.UserId).Select(x => x.ApplicationRoleId);
        // Dates are compared with DateTime.Today, which is midnight of the local date. A start
        // date later today, such as 09:00, is after Today and is left out until tomorrow. An end
        // date of today at midnight or later still counts as active.
        var query = _context.HrComponentNotifications.Where(e => e.NotificationStartDate.HasValue && e.NotificationStartDate <= DateTime.Today)
                                                    .Where(e => e.NotificationEndDate == null || (e.NotificationEndDate.HasValue && e.NotificationEndDate >= DateTime.Today)).OrderByDescending(x => x.NotificationStartDate).AsSingleQuery().AsQueryable();
        // The user must share at least one role with the notification. A user with no roles always
        // gets an empty list.
        query = query.Where(x => x.Roles.Any(y => userRoleIds.Contains(y.RoleId)));
        // The projection runs in the database, so only the brief's columns are read.
        var result = await query.Select(HrComponentNotificationWidgetBriefExtensions.ProjectToHrComponentNotificationWidgetBrief())
            .ToListAsync(cancellationToken);
        return result;
    }
}
