/*
 * Picks up to batchSize durable messages as of a caller-supplied UTC time, then marks the given
 * ids as sent, again at a supplied time.
 */
using System.Threading;
using System.Threading.Tasks;
using Persistence.Messaging.Contracts;

namespace Application.Core.Messaging;

public interface IOutboxProcessor
{
    Task<DurableMessage[]> PickBatchAsync(DateTime nowUtc, int batchSize = 50, CancellationToken ct = default);
    Task MarkSentAsync(Guid[] messageIds, DateTime nowUtc, CancellationToken ct = default);
}
