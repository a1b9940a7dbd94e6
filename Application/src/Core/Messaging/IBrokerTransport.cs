/*
 * Sends one exchange request to the broker and awaits its response, with an optional cancellation
 * token.
 */
using System.Threading;
using System.Threading.Tasks;
using Persistence.Messaging.Contracts;

namespace Application.Core.Messaging;

public interface IBrokerTransport
{
    Task<ExchangeResponse> ExchangeAsync(ExchangeRequest request, CancellationToken ct = default);
}
