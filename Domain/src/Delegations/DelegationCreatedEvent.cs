using Domain.Abstractions;

namespace Domain.Delegations;

/// <summary>
/// Raised when a delegation is created.
/// </summary>
public sealed class DelegationCreatedEvent(Delegation delegation) : BaseEvent
{
    public Delegation Delegation { get; } = delegation;
}
