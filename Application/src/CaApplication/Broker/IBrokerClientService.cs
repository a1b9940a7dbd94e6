/*
 * Declares a broker client: registering, receiving a news message, putting a stored news item into
 * users' inboxes, and sending messages to active users.
 */
using Domain.Common;

namespace Application.CaApplication.Broker;

public interface IBrokerClientService
{
    Task<Result> RegisterAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Failures are returned as Result values, not thrown.
    /// </summary>
    Task<Result> ReceiveMessage(BrokerNewsMessage message, CancellationToken cancellationToken = default);
    Task<Result> AddBrokerNewsToUsersInbox(int brokerNewsId, CancellationToken cancellationToken = default);
    Task SendMessagesToActiveUsersAsync(CancellationToken cancellationToken = default);
}
