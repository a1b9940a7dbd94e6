/*
 * Logs a user in with domain credentials by chaining three mediator requests: validate the
 * credentials, map the validated domain and username to a stored user id, then issue a JWT for
 * that id under the "Windows" provider. Each failed step throws SepException with its own message
 * instead of returning a result.
 */
using Application.CaApplication.ApplicationUsers.Queries.GetDomainUserId;
using Application.CaApplication.Authentications.Command.Authenticate;
using Application.CaApplication.Authentications.Command.ValidateDomainAuth;
using Application.Core.Exceptions;
using Application.Core.Helpers;
using MediatR;

namespace Application.CaApplication.Authentications.Command.AuthenticateDomain;

public class AuthenticateDomainCommandHandler : IRequestHandler<AuthenticateDomainCommand, JwtResponse>
{
    private readonly ISender _mediator;

    public AuthenticateDomainCommandHandler(ISender mediator)
    {
        _mediator = mediator;
    }

    public async Task<JwtResponse> Handle(AuthenticateDomainCommand request, CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(new ValidateDomainAuthCommand(request.Domain, request.Username, request.Password), cancellationToken);
        if (!response.IsValid)
        {
            throw new SepException("Failed to verify domain user");
        }

        // Uses the domain and username returned by validation, not the request's, because an
        // email-style username is resolved there into its domain form.
        var userId = await _mediator.Send(new GetDomainUserIdQuery(response.Domain, response.Username), cancellationToken);
        if (userId == null)
        {
            throw new SepException("Domain user not found");
        }

        var result = await _mediator.Send(new AuthenticateCommand(userId, "Windows"), cancellationToken);
        if (result == null)
        {
            throw new SepException("Authentication failed");
        }

        return result;
    }
}
