/*
 * Lists the current user's company notifications created at or after the request's start date,
 * newest first. Each row is projected into a brief with module, provider and status rendered as
 * text in the requested language.
 */
namespace Application.CaApplication.Notifications.Queries.GetNotifications
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Application.Abstractions;
    using Application.Core.Helpers;
    using MediatR;
    using Microsoft.EntityFrameworkCore;

    public class GetNotificationsQueryHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService)
        : IRequestHandler<GetNotificationsQuery, List<NotificationBrief>>
    {
        private readonly IAppDbContext _context = context;
        private readonly ICurrentUserService _currentUserService = currentUserService;

        public async Task<List<NotificationBrief>> Handle(GetNotificationsQuery request, CancellationToken cancellationToken)
        {
            // The company always comes from the signed-in user, and the call throws if that user
            // has none.
            Guid companyId = _currentUserService.CompanyId!.Value;
            DateTime startDate = request.StartDate.ToDateTime();

            // Because the projection reads x.User.DisplayName inside Select, the user is reached
            // without an Include. CreatedDate is formatted with a 24-hour clock and no time zone.
            return await _context.Notifications
                .Where(x => x.CompanyId == companyId)
                .Where(x => x.Created >= startDate)
                .OrderByDescending(x => x.Created)
                .Select(x => new NotificationBrief
                {
                    Id = x.Id,
                    Destination = x.Destination,
                    Module = x.Module.ToFriendlyString(request.Language),
                    Provider = x.Provider.ToFriendlyString(request.Language),
                    Status = x.Status.ToFriendlyString(request.Language),
                    DisplayName = x.User.DisplayName,
                    CreatedDate = x.Created.ToString("yyyy-MM-dd HH:mm:ss"),
                })
                .ToListAsync(cancellationToken);
        }
    }
}
