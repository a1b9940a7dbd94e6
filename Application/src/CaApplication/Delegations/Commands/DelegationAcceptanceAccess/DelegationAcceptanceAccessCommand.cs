/*
 * MediatR request carrying one integer id, which its handler answers with a bool.
 */
using MediatR;
namespace Application.CaApplication.Delegations.Commands.DelegationAcceptanceAccess;

public record DelegationAcceptanceAccessCommand(int Id) : IRequest<bool>;
