using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Helpers;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Domain.ApplicationModel;

namespace Application.CaApplication.Authentications.Command.Authenticate;

/// <summary>
/// Signs in a user already identified by an outside provider: the token carries no company and no
/// permissions yet, as with the other outside sign-ins; the company is chosen afterwards. Returns
/// null for an unknown user; a blocked user is refused.
/// </summary>
public class AuthenticateCommandHandler : IRequestHandler<AuthenticateCommand, JwtResponse>
{
    private readonly IAppDbContext _context;
    private readonly ICache _cache;
    private readonly IJwtFactory _jwtFactory;

    public AuthenticateCommandHandler(IAppDbContext context, ICache cache, IJwtFactory jwtFactory)
    {
        _context = context;
        _cache = cache;
        _jwtFactory = jwtFactory;
    }

    public async Task<JwtResponse> Handle(AuthenticateCommand request, CancellationToken cancellationToken)
    {
        var user = await _context.Users.FirstOrDefaultAsync(u => u.Id == request.UserId, cancellationToken);
        if (user is null)
            return null;

        if (user.Blocked)
            throw new SepException("0x00017");

        var twoFactorEnabled = await _context.ApplicationUserCompany
            .Where(x => x.ApplicationUserId == user.Id)
            .AnyAsync(x => x.Company.TwoFactorAuthentication, cancellationToken);

        user.UpdateLastLoginDates();
        await _context.SaveChangesAsync(cancellationToken);
        _cache.FindUser(user.Id)?.UpdateLastLoginDates();

        var identity = _jwtFactory.GenerateClaimsIdentity(user.UserName, user.Id, Array.Empty<string>(), string.Empty,
            request.Provider, new List<ApplicationRoleShort>(), twoFactorEnabled, false);

        return new JwtResponse
        {
            Id = user.Id,
            Token = await _jwtFactory.GenerateEncodedToken(identity),
            UserName = user.UserName,
            Provider = request.Provider,
            TwoFactorEnabled = twoFactorEnabled
        };
    }
}
