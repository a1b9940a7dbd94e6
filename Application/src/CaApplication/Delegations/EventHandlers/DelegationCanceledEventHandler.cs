/*
 * Reacts to a canceled delegation by creating an application notification with the Canceled
 * action. The notification is tagged with the delegation source and module and carries the
 * delegation's acceptance person and role ids.
 */
using Application.CaApplication.Common.Interfaces;
using Domain.Delegations;
using Domain.Enums;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Delegations.EventHandlers;

public class DelegationCanceledEventHandler : INotificationHandler<DelegationCanceledEvent>
{
    private readonly IApplicationNotificationService _service;
    private readonly ILogger<DelegationCreatedEventHandler> _logger;

    public DelegationCanceledEventHandler(IApplicationNotificationService service,
        ILogger<DelegationCreatedEventHandler> logger)
    {
        _service = service;
        _logger = logger;
    }

    public async Task Handle(DelegationCanceledEvent notification, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Domain Event: {DomainEvent}", notification.GetType().Name);
        var userApplication = notification.Delegation.UserApplication;
        // A delegation without a linked user application gets no notification, and the handler
        // only logs.
        if (userApplication == null)
            return;
        // No note is passed for a cancellation.
        await _service.CreateNotification(userApplication, ApplicationNotificationAction.Canceled,
            ApplicationNotificationSource.Delegation, NotificationModule.Delegation, cancellationToken,
            null, notification.Delegation.AcceptancePersonId, notification.Delegation.AcceptanceRoleId);
    }
}
