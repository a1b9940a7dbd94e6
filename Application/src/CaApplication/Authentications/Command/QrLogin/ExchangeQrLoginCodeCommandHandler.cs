/*
 * Turns a QR login code into a JWT. The code is taken from the code store and its bound user is
 * loaded and checked. Last-login dates are then written to the database and the user cache, and a
 * token is built for the company stored with the code. Each failure returns a Result with 401
 * rather than throwing. A missing user gets the same message as an unknown code, while a blocked
 * user gets a separate error code.
 */
using System.Net;
using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Helpers;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Domain.ApplicationModel;

namespace Application.CaApplication.Authentications.Command.QrLogin;

/// <summary>
/// Redeems a one-shot QR login code into a full ePracownik JWT. The
/// code is bound to the user + company captured at issue time, so the
/// JWT produced here carries the same identity as a normal password
/// login.
/// </summary>
internal sealed class ExchangeQrLoginCodeCommandHandler
    : ICommandHandler<ExchangeQrLoginCodeCommand, JwtResponse>
{
    private readonly IAppDbContext _context;
    private readonly IQrLoginCodeStore _store;
    private readonly ICache _userCache;
    private readonly IDateTime _dateTime;
    private readonly IJwtFactory _jwtFactory;
    private readonly ILogger<ExchangeQrLoginCodeCommandHandler> _logger;

    public ExchangeQrLoginCodeCommandHandler(
        IAppDbContext context,
        IQrLoginCodeStore store,
        ICache userCache,
        IDateTime dateTime,
        IJwtFactory jwtFactory,
        ILogger<ExchangeQrLoginCodeCommandHandler> logger)
    {
        _context = context;
        _store = store;
        _userCache = userCache;
        _dateTime = dateTime;
        _jwtFactory = jwtFactory;
        _logger = logger;
    }

    public async Task<Result<JwtResponse>> Handle(ExchangeQrLoginCodeCommand request, CancellationToken cancellationToken)
    {
        if (!_store.TryConsume(request.Code, out var entry))
        {
            // Either the code never existed or it has already been
            // redeemed (or expired). Single error path so an attacker
            // probing the QR can't tell the two apart.
            return Result<JwtResponse>.Failure("Invalid or expired QR code", HttpStatusCode.Unauthorized);
        }

        var user = await _context.Users.FirstOrDefaultAsync(u => u.Id == entry.UserId, cancellationToken);
        if (user is null)
        {
            return Result<JwtResponse>.Failure("Invalid or expired QR code", HttpStatusCode.Unauthorized);
        }

        if (user.Blocked)
        {
            return Result<JwtResponse>.Failure("0x00017", HttpStatusCode.Unauthorized);
        }

        // The database is saved before the cached user is touched, so if SaveChangesAsync throws,
        // the cache keeps its old dates.
        user.UpdateLastLoginDates(_dateTime.Now);
        await _context.SaveChangesAsync(cancellationToken);

        _userCache.FindUser(entry.UserId).UpdateLastLoginDates(_dateTime.Now);

        // The flag is true when any company the user belongs to has two-factor enabled, not only
        // the company bound to the code.
        var isTwoFactorEnabled = await TwoFactorAuthenticationEnabled(entry.UserId, cancellationToken);

        // The string array and role list are passed empty and the last flag false, so no roles are
        // supplied to the token from this path; only identity, company id and the two-factor flag
        // vary.
        var claimIdentity = _jwtFactory.GenerateClaimsIdentity(
            user.UserName,
            user.Id,
            Array.Empty<string>(),
            entry.CompanyId.ToString(),
            "ePracownik",
            new List<ApplicationRoleShort>(),
            isTwoFactorEnabled,
            false);

        var token = await _jwtFactory.GenerateEncodedToken(claimIdentity);

        _logger.LogInformation("QR login exchange succeeded for {UserId} in company {CompanyId}", entry.UserId, entry.CompanyId);

        return Result.Success(new JwtResponse
        {
            Token = token,
            Id = entry.UserId,
            Provider = "ePracownik",
            UserName = user.UserName,
            TwoFactorEnabled = isTwoFactorEnabled
        });
    }

    private async Task<bool> TwoFactorAuthenticationEnabled(string userId, CancellationToken cancellationToken)
    {
        // Projects just the company id and its two-factor setting for each membership; a user with
        // no memberships yields an empty list and so false.
        var companyUsers = await _context.ApplicationUserCompany
            .Where(x => x.ApplicationUserId == userId)
            .Select(x => new { x.CompanyId, x.Company.TwoFactorAuthentication })
            .ToListAsync(cancellationToken);

        return companyUsers.Any(x => x.TwoFactorAuthentication);
    }
}
