using Domain.Abstractions;

namespace Domain.Delegations;

/// <summary>
/// Raised when a delegation is sent back to its owner, with the note given.
/// </summary>
public sealed class DelegationReturnedEvent(Delegation delegation, string? note) : BaseEvent
{
    public Delegation Delegation { get; } = delegation;
    public string? Note { get; } = note;
}
