/*
 * When a user becomes a recipient of a broker client, fills that user's inbox with the news
 * already sent to the client. It reads the client's news ids from node messages and the ids
 * already in the user's inbox, adds rows for the difference, and commits once.
 */
using Application.Abstractions;
using Domain.Broker;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Broker.EventHandlers;

public class BrokerUserRecipientCreatedDomainEventHandler(IAppDbContext context, IUnitOfWork unitOfWork)
    : INotificationHandler<BrokerUserRecipientCreatedDomainEvent>
{
    public async Task Handle(BrokerUserRecipientCreatedDomainEvent notification, CancellationToken cancellationToken)
    {
        var brokerNewsIds = await context.NodeMessages.AsNoTracking()
            .Where(x => x.ClientId == notification.ClientId)
            .Select(x => x.News.Id)
            .ToListAsync(cancellationToken);

        var brokerUserInboxIds = await context.BrokerUserInbox.AsNoTracking()
            .Where(x => x.UserId == notification.UserId && x.ClientId == notification.ClientId)
            .Select(x => x.BrokerNewsId)
            .ToListAsync(cancellationToken);

        // Except also drops duplicates. For example, news ids [1, 2, 2] against inbox ids [1] add
        // a single row for 2.
        foreach (var missingNews in brokerNewsIds.Except(brokerUserInboxIds))
        {
            context.BrokerUserInbox.Add(new BrokerUserInbox
            {
                UserId = notification.UserId,
                ClientId = notification.ClientId,
                BrokerNewsId = missingNews
            });
        }

        await unitOfWork.CompleteAsync(cancellationToken);
    }
}
