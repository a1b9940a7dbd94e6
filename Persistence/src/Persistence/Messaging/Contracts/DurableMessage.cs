/*
 * Carries the same two ids as BrokerMessage, but holds the payload as a string.
 */
using Broker.Messages;

namespace Persistence.Messaging.Contracts;

public sealed record DurableMessage
{
    public required Guid Id { get; init; }
    public required Guid CompanyId { get; init; }
    public required string Payload { get; init; }
}
