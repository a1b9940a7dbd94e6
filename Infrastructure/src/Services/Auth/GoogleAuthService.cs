/*
 * Builds a Google authorization-code flow for one company from the OAuth client credentials and
 * scope stored on its record, with tokens kept in a DbDataStore keyed by the company id.
 * AuthorizeAsync and CompleteAsync both go through CreateFlow: the first loads or refreshes the
 * stored token and logs a consent address when none exists, the second is called from the callback
 * and stores the token exchanged for the returned code.
 */
using Application.Abstractions;
using Application.Core.Configuration;
using Application.Core.Service.Google;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Flows;
using Google.Apis.Auth.OAuth2.Responses;
using Infrastructure.Google;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Infrastructure.Services.Auth;

/// <summary>
/// Google OAuth2 authorization-code flow for a company's Gmail sender. Tokens are kept on the
/// company record through DbDataStore; the flow's state carries the company id so the callback
/// knows whose token it completes.
/// </summary>
internal sealed class GoogleAuthService : IGoogleAuthService
{
    private const string GmailScope = "https://mail.google.com/";
    /// <summary>
    /// Joined to the API base path by plain concatenation, so the configured path must end with a
    /// slash; AuthorizeAsync and CompleteAsync both use this same redirect address.
    /// </summary>
    private const string CallbackPath = "api/Auth/google-oauth-callback";

    private readonly IAppDbContext _context;
    private readonly BackgroundTaskOptions _options;
    private readonly ILogger<GoogleAuthService> _logger;

    public GoogleAuthService(IAppDbContext context, IOptions<BackgroundTaskOptions> options, ILogger<GoogleAuthService> logger)
    {
        _context = context;
        _options = options.Value;
        _logger = logger;
    }

    private string RedirectUri => _options.EPracownikApiPath + CallbackPath;

    /// <summary>
    /// Returns the stored token, refreshed when it has expired. With no token stored yet it logs
    /// the address at which an administrator grants access, and returns null.
    /// </summary>
    public async Task<TokenResponse> AuthorizeAsync(RequestIdentity requestIdentity, bool clearFirst = false)
    {
        var companyId = requestIdentity.CompanyId;
        var flow = await CreateFlow(companyId);
        // Clearing the store before the load means a stored token is not reused and the consent
        // address is logged instead.
        if (clearFirst)
            await flow.DataStore.ClearAsync();

        // The company id string is the token key, the same key CompleteAsync stores the exchanged
        // token under.
        var token = await flow.LoadTokenAsync(companyId.ToString(), CancellationToken.None);
        if (token is null)
        {
            var request = flow.CreateAuthorizationCodeRequest(RedirectUri);
            request.State = companyId.ToString();
            _logger.LogWarning("Google account of company {CompanyId} is not authorized; grant access at {Url}", companyId, request.Build());
            return null;
        }

        // A stale token without a refresh token is returned unchanged.
        if (token.IsStale && token.RefreshToken is not null)
            token = await flow.RefreshTokenAsync(companyId.ToString(), token.RefreshToken, CancellationToken.None);

        return token;
    }

    public async Task CompleteAsync(GoogleAuthFlowResponse response)
    {
        // Guid.Parse throws when the state is not a Guid, so a callback without the state set in
        // AuthorizeAsync fails before any lookup.
        var companyId = Guid.Parse(response.State);
        var flow = await CreateFlow(companyId);
        await flow.ExchangeCodeForTokenAsync(companyId.ToString(), response.Code, RedirectUri, CancellationToken.None);
    }

    private async Task<GoogleAuthorizationCodeFlow> CreateFlow(Guid companyId)
    {
        var company = await _context.Companies.AsNoTracking().FirstOrDefaultAsync(c => c.Id == companyId)
                      ?? throw new InvalidOperationException("Company not found.");
        // A company without its own scope falls back to GmailScope; Prompt "consent" asks Google
        // to show the consent screen on every authorization.
        return new GoogleAuthorizationCodeFlow(new GoogleAuthorizationCodeFlow.Initializer
        {
            ClientSecrets = new ClientSecrets
            {
                ClientId = company.EmailOAuthClientId,
                ClientSecret = company.GetEmailOAuthSecret()
            },
            Scopes = [string.IsNullOrWhiteSpace(company.EmailOAuthScope) ? GmailScope : company.EmailOAuthScope],
            DataStore = new DbDataStore(companyId, _context),
            Prompt = "consent"
        });
    }
}
