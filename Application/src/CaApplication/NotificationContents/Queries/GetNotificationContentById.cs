/*
 * Returns the title, subtitle and body of one notification, but only when it belongs to the
 * current user's company. The handler projects the notification and its content into an anonymous
 * shape and filters on both id and company in a single query. A row from another company is
 * treated exactly like a missing one, so both throw NotFoundException.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.NotificationContents.Queries;

public record GetNotificationContentByIdQuery(int NotificationId) : IRequest<NotificationContentBrief>;

public class GetNotificationContentByIdQueryHandler : IRequestHandler<GetNotificationContentByIdQuery, NotificationContentBrief>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public GetNotificationContentByIdQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<NotificationContentBrief> Handle(GetNotificationContentByIdQuery request,
        CancellationToken cancellationToken)
    {
        // Nullable Value throws InvalidOperationException when the user has no company, so this
        // query requires a company-bound user.
        var companyId = _currentUserService.CompanyId!.Value;

        // The projection limits the query to these columns. The filter on the projected CompanyId
        // and Id is translated into the same database query. FirstOrDefaultAsync yields null when
        // nothing matches.
        var notification = await _context.Notifications
            .Select(x => new
            {
                x.Id,
                x.CompanyId,
                x.Content.Content,
                x.Content.Title,
                x.Content.SubTitle,
            })
            .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.Id == request.NotificationId, cancellationToken);

        if (notification == null)
        {
            throw new NotFoundException(nameof(notification), request.NotificationId);
        }

        return new NotificationContentBrief
        {
            Content = notification.Content,
            SubTitle = notification.SubTitle,
            Title = notification.Title,
        };
    }
}

/// <summary>
/// Result shape for the query; every field is nullable because it is copied directly from the
/// stored content.
/// </summary>
public class NotificationContentBrief
{
    public string? Title { get; set; }
    public string? SubTitle { get; set; }
    public string? Content { get; set; }
}
