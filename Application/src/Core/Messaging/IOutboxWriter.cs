/*
 * Enqueues a payload for a company and returns its message id; nowUtc is optional.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Application.Core.Messaging;

public interface IOutboxWriter
{
    Task<Guid> EnqueueAsync(Guid companyId, ePracownik.Messages.IPayload payload, DateTime? nowUtc = null, CancellationToken ct = default);
}
