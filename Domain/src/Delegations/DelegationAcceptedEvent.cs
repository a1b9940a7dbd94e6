using Domain.Abstractions;

namespace Domain.Delegations;

/// <summary>
/// Raised when a delegation is accepted.
/// </summary>
public sealed class DelegationAcceptedEvent(Delegation delegation) : BaseEvent
{
    public Delegation Delegation { get; } = delegation;
}
