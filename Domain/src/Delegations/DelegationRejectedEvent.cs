using Domain.Abstractions;

namespace Domain.Delegations;

/// <summary>
/// Raised when a delegation is rejected.
/// </summary>
public sealed class DelegationRejectedEvent(Delegation delegation) : BaseEvent
{
    public Delegation Delegation { get; } = delegation;
}
