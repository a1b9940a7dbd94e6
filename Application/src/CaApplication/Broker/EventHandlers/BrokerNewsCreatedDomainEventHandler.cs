/*
 * Reacts to a broker news created event by asking the broker client service to add that news id to
 * users' inboxes.
 */
using Domain.Broker;
using MediatR;

namespace Application.CaApplication.Broker.EventHandlers;

public class BrokerNewsCreatedDomainEventHandler(IBrokerClientService brokerClientService)
    : INotificationHandler<BrokerNewsCreatedDomainEvent>
{
    public Task Handle(BrokerNewsCreatedDomainEvent notification, CancellationToken cancellationToken)
    {
        return brokerClientService.AddBrokerNewsToUsersInbox(notification.BrokerNewsId, cancellationToken);
    }
}
