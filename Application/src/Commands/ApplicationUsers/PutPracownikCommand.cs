/*
 * Parameterless MediatR command answered with a PutApplicationUserResponse.
 */
using MediatR;

namespace Application.Commands.ApplicationUsers;

public sealed record PutPracownikCommand : IRequest<PutApplicationUserResponse>;
