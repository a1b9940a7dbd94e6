using Application.Abstractions;
using Application.CaApplication.Authentications.Command.Authenticate;
using Application.Core.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Authentications.Command.AuthenticateAzureAd;

/// <summary>
/// The Azure AD token has been checked by the caller; the user with that e-mail address is signed
/// in. An unknown address yields a response without a token.
/// </summary>
public class AuthenticateAzureAdCommandHandler : IRequestHandler<AuthenticateAzureAdCommand, JwtResponse>
{
    private readonly IAppDbContext _context;
    private readonly ISender _mediator;

    public AuthenticateAzureAdCommandHandler(IAppDbContext context, ISender mediator)
    {
        _context = context;
        _mediator = mediator;
    }

    public async Task<JwtResponse> Handle(AuthenticateAzureAdCommand request, CancellationToken cancellationToken)
    {
        var email = request.Email?.Trim().ToUpperInvariant();
        if (string.IsNullOrEmpty(email))
            return new JwtResponse();

        var userId = await _context.Users
            .Where(u => u.NormalizedEmail == email)
            .Select(u => u.Id)
            .FirstOrDefaultAsync(cancellationToken);
        if (userId is null)
            return new JwtResponse();

        return await _mediator.Send(new AuthenticateCommand(userId, "AzureAd"), cancellationToken) ?? new JwtResponse();
    }
}
