using Domain.Abstractions;

namespace Domain.Delegations;

/// <summary>
/// Raised when a delegation is cancelled.
/// </summary>
public sealed class DelegationCanceledEvent(Delegation delegation) : BaseEvent
{
    public Delegation Delegation { get; } = delegation;
}
