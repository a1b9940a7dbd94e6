using Application.Abstractions;
using Application.Core.Messaging;
using Persistence.Messaging.Outbox;

namespace Infrastructure.Messaging;

/// <summary>
/// Queues a payload for the broker: the next exchange tick sends it, until the broker acknowledges
/// it.
/// </summary>
public class OutboxWriter(IAppDbContext context) : IOutboxWriter
{
    public async Task<Guid> EnqueueAsync(Guid companyId, ePracownik.Messages.IPayload payload, DateTime? nowUtc = null, CancellationToken ct = default)
    {
        var now = nowUtc ?? DateTime.UtcNow;
        var message = new OutboxMessageEntity
        {
            MessageId = Guid.NewGuid(),
            CompanyId = companyId,
            Payload = MessagePayload.Write(payload),
            CreatedAtUtc = now,
            NextAttemptAtUtc = now,
            TryCount = 0
        };

        context.Set<OutboxMessageEntity>().Add(message);
        await context.SaveChangesAsync(ct);
        return message.MessageId;
    }
}
