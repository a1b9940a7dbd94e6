/*
 * MediatR command that carries only an email and expects a JwtResponse in reply.
 */
using Application.Core.Helpers;
using MediatR;

namespace Application.CaApplication.Authentications.Command.AuthenticateAzureAd;

public record AuthenticateAzureAdCommand(string Email) : IRequest<JwtResponse>;
