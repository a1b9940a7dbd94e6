/*
 * On a broker news removed event, deletes every inbox row for that news id straight in the
 * database through ExecuteDeleteAsync, without loading or tracking the rows.
 */
using Application.Abstractions;
using Domain.Broker;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Broker.EventHandlers;

public class BrokerNewsRemovedDomainEventHandler(IAppDbContext context)
    : INotificationHandler<BrokerNewsRemovedDomainEvent>
{
    public Task Handle(BrokerNewsRemovedDomainEvent notification, CancellationToken cancellationToken)
    {
        return context.BrokerUserInbox
            .Where(x => x.BrokerNewsId == notification.BrokerNewsId)
            .ExecuteDeleteAsync(cancellationToken);
    }
}
