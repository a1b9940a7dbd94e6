using Domain.Abstractions;

namespace Domain.Delegations;

/// <summary>
/// Raised when a delegation waits for acceptance by a person or a role.
/// </summary>
public sealed class DelegationWaitedForAcceptEvent(Delegation delegation, string? acceptancePersonId, int? acceptanceRoleId) : BaseEvent
{
    public Delegation Delegation { get; } = delegation;
    public string? AcceptancePersonId { get; } = acceptancePersonId;
    public int? AcceptanceRoleId { get; } = acceptanceRoleId;
}
