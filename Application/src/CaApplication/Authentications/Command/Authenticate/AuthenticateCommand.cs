/*
 * MediatR command that carries a user id and provider name and expects a JwtResponse.
 */
using Application.Core.Helpers;
using MediatR;

namespace Application.CaApplication.Authentications.Command.Authenticate;

public record AuthenticateCommand(string UserId, string Provider) : IRequest<JwtResponse>;
