/*
 * Reacts to a delegation being returned by creating an application notification with the Returned
 * action. The notification is tagged with the delegation source and module, carries the acceptance
 * person and role ids, and includes the note from the event.
 */
using Application.CaApplication.Common.Interfaces;
using Domain.Delegations;
using Domain.Enums;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Delegations.EventHandlers;

public class DelegationReturnedEventHandler : INotificationHandler<DelegationReturnedEvent>
{
    private readonly IApplicationNotificationService _service;
    private readonly ILogger<DelegationCreatedEventHandler> _logger;

    public DelegationReturnedEventHandler(IApplicationNotificationService service,
        ILogger<DelegationCreatedEventHandler> logger)
    {
        _service = service;
        _logger = logger;
    }

    public async Task Handle(DelegationReturnedEvent notification, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Domain Event: {DomainEvent}", notification.GetType().Name);

        var userApplication = notification.Delegation.UserApplication;

        // A delegation without a linked user application gets no notification, and the handler
        // only logs.
        if (userApplication == null)
            return;

        // The event's Note is passed as the notification note.
        await _service.CreateNotification(userApplication, ApplicationNotificationAction.Returned,
            ApplicationNotificationSource.Delegation, NotificationModule.Delegation, cancellationToken,
            notification.Note, notification.Delegation.AcceptancePersonId, notification.Delegation.AcceptanceRoleId);
    }
}
