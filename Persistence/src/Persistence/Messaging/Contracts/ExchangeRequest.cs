/*
 * Durable messages plus IAcks and OAcks Guid arrays, each empty unless set.
 */
namespace Persistence.Messaging.Contracts;

public sealed record ExchangeRequest
{
    public DurableMessage[] Messages { get; init; } = [];
    public Guid[] IAcks { get; init; } = [];
    public Guid[] OAcks { get; init; } = [];
}
