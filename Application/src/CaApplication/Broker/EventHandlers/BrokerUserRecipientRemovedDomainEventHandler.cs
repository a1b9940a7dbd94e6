/*
 * On a recipient removed event, deletes that user's inbox rows for that client in one database
 * command. The rows are not loaded, and no unit of work commit is needed.
 */
using Application.Abstractions;
using Domain.Broker;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Broker.EventHandlers;

public class BrokerUserRecipientRemovedDomainEventHandler(IAppDbContext context)
    : INotificationHandler<BrokerUserRecipientRemovedDomainEvent>
{
    public Task Handle(BrokerUserRecipientRemovedDomainEvent notification, CancellationToken cancellationToken)
    {
        return context.BrokerUserInbox
            .Where(x => x.UserId == notification.UserId && x.ClientId == notification.ClientId)
            .ExecuteDeleteAsync(cancellationToken);
    }
}
