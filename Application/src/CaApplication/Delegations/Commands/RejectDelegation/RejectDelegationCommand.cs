using MediatR;

namespace Application.CaApplication.Delegations.Commands.RejectDelegation;

/// <summary>
/// Odrzuca wniosek o delegację.
/// </summary>
public record RejectDelegationCommand(
    int DelegationId,
    string? Note
) : IRequest;
