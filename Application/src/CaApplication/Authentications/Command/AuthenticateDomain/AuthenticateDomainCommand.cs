/*
 * Carries a domain, username and password as a MediatR request whose handler returns a
 * JwtResponse.
 */
using Application.CaApplication.Common.Interfaces;
using Application.Core.Helpers;
using MediatR;

namespace Application.CaApplication.Authentications.Command.AuthenticateDomain;

public record AuthenticateDomainCommand(
    string Domain,
    string Username,
    string Password) : IRequest<JwtResponse>, ISecureLoggingBehaviour;
