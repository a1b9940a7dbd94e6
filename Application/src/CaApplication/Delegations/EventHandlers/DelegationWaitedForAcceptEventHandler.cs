/*
 * Reacts to a delegation that is waiting for acceptance by creating an application notification
 * with the UserAcceptanceRequired action. The notification is tagged with the delegation source
 * and module and carries the delegation's acceptance person and role ids.
 */
using Application.CaApplication.Common.Interfaces;
using Domain.Delegations;
using Domain.Enums;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Delegations.EventHandlers;

public class DelegationWaitedForAcceptEventHandler : INotificationHandler<DelegationWaitedForAcceptEvent>
{
    private readonly IApplicationNotificationService _service;
    private readonly ILogger<DelegationCreatedEventHandler> _logger;

    public DelegationWaitedForAcceptEventHandler(IApplicationNotificationService service,
        ILogger<DelegationCreatedEventHandler> logger)
    {
        _service = service;
        _logger = logger;
    }

    public async Task Handle(DelegationWaitedForAcceptEvent notification, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Domain Event: {DomainEvent}", notification.GetType().Name);
        var userApplication = notification.Delegation.UserApplication;
        // A delegation without a linked user application gets no notification, and the handler
        // only logs.
        if (userApplication == null)
            return;
        // No note is passed with this request.
        await _service.CreateNotification(userApplication, ApplicationNotificationAction.UserAcceptanceRequired,
            ApplicationNotificationSource.Delegation, NotificationModule.Delegation, cancellationToken,
            null, notification.Delegation.AcceptancePersonId, notification.Delegation.AcceptanceRoleId);
    }
}
