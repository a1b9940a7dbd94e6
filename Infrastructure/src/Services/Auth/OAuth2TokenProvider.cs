/*
 * Hands out mail access tokens per company, cached in memory under a key of company and region. On
 * a miss it loads the company and either takes a token from the Google authorization service or
 * posts a client-credentials form to the company's token address. It then caches the token for its
 * reported lifetime less one minute. The region only separates cache entries; it does not change
 * how the token is obtained.
 */
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using Application.Abstractions;
using Application.Core;
using Application.Core.Service.Google;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;

namespace Infrastructure.Services.Auth;

/// <summary>
/// Access tokens for the company's mail account: a Google sender gets the token stored by the
/// Google authorization flow; any other sender gets a client-credentials token from the company's
/// OAuth2 token address (EmailOAuthAddress) with its client id, secret and scope.
/// </summary>
internal sealed class OAuth2TokenProvider : IOAuth2TokenProvider
{
    private const string DefaultScope = "https://graph.microsoft.com/.default";

    private readonly IAppDbContext _context;
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly IGoogleAuthService _googleAuthService;
    private readonly IMemoryCache _cache;

    public OAuth2TokenProvider(IAppDbContext context, IHttpClientFactory httpClientFactory, IGoogleAuthService googleAuthService, IMemoryCache cache)
    {
        _context = context;
        _httpClientFactory = httpClientFactory;
        _googleAuthService = googleAuthService;
        _cache = cache;
    }

    public async Task<string> GetAccessTokenForCompany(Guid companyId, OAuth2Region region, bool disableCaching = false)
    {
        var key = $"oauth2-token:{companyId}:{region}";
        // disableCaching skips both this lookup and the store below, so every such call goes to
        // the token source.
        if (!disableCaching && _cache.TryGetValue(key, out string cached))
            return cached;

        // Read without tracking; a missing company throws instead of returning a token.
        var company = await _context.Companies.AsNoTracking().FirstOrDefaultAsync(c => c.Id == companyId)
                      ?? throw new InvalidOperationException("Company not found.");

        string token;
        TimeSpan lifetime;
        // The sender name must be exactly google; any other value, including a different case,
        // takes the client-credentials branch.
        if (company.EmailSenderName == "google")
        {
            var response = await _googleAuthService.AuthorizeAsync(new RequestIdentity(companyId, null))
                           ?? throw new InvalidOperationException("The company's Google account is not authorized.");
            token = response.AccessToken;
            // A missing expiry gives a zero lifetime, so the token is returned but not cached.
            lifetime = TimeSpan.FromSeconds(response.ExpiresInSeconds ?? 0);
        }
        else
        {
            var client = _httpClientFactory.CreateClient();
            var answer = await client.PostAsync(company.EmailOAuthAddress, new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = "client_credentials",
                ["client_id"] = company.EmailOAuthClientId,
                ["client_secret"] = company.GetEmailOAuthSecret(),
                ["scope"] = string.IsNullOrWhiteSpace(company.EmailOAuthScope) ? DefaultScope : company.EmailOAuthScope
            }));
            // A non-success status throws HttpRequestException, and nothing is cached.
            answer.EnsureSuccessStatusCode();
            var response = await answer.Content.ReadFromJsonAsync<ClientCredentialsResponse>();
            token = response.AccessToken;
            // For example, an expires_in of 3600 is cached for 59 minutes; a lifetime of one
            // minute or less is never cached.
            lifetime = TimeSpan.FromSeconds(response.ExpiresIn);
        }

        // Kept a minute shorter than the token lives, so a cached token is never sent expired.
        if (!disableCaching && lifetime > TimeSpan.FromMinutes(1))
            _cache.Set(key, token, lifetime - TimeSpan.FromMinutes(1));

        return token;
    }

    private sealed class ClientCredentialsResponse
    {
        [JsonPropertyName("access_token")] public string AccessToken { get; set; }
        [JsonPropertyName("expires_in")] public int ExpiresIn { get; set; }
    }
}
