/*
 * Manages the outgoing message table. PickBatchAsync reads due, unacknowledged rows oldest first
 * without tracking them, and MarkSentAsync handles rows sent but not yet acknowledged. Each such
 * row either gets its try count raised and a new attempt time 10 seconds later, or, once its
 * attempts are used up, is copied into the dead-letter table and deleted from the outbox.
 */
using Application.Abstractions;
using Application.Core.Messaging;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Persistence;
using Persistence.Messaging;
using Persistence.Messaging.Contracts;
using Persistence.Messaging.Outbox;

namespace Infrastructure.Messaging;

public class OutboxProcessor(
    IAppDbContext context,
    ILogger<OutboxProcessor> logger)
    : IOutboxProcessor
{
    /// <summary>
    /// Maximum delivery attempts per outbox message before it is moved to
    /// <c>DeadLetterOutboxMessages</c> so stuck messages do not block the queue forever.
    /// </summary>
    private const int MaxDeliveryAttempts = 5;

    public async Task<DurableMessage[]> PickBatchAsync(
        DateTime nowUtc,
        int batchSize = 50,
        CancellationToken ct = default)
    {
        // A row becomes due when NextAttemptAtUtc is at or before now, and acked rows are never
        // picked. Ordering happens before Take, so a batch of 50 holds the oldest due rows.
        var toSend = await context.Set<OutboxMessageEntity>()
            .AsNoTracking()
            .Where(x => x.AckedAtUtc == null)
            .Where(x => x.NextAttemptAtUtc <= nowUtc)
            .OrderBy(x => x.CreatedAtUtc)
            .Select(x => new DurableMessage
            {
                Id = x.MessageId,
                CompanyId = x.CompanyId,
                Payload = x.Payload
            })
            .Take(batchSize)
            .ToArrayAsync(ct);

        // An empty pick returns before logging, so the debug line appears only when there is work.
        if (toSend.Length == 0)
            return [];

        logger.LogDebug("[Messaging] OutboxProcessor picked {Count} message(s)", toSend.Length);
        return toSend;
    }

    public async Task MarkSentAsync(Guid[] messageIds, DateTime nowUtc, CancellationToken ct = default)
    {
        var outbox = context.Set<OutboxMessageEntity>();

        var sentRows = await outbox
            .Where(x => messageIds.Contains(x.MessageId))
            .Where(x => x.AckedAtUtc == null)
            .Select(x => new
            {
                x.MessageId,
                x.CompanyId,
                x.Payload,
                x.CreatedAtUtc,
                x.TryCount
            })
            .ToListAsync(ct);

        // Example with the limit of 5: a row at TryCount 3 becomes 4 and is retried 10 seconds
        // later. When it is reported unsent again, 4 + 1 reaches 5, and it is dead-lettered with
        // AttemptCount 5.
        var rowsToDeadLetter = sentRows
            .Where(x => x.TryCount + 1 >= MaxDeliveryAttempts)
            .ToList();

        var retryIds = sentRows
            .Where(x => x.TryCount + 1 < MaxDeliveryAttempts)
            .Select(x => x.MessageId)
            .ToArray();

        // The increment is done in SQL from the stored value, and LastError is cleared on every
        // retry.
        var messagesToBeSent = await outbox
            .Where(x => retryIds.Contains(x.MessageId))
            .ExecuteUpdateAsync(upd => upd
                    .SetProperty(x => x.TryCount, x => x.TryCount + 1)
                    .SetProperty(x => x.LastError, (string?)null)
                    .SetProperty(x => x.NextAttemptAtUtc, nowUtc.AddSeconds(10)),
                ct);

        if (messagesToBeSent > 0)
            logger.LogDebug("[Messaging] Marked {Count} outbox message(s) as sent (awaiting broker ACK)", messagesToBeSent);

        // Move messages with exhausted retry attempts to the dead-letter table.
        if (rowsToDeadLetter.Count == 0)
            return;

        var dlqSet = context.Set<DeadLetterOutboxMessageEntity>();

        var deadLetterIds = rowsToDeadLetter.Select(x => x.MessageId).ToArray();
        // Ids that are already dead-lettered are skipped, so a rerun after the insert succeeded
        // but the delete did not adds no duplicate rows.
        var existingDeadLetters = await dlqSet
            .Where(x => deadLetterIds.Contains(x.MessageId))
            .Select(x => x.MessageId)
            .ToListAsync(ct);

        var entitiesToInsert = rowsToDeadLetter
            .Where(x => !existingDeadLetters.Contains(x.MessageId))
            .Select(x => new DeadLetterOutboxMessageEntity
            {
                MessageId = x.MessageId,
                CompanyId = x.CompanyId,
                Payload = x.Payload,
                AttemptCount = x.TryCount + 1,
                CreatedAtUtc = x.CreatedAtUtc,
                DeadLetteredAtUtc = nowUtc,
                LastError = "Max delivery attempts reached without broker ACK."
            })
            .ToArray();

        await dlqSet.AddRangeAsync(entitiesToInsert, ct);
        await context.SaveChangesAsync(ct);

        // Outbox rows are deleted only after the dead-letter copies are saved, so a failure
        // between the two steps leaves the message in the outbox rather than losing it.
        var removed = await outbox
            .Where(x => deadLetterIds.Contains(x.MessageId))
            .ExecuteDeleteAsync(ct);

        logger.LogWarning(
            "[Messaging] Dead-lettered {Count} outbox message(s) after {Max} failed delivery attempts",
            removed,
            MaxDeliveryAttempts);
    }
}
