/*
 * Processes inbox messages in batches of fifty by default, with cancellation.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Application.Core.Messaging;

public interface IInboxProcessor
{
    Task ProcessBatchAsync(int batchSize = 50, CancellationToken ct = default);
}
