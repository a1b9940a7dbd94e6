/*
 * Record pairing a message id and company id with a typed IPayload.
 */
using Broker.Messages;

namespace Persistence.Messaging.Contracts;

public record BrokerMessage
{
    public required Guid Id { get; init; }
    public required Guid CompanyId { get; init; }
    public required IPayload Payload { get; init; }
}
