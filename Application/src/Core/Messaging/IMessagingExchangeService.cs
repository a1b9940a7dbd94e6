/*
 * Exposes a single cancellable tick that performs one round of message exchange.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Application.Core.Messaging;

public interface IMessagingExchangeService
{
    Task ExchangeTickAsync(CancellationToken cancellationToken = default);
}
