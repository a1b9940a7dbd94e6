/*
 * Deletes one notification by Id. It looks the row up and throws NotFoundException when none
 * matches; otherwise it marks the row removed and saves, returning nothing.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationNotifications.Commands.DeleteApplicationNotification;

public class DeleteApplicationNotificationCommandHandler : IRequestHandler<DeleteApplicationNotificationCommand>
{
    #region Fields

    private readonly IAppDbContext _context;

    #endregion

    #region Constructors

    public DeleteApplicationNotificationCommandHandler(IAppDbContext context) => _context = context;

    #endregion

    #region Public Handlers

    public async Task Handle(DeleteApplicationNotificationCommand request, CancellationToken cancellationToken)
    {
        // Remove needs an entity instance, so the row is loaded first. A missing Id then stops
        // here, before anything is written.
        var entity = await _context.ApplicationNotifications.FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);

        if (entity == null)
        {
            throw new NotFoundException(nameof(entity), request.Id);
        }
       
        _context.ApplicationNotifications.Remove(entity);

        await _context.SaveChangesAsync(cancellationToken);
    }

    #endregion
}
