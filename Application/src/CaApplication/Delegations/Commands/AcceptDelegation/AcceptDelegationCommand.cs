/*
 * MediatR command carrying a delegation id, a final-acceptance flag and a note; its handler
 * returns no value.
 */
using MediatR;
namespace Application.CaApplication.Delegations.Commands.AcceptDelegation;

public record AcceptDelegationCommand(int DelegationId, bool FinalAcceptance, string Note) : IRequest;
