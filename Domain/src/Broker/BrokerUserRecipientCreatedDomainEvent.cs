/*
 * Domain event carrying a user id and a client Guid, both set at initialization.
 */
using Domain.Abstractions;

namespace Domain.Broker;

public sealed class BrokerUserRecipientCreatedDomainEvent : BaseEvent
{
    public string UserId { get; init; }
    public Guid ClientId { get; init; }
}
