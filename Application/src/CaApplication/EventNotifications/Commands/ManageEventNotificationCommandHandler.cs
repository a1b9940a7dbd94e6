/*
 * Creates or updates the current company's notification setting for one type. The request gets the
 * user's company, and the row is found by company and type. It is then either updated in place or
 * mapped into a new entity, and one save persists either path. The method returns the request's
 * type.
 */
using Application.Abstractions;
using Application.DomainExtensions;
using AutoMapper;
using Domain.Enums;
using MediatR;

namespace Application.CaApplication.EventNotifications.Commands;

public class ManageEventNotificationCommandHandler : IRequestHandler<ManageEventNotificationCommand, EventNotificationType>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly IMapper _mapper;

    public ManageEventNotificationCommandHandler(IAppDbContext context, ICurrentUserService currentUserService, IMapper mapper)
    {
        _context = context;
        _currentUserService = currentUserService;
        _mapper = mapper;
    }

    public async Task<EventNotificationType> Handle(ManageEventNotificationCommand request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.CompanyId!.Value;
        request.SetCompany(companyId);

        var existingEvent = await _context.EventNotificationContents.FindAsync(request.GetEntityKey());
        if (existingEvent != null)
        {
            // The found entity is tracked, so the save below writes its changes without an
            // explicit Update call.
            existingEvent.UpdateEventNotification(request);
        }
        else
        {
            _context.EventNotificationContents.Add(_mapper.Map<Domain.EventNotificationContent>(request));
        }

        await _context.SaveChangesAsync(cancellationToken);

        return request.Type;
    }
}
