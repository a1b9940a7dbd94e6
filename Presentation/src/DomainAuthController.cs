/*
 * Issues a session for users who sign in with either an Azure AD bearer token or domain
 * credentials, and checks domain credentials without signing in. The Azure path validates the
 * incoming token with settings read from configuration, picks an email from its claims and sends
 * it as a command. The domain path sends the posted command as it is. Both hand off to the
 * mediator. When a token comes back, they store it in a SESSION_TOKEN cookie and also return the
 * response body. All three endpoints are anonymous despite the class-level Authorize.
 */
using Application.CaApplication.Authentications.Command.AuthenticateAzureAd;
using Application.CaApplication.Authentications.Command.AuthenticateDomain;
using Application.CaApplication.Authentications.Command.ValidateDomainAuth;
using Application.CaWebAPI.Services;
using Application.Core.Configuration;
using Domain.Common;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using System.Security.Claims;

namespace Presentation.Controllers
{
    [Authorize]
    [Route("api/[controller]")]
    public class DomainAuthController : ControllerBase
    {
        private readonly ISender _mediator;
        private readonly Application.CaWebAPI.Services.IAzureAdTokenValidationService _azureAdTokenValidationService;
        private readonly IConfiguration _configuration;
        private readonly CookieOptions _cookieOptions;

        public DomainAuthController(
            ISender mediator,
            IOptions<CookieOptions> cookieOptions,
            Application.CaWebAPI.Services.IAzureAdTokenValidationService azureAdTokenValidationService,
            IConfiguration configuration)
        {
            _mediator = mediator;
            _azureAdTokenValidationService = azureAdTokenValidationService;
            _configuration = configuration;
            _cookieOptions = cookieOptions.Value;
        }

        [HttpPost("authenticate/azure")]
        [AllowAnonymous]
        public async Task<ActionResult<string>> AuthenticateAzureAd()
        {
            // Validate the Azure AD token of the current request
            var azureAdTokenAttribute = new Application.CaWebAPI.Services.AzureAdTokenAttribute(
                tenantId: _configuration["AzureAd:TenantId"],
                clientId: _configuration["AzureAd:ClientId"],
                audience: _configuration["AzureAd:Audience"],
                validateAudience: !Convert.ToBoolean(_configuration["AzureAd:DisableAudienceValidation"]),
                validateIssuer: !Convert.ToBoolean(_configuration["AzureAd:DisableIssuerValidation"]));
            // Convert.ToBoolean returns false for a missing key, so audience and issuer validation
            // stay on unless a Disable flag is set to true; a value other than true or false
            // throws a FormatException.
            var claimsPrincipal = await _azureAdTokenValidationService.GetClaimsPrincipalAsync(azureAdTokenAttribute);
            
            // When the service yields no principal, the request ends with 400 and no email lookup
            // happens.
            if (claimsPrincipal == null)
            {
                return BadRequest("claimsPrincipal is null");
            }
            
            // Extract email from token claims
            var email = GetUserEmailFromClaims(claimsPrincipal);
            
            if (string.IsNullOrWhiteSpace(email))
            {
                // The 400 lists the claim types that are present, so a missing email claim can be
                // diagnosed from the response.
                var claimTypes = string.Join(", ", claimsPrincipal.Claims.Select(c => c.Type));
                return BadRequest($"Unable to extract user email from token claims. Available claims: {claimTypes}");
            }

            var jsonDataResponse = await _mediator.Send(new AuthenticateAzureAdCommand(email));
            
            // A null or empty token stops the flow before any cookie is written. Otherwise the
            // cookie value is "Bearer " plus the token. Its expiry, HttpOnly, Secure and SameSite
            // come from the bound CookieOptions, whose SameSiteMode is cast to the ASP.NET enum.
            if (string.IsNullOrEmpty(jsonDataResponse.Token))
                return BadRequest("Authentication failed");

            // Save token to cookie
            HttpContext.Response.Cookies.Append("SESSION_TOKEN", "Bearer " + jsonDataResponse.Token, new Microsoft.AspNetCore.Http.CookieOptions
            {
                Expires = _cookieOptions.GetExpiresDate(),
                HttpOnly = _cookieOptions.HttpOnly,
                Secure = _cookieOptions.Secure,
                SameSite = (Microsoft.AspNetCore.Http.SameSiteMode)_cookieOptions.SameSiteMode
            });
            
            return Ok(jsonDataResponse);
        }

        [HttpPost("authenticate")]
        [AllowAnonymous]
        public async Task<ActionResult<string>> Authenticate([FromBody] AuthenticateDomainCommand command)
        {
            // The posted command goes to the mediator unchanged, then the same empty-token check
            // and cookie write as the Azure path follow.
            var jsonDataResponse = await _mediator.Send(command);
            
            if (string.IsNullOrEmpty(jsonDataResponse.Token))
                return BadRequest("Authentication failed");

            // Save token to cookie
            HttpContext.Response.Cookies.Append("SESSION_TOKEN", "Bearer " + jsonDataResponse.Token, new Microsoft.AspNetCore.Http.CookieOptions
            {
                Expires = _cookieOptions.GetExpiresDate(),
                HttpOnly = _cookieOptions.HttpOnly,
                Secure = _cookieOptions.Secure,
                SameSite = (Microsoft.AspNetCore.Http.SameSiteMode)_cookieOptions.SameSiteMode
            });
            
            return Ok(jsonDataResponse);
        }

        [HttpPost("validate")]
        [AllowAnonymous]
        public async Task<ActionResult<bool>> ValidateDomainAuth([FromBody] ValidateDomainAuthCommand request)
        {
            // Only isValid from the result is used; the response echoes Domain and Username from
            // the request.
            var (isValid, domain, username) = await _mediator.Send(request);
            return Ok(new { Domain = request.Domain, Username = request.Username, IsValid = isValid });
        }

        /// <summary>
        /// Extract user email from Azure token claims
        /// </summary>
        private string GetUserEmailFromClaims(ClaimsPrincipal claimsPrincipal)
        {
            // Try various claim types that might contain the email/username
            var claimTypes = new[]
            {
                "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/upn", // Standard for Azure AD
                "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress",
                "preferred_username",
                "email",
                "unique_name",
                "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name",
                "upn"
            };

            // Claim types are tried in array order, and only the first claim of each type is
            // checked, matched case-insensitively. The first value that contains "@" wins and is
            // lowercased. For example, a upn without "@" is skipped, and a later
            // preferred_username that has one is returned.
            foreach (var claimType in claimTypes)
            {
                var claim = claimsPrincipal.Claims.FirstOrDefault(x => 
                    x.Type.Equals(claimType, StringComparison.OrdinalIgnoreCase));
                
                if (claim != null && !string.IsNullOrWhiteSpace(claim.Value) && claim.Value.Contains("@"))
                    return claim.Value.ToLowerInvariant();
            }
            
            // A null here makes the Azure endpoint answer with 400.
            return null;
        }
    }
}
