/*
 * Reads one notification by Id and returns it as a flat ApplicationNotificationBrief, throwing
 * NotFoundException when no row matches. The entity's own fields and the three text fields of its
 * Content object are copied into the single brief.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationNotifications.Queries.GetApplicationNotificationById;

public class GetApplicationNotificationByIdQueryHandler : IRequestHandler<GetApplicationNotificationByIdQuery, ApplicationNotificationBrief>
{
    #region Fields

    private readonly IAppDbContext _context;

    #endregion

    #region Constructors

    public GetApplicationNotificationByIdQueryHandler(IAppDbContext context) => _context = context;

    #endregion

    #region Public Handlers

    public async Task<ApplicationNotificationBrief> Handle(GetApplicationNotificationByIdQuery request, CancellationToken cancellationToken)
    {
        // The Id filter comes after the projection, but the brief's Id is copied straight from
        // x.Id, so the match is still on the entity key. Content is read inside the projection
        // itself, so no Include is used.
        var entity = await _context.ApplicationNotifications.Select(x=> new ApplicationNotificationBrief{Target =x.Target, ApplicationId = x.ApplicationId , Id = x.Id , Action = x .Action , Content = x.Content.Content , Provider = x.Provider , Source = x.Source , Title = x.Content.Title , SubTitle = x.Content.SubTitle }).FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);

        if (entity is null)
            throw new NotFoundException("notification", request.Id);

        return entity;
    }

    #endregion
}
