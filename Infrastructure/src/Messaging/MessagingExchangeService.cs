/*
 * Runs one exchange round with the broker: due outbox messages, pending IAcks and processed but
 * unacknowledged inbox ids go out in one request, and the response is applied afterwards. Outbound
 * delivery is a handshake: the broker echoes an outbox id in Acks, the id is stored as a BrokerAck
 * row, sent back as an IAck on later ticks, and deleted once the broker stops echoing it. An
 * inbound message counts as acknowledged once the broker no longer re-sends it.
 */
using Application.Abstractions;
using Application.Core.Messaging;
using Domain.Broker;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Persistence;
using Persistence.Messaging.Contracts;
using Persistence.Messaging.Inbox;
using Persistence.Messaging.Outbox;

namespace Infrastructure.Messaging;

public class MessagingExchangeService(
    IAppDbContext context,
    ILogger<MessagingExchangeService> logger,

    IOutboxProcessor outboxProcessor,
    IBrokerTransport transport)
    : IMessagingExchangeService
{
    public async Task ExchangeTickAsync(CancellationToken cancellationToken = default)
    {
        logger.LogDebug("[Messaging] ExchangeTick started");

        var now = DateTime.UtcNow;

        var brokerAcks = context.Set<Persistence.Messaging.BrokerAckEntity>();

        // 2) wypychamy nasze dane: wszystko, co jeszcze nieobsłużone z Outbox
        var outboxToSend = await outboxProcessor.PickBatchAsync(now, ct: cancellationToken);

        // Snapshot of up to 500 of the oldest BrokerAck ids, taken before HandleOutboxAcksAsync
        // adds rows. ReconcileBrokerAcksAsync only judges ids in this snapshot, so an ack recorded
        // during this tick is first sent as an IAck on the next tick rather than deleted at once.
        var iAcksToSend = await brokerAcks
            .OrderBy(x => x.CreatedAtUtc)
            .Select(x => x.MessageId)
            .Take(500)
            .ToArrayAsync(cancellationToken);

        // Brokerowe ACKi przychodzą razem z message, a acknoledgement dodajemy tutaj
        var oAcksToSend = await context.Set<InboxMessageEntity>()
            .Where(x => x.Status == InboxStatus.Processed)
            .Where(x => x.AckedAtUtc == null)
            .OrderBy(x => x.ProcessedAtUtc)
            .Select(x => x.MessageId)
            .Take(200)
            .ToArrayAsync(cancellationToken);

        var request = new ExchangeRequest
        {
            Messages = outboxToSend,
            IAcks = iAcksToSend,
            OAcks = oAcksToSend
        };

        // Nothing is written to the database before this call, so if the transport throws, the
        // tick aborts and the same outbox, BrokerAck and inbox rows are picked again next time.
        var response = await transport.ExchangeAsync(request, cancellationToken);
        // Broker acks are applied before MarkSentAsync, so acknowledged messages get AckedAtUtc
        // set and are skipped by both the retry bump and the dead-letter move.
        await HandleOutboxAcksAsync(
            response.Acks, now, cancellationToken);

        // outbox oznacz
        var sentIds = request.Messages.Select(m => m.Id).ToArray();
        var ackedIds = response.Acks;

        // Example: sending A, B and C with Acks [B] leaves [A, C], and only those get their try
        // count raised and their next attempt pushed out.
        var unsent = sentIds.Except(ackedIds).ToArray();
        await outboxProcessor.MarkSentAsync(
            unsent,
            now,
            cancellationToken);

        // 3) insertujemy to co przyszło z brokera
        await InsertIntoInboxAsync(response.Messages, now, cancellationToken);

        // 3b) OAcki, których broker już nie odsyła, oznaczamy jako potwierdzone
        await ReconcileInboxAcksFromIncomingMessagesAsync(oAcksToSend, response.Messages, now, cancellationToken);
        await ReconcileBrokerAcksAsync(iAcksToSend, ackedIds, cancellationToken);

        logger.LogInformation(
            "[Messaging] ExchangeTick finished (outboxSent={OutSent}, sentIAcks={SentIAcks}, brokerAcks={BrokerAcks}, sentOAcks={SentOAcks}, messagesIn={In})",
            request.Messages.Length,
            request.IAcks.Length,
            response.Acks.Length,
            request.OAcks.Length,
            response.Messages.Length);
    }

    private async Task InsertIntoInboxAsync(
        DurableMessage[] incoming,
        DateTime now,
        CancellationToken ct)
    {
        var inbox = context.Set<InboxMessageEntity>();

        // incoming są unikalne w DTO, ale mogą powtórzyć się w Twoim
        // "pending retry" (jeśli broker wyśle dokładnie te same, co robiliśmy wcześniej)
        var ids = incoming.Select(m => m.Id).ToArray();
        // Ids already in the inbox are skipped, so a message the broker re-delivers while awaiting
        // our ack is not inserted twice. The reconcile step refreshes its LastSeenAtUtc instead.
        var existing = await inbox
            .Where(m => ids.Contains(m.MessageId))
            .Select(m => m.MessageId)
            .ToListAsync(ct);

        var toInsert = incoming
            .Where(m => !existing.Contains(m.Id))
            .Select(m => new InboxMessageEntity
            {
                MessageId = m.Id,
                CompanyId = m.CompanyId,
                Payload = m.Payload,
                Status = InboxStatus.Pending,
                AttemptCount = 0,
                CreatedAtUtc = now,
                LastSeenAtUtc = now,
                ProcessedAtUtc = null,
                LastError = null,
                AckedAtUtc = null
            })
            .ToList();

        await inbox.AddRangeAsync(toInsert, ct);
        await context.SaveChangesAsync(ct);
    }

    private async Task ReconcileInboxAcksFromIncomingMessagesAsync(
        Guid[] sentOAcks,
        DurableMessage[] incoming,
        DateTime now,
        CancellationToken ct)
    {
        if (sentOAcks.Length == 0) return;

        // The incoming ids are hashed once. Each sent OAck then falls into exactly one group:
        // still echoed, meaning the broker re-sent the message, or acked now, meaning it did not.
        var incomingIds = incoming.Select(m => m.Id).ToHashSet();
        var stillEchoed = sentOAcks.Intersect(incomingIds).ToArray();
        var ackedNow = sentOAcks.Where(id => !incomingIds.Contains(id)).ToArray();

        var inbox = context.Set<InboxMessageEntity>();

        if (stillEchoed.Length > 0)
        {
            // A re-sent message means the broker has not taken our ack yet, so only LastSeenAtUtc
            // moves. The row stays unacknowledged and its id is offered as an OAck again next
            // tick.
            await inbox
                .Where(x => stillEchoed.Contains(x.MessageId))
                .ExecuteUpdateAsync(upd => upd.SetProperty(x => x.LastSeenAtUtc, now), ct);
        }

        if (ackedNow.Length == 0) return;

        // The status and AckedAtUtc filters keep this idempotent. Example: OAcks [X, Y] with
        // incoming [Y] sets AckedAtUtc on X only.
        var ackedCount = await inbox
            .Where(x => ackedNow.Contains(x.MessageId)
                        && x.Status == InboxStatus.Processed
                        && x.AckedAtUtc == null)
            .ExecuteUpdateAsync(upd => upd
                    .SetProperty(x => x.AckedAtUtc, (DateTime?)now)
                    .SetProperty(x => x.LastSeenAtUtc, now),
                ct);

        if (ackedCount > 0)
            logger.LogDebug(
                "[Messaging] Reconciled inbox ack on {Count} message(s) no longer echoed by broker",
                ackedCount);
    }

    private async Task HandleOutboxAcksAsync(
        Guid[] echoedIAcksFromBroker,
        DateTime now,
        CancellationToken ct)
    {
        var brokerAcks = context.Set<Persistence.Messaging.BrokerAckEntity>();

        if (echoedIAcksFromBroker.Length == 0) return;

        // 1) oznaczamy outbox jako potwierdzony przez broker
        await context.Set<OutboxMessageEntity>()
            .Where(x => echoedIAcksFromBroker.Contains(x.MessageId))
            .ExecuteUpdateAsync(upd => upd.SetProperty(x => x.AckedAtUtc, (DateTime?)now), ct);

        // 2) zapisujemy BrokerAck, który odeślemy jako IAck
        var existing = await brokerAcks
            .Where(x => echoedIAcksFromBroker.Contains(x.MessageId))
            .Select(x => x.MessageId)
            .ToListAsync(ct);

        // Ids that already have a BrokerAck row are skipped, so a broker echoing the same outbox
        // id across several ticks yields only one row. That row keeps its original CreatedAtUtc
        // for the oldest-first ordering of IAcks.
        var toAdd = echoedIAcksFromBroker
            .Where(id => !existing.Contains(id))
            .Select(id => new Persistence.Messaging.BrokerAckEntity
            {
                MessageId = id,
                CreatedAtUtc = now
            })
            .ToList();

        await brokerAcks.AddRangeAsync(toAdd, ct);
        await context.SaveChangesAsync(ct);
    }

    private async Task ReconcileBrokerAcksAsync(
        Guid[] sentIAcks,
        Guid[] echoedIAcks,
        CancellationToken ct)
    {
        var brokerAcks = context.Set<Persistence.Messaging.BrokerAckEntity>();

        if (sentIAcks.Length == 0) return;

        var echoed = echoedIAcks ?? [];

        // jeśli po tym exchange broker już NIE echo'uje id -> ack został skonsumowany
        var completed = sentIAcks.Where(id => !echoed.Contains(id)).ToArray();

        // ExecuteDeleteAsync deletes directly in the database without loading rows, and the logged
        // count is what the database reports as removed.
        if (completed.Length > 0)
        {
            var removed = await brokerAcks
                .Where(x => completed.Contains(x.MessageId))
                .ExecuteDeleteAsync(ct);

            logger.LogInformation("[Messaging] Removed {Count} completed broker ACK(s)", removed);
        }
    }
}
