/*
 * Builds the tenant's v2.0 authority from the configured instance on every call and fetches its
 * discovery document and signing keys. It then checks the header's token with signature and
 * lifetime always validated, and with the issuer and audience checks switched by the attribute.
 */
using System.Security.Claims;
using Application.CaWebAPI.Services;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Protocols;
using Microsoft.IdentityModel.Protocols.OpenIdConnect;
using Microsoft.IdentityModel.Tokens;

namespace Infrastructure.Services.Auth;

/// <summary>
/// Validates the bearer token of the current request against the signing keys that the tenant's
/// OpenID configuration publishes. The sign-in host is AzureAd:Instance (Microsoft's when unset).
/// Returns null when the request has no bearer token or the token does not validate.
/// </summary>
internal sealed class AzureAdTokenValidationService : IAzureAdTokenValidationService
{
    private const string DefaultInstance = "https://login.microsoftonline.com/";

    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly string _instance;

    public AzureAdTokenValidationService(IHttpContextAccessor httpContextAccessor, IConfiguration configuration)
    {
        _httpContextAccessor = httpContextAccessor;
        // Read once at construction, so this instance keeps the host it started with.
        _instance = configuration["AzureAd:Instance"] ?? DefaultInstance;
    }

    public async Task<ClaimsPrincipal> GetClaimsPrincipalAsync(AzureAdTokenAttribute azureAdData)
    {
        var header = _httpContextAccessor.HttpContext?.Request.Headers.Authorization.ToString();
        // The scheme check ignores case, so a lowercase bearer prefix also passes.
        if (string.IsNullOrEmpty(header) || !header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            return null;

        // TrimEnd leaves a single slash, so an instance with or without a trailing slash gives
        // instance/tenant/v2.0.
        var authority = $"{_instance.TrimEnd('/')}/{azureAdData.TenantId}/v2.0";
        // A new manager is created on each call, so the discovery document and keys are downloaded
        // for every validation. HTTPS is required only when the authority itself starts with
        // https.
        var configurationManager = new ConfigurationManager<OpenIdConnectConfiguration>(
            $"{authority}/.well-known/openid-configuration", new OpenIdConnectConfigurationRetriever(),
            new HttpDocumentRetriever { RequireHttps = authority.StartsWith("https") });
        var openIdConfiguration = await configurationManager.GetConfigurationAsync(CancellationToken.None);

        // The token is the header after the seven-character prefix, trimmed. The audiences are
        // Audience and ClientId, with empty ones dropped.
        var result = await new JsonWebTokenHandler().ValidateTokenAsync(header["Bearer ".Length..].Trim(), new TokenValidationParameters
        {
            ValidateIssuer = azureAdData.ValidateIssuer,
            ValidIssuer = openIdConfiguration.Issuer,
            ValidateAudience = azureAdData.ValidateAudience,
            ValidAudiences = new[] { azureAdData.Audience, azureAdData.ClientId }.Where(a => !string.IsNullOrEmpty(a)),
            IssuerSigningKeys = openIdConfiguration.SigningKeys,
            ValidateLifetime = true
        });

        return result.IsValid ? new ClaimsPrincipal(result.ClaimsIdentity) : null;
    }
}
