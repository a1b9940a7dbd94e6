/*
 * Deletes the signed-in user's company notification setting for one type, looking it up by company
 * and type.
 */
using Application.Abstractions;
using MediatR;

namespace Application.CaApplication.EventNotifications.Commands;

public sealed class DeleteEventNotificationConfigHandler : IRequestHandler<DeleteEventNotificationConfig>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public DeleteEventNotificationConfigHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task Handle(DeleteEventNotificationConfig request, CancellationToken cancellationToken)
    {
        // This throws if the user has no company, and it overwrites any company the request
        // carried.
        request.SetCompany(_currentUserService.CompanyId!.Value);

        var entity = await _context.EventNotificationContents.FindAsync(request.GetEntityKey());
        // If no row matches, nothing is removed or saved and no error is raised.
        if (entity != null)
        {
            _context.EventNotificationContents.Remove(entity);
            await _context.SaveChangesAsync(cancellationToken);
        }
    }
}
