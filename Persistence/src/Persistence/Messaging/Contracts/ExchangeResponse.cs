/*
 * Reply with durable messages and one Acks Guid array, both empty unless set.
 */
namespace Persistence.Messaging.Contracts;

public sealed record ExchangeResponse
{
    public DurableMessage[] Messages { get; init; } = [];
    public Guid[] Acks { get; init; } = [];
}
