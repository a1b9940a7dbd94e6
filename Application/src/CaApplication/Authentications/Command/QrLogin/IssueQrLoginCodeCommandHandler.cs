/*
 * Creates a short-lived login code for the current user and company and saves it in the shared
 * code store with a 90-second lifetime. It returns a custom-scheme URL carrying the code plus the
 * escaped API path, together with the computed expiry time. The exchange handler later consumes
 * the same store entry.
 */
using System.Security.Cryptography;
using System.Text;
using Application.Abstractions;
using Application.Core;
using Application.Core.Configuration;
using Domain.Abstractions;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;

namespace Application.CaApplication.Authentications.Command.QrLogin;

/// <summary>
/// Issues a fresh one-shot QR login code bound to the calling user
/// and active company. The desktop client renders the returned URL as
/// a QR — the target device redeems it via
/// <see cref="ExchangeQrLoginCodeCommand"/>.
/// </summary>
internal sealed class IssueQrLoginCodeCommandHandler
    : ICommandHandler<IssueQrLoginCodeCommand, IssueQrLoginCodeResult>
{
    private static readonly TimeSpan Ttl = TimeSpan.FromSeconds(90);

    private readonly ICurrentUserService _currentUser;
    private readonly IQrLoginCodeStore _store;
    private readonly IDateTime _dateTime;
    private readonly IOptions<BackgroundTaskOptions> _backgroundTaskOptions;
    private readonly ILogger<IssueQrLoginCodeCommandHandler> _logger;

    public IssueQrLoginCodeCommandHandler(
        ICurrentUserService currentUser,
        IQrLoginCodeStore store,
        IDateTime dateTime,
        IOptions<BackgroundTaskOptions> backgroundTaskOptions,
        ILogger<IssueQrLoginCodeCommandHandler> logger)
    {
        _currentUser = currentUser;
        _store = store;
        _dateTime = dateTime;
        _backgroundTaskOptions = backgroundTaskOptions;
        _logger = logger;
    }

    public Task<Result<IssueQrLoginCodeResult>> Handle(IssueQrLoginCodeCommand request, CancellationToken cancellationToken)
    {
        var identity = _currentUser.GetCompanyAndUserIdOrThrow();
        // 32 random bytes encode to 43 Base64Url characters with no padding, and that alphabet
        // needs no URL escaping, so the code goes into the query string as is.
        var code = Base64UrlEncoder.Encode(RandomNumberGenerator.GetBytes(32));
        _store.Store(code, new QrLoginCodeEntry(identity.UserId, identity.CompanyId), Ttl);

        // Expiry is computed from the clock separately from the store call, so it approximates the
        // store's deadline rather than reading it back.
        var expiresAt = _dateTime.Now.Add(Ttl);
        // A missing API path yields an empty server parameter rather than the text null.
        var apiPath = _backgroundTaskOptions.Value.EPracownikApiPath ?? string.Empty;
        var url = $"epracownik://qr-login?code={code}&server={Uri.EscapeDataString(apiPath)}";

        _logger.LogInformation("QR login code issued for {UserId} in company {CompanyId}", identity.UserId, identity.CompanyId);

        return Task.FromResult(Result.Success(new IssueQrLoginCodeResult(url, expiresAt)));
    }
}
