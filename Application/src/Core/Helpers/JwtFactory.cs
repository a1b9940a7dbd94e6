/*
 * Builds a user's claims identity and turns it into a signed and encrypted JWT.
 * GenerateClaimsIdentity (or GenerateEmptyClaimsIdentity) creates the id, two-factor, company,
 * provider, role and admin claims. GenerateEncodedToken then copies a filtered subset of those
 * claims into the token. Issuer settings come from JwtIssuerOptions, which are validated once in
 * the constructor, while the signing and encryption keys are read from ApplicationConfiguration.
 */
using Microsoft.Extensions.Options;
using Application.Core.Authorization;
using Application.Core.Configuration;
using Domain.Common;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;
using Microsoft.IdentityModel.Tokens;
using Domain.ApplicationModel;

namespace Application.Core.Helpers;

/// <summary>
/// Generates Jwt token.
/// </summary>
public class JwtFactory : IJwtFactory
{
    /// <summary>
    /// Options value captured at construction; GenerateEncodedToken overwrites IssuedAt and
    /// NotBefore on it during each call, and those values remain on this instance afterwards.
    /// </summary>
    private readonly JwtIssuerOptions _jwtOptions;

    // The JWT factory.
    public JwtFactory(IOptions<JwtIssuerOptions> jwtOptions)
    {
        _jwtOptions = jwtOptions.Value;
        ThrowIfInvalidOptions(_jwtOptions);
    }
    /// <summary>
    /// Generates an encoded Jwt token.
    /// </summary>
    /// <param name="identity">The claims identity.</param>
    /// <returns>Returns encoded Jwt token.</returns>
    public async Task<string> GenerateEncodedToken(ClaimsIdentity identity)
    {
        // Base claims for every token: a jti from the asynchronous JtiGenerator, iat as whole Unix
        // seconds typed Integer64, and the identity's id claim.
        var claims = new List<Claim>
            {
                new (JwtRegisteredClaimNames.Jti, await _jwtOptions.JtiGenerator()),
                new (JwtRegisteredClaimNames.Iat, 
                    ToUnixEpochDate(_jwtOptions.IssuedAt).ToString(), ClaimValueTypes.Integer64),
                identity.FindFirst("id"),
            };

        var claimsroles = new List<Claim>(claims);
        // A role claim is kept only if its value is at most five characters: "ADMIN" passes, while
        // "MANAGER" is left out.
        foreach (var rol in identity.FindAll("rol"))
            if (rol.Value.Length <= 5)
                claimsroles.Add(rol);

        var adminClaim = identity.FindFirst("admin");
        if (adminClaim != null)
        {
            claimsroles.Add(adminClaim);
        }

        try
        {
            var claimCompanyId = identity.FindFirst("companyId");
            claimsroles.Add(claimCompanyId);
        }
        catch (Exception e)
        {
        }

        try
        {
            var claimTfa = identity.FindFirst("tfa");
            claimsroles.Add(claimTfa);
        }
        catch (Exception e)
        {
        }

        try
        {
            var claimTfaVal = identity.FindFirst("tfaVal");
            claimsroles.Add(claimTfaVal);
        }
        catch (Exception e)
        {
        }

        try
        {
            var claimProvider = identity.FindFirst("provider");
            claimsroles.Add(claimProvider);
        }
        catch (Exception e)
        {
        }

        _jwtOptions.IssuedAt = DateTime.UtcNow;
        _jwtOptions.NotBefore = DateTime.UtcNow;

        // Signing uses ApplicationConfiguration.SecretKey with HMAC-SHA256, not
        // _jwtOptions.SigningCredentials. JwtSecret wraps the content key with AES-128 key wrap,
        // which needs a 128-bit key, so it must encode to 16 ASCII bytes.
        var key = new SymmetricSecurityKey(Encoding.ASCII.GetBytes(ApplicationConfiguration.SecretKey));
        var keySecret = new SymmetricSecurityKey(Encoding.ASCII.GetBytes(ApplicationConfiguration.JwtSecret));

        var signingCredentials = new SigningCredentials(key, SecurityAlgorithms.HmacSha256);
        var encryptingCredentials =
            new EncryptingCredentials(keySecret, SecurityAlgorithms.Aes128KW, SecurityAlgorithms.Aes128CbcHmacSha256);

        var handler = new JwtSecurityTokenHandler();

        // Because encrypting credentials are passed, the handler signs the token and then wraps it
        // as a JWE, so WriteToken returns the five-part compact encrypted form.
        var jwt = handler.CreateJwtSecurityToken(_jwtOptions.Issuer, _jwtOptions.Audience,
            new ClaimsIdentity(claimsroles),
            _jwtOptions.NotBefore,
            _jwtOptions.Expiration,
            _jwtOptions.IssuedAt,
            signingCredentials, encryptingCredentials
        );

        var encodedJwt = new JwtSecurityTokenHandler().WriteToken(jwt);
        return encodedJwt;
    }

    /// <summary>
    /// Uses the id as the user name as well, with no permissions, roles or company, both two-factor
    /// flags false, and the provider claim only if the provider is not blank.
    /// </summary>
    public ClaimsIdentity GenerateEmptyClaimsIdentity(string id, string provider)
    {
        return GenerateClaimsIdentity(id, id, new string[] { }, string.Empty, provider, new List<ApplicationRoleShort>(), false, false);
    }

    /// <summary>
    /// Authentication type is "Token". tfa and tfaVal hold "True" or "False", companyId and
    /// provider are skipped when blank, each permission becomes a rol claim through
    /// AuthRoles.FindRoleKey, and admin is added when any role's Shortcut is exactly "admin".
    /// </summary>
    public ClaimsIdentity GenerateClaimsIdentity(string userName, string id, string[] perms, string companyId, string provider, 
        IEnumerable<ApplicationRoleShort> roles, bool twoFactorEnabled, bool twoFactorValidated)
    {
        var claims = new ClaimsIdentity(new GenericIdentity(userName, "Token"),
                                            new[]
                                            {
                                                new Claim("id", id)
                                            });

        claims.AddClaim(new Claim("tfa", twoFactorEnabled.ToString()));
        claims.AddClaim(new Claim("tfaVal", twoFactorValidated.ToString()));
        if (!string.IsNullOrWhiteSpace(companyId)) claims.AddClaim(new Claim("companyId", companyId));
        if (!string.IsNullOrWhiteSpace(provider)) claims.AddClaim(new Claim("provider", provider));

        foreach (var perm in perms)
            claims.AddClaim(new Claim("rol", AuthRoles.FindRoleKey(perm)));

        if (roles.Any(r=>r.Shortcut == "admin"))
        {
            claims.AddClaim(new Claim("admin", "admin"));
        }

        return claims;
    }


    /// <returns>Returns date converted to seconds since Unix epoch (Jan 1, 1970, midnight UTC).</returns>
    private static long ToUnixEpochDate(DateTime date)
        => (long)Math.Round((date.ToUniversalTime() -
                             new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero))
                            .TotalSeconds);

    /// <summary>
    /// Runs from the constructor, so null options, a zero or negative ValidFor, or a missing
    /// SigningCredentials or JtiGenerator prevents the factory from being created.
    /// </summary>
    private static void ThrowIfInvalidOptions(JwtIssuerOptions options)
    {
        if (options == null) throw new ArgumentNullException(nameof(options));

        if (options.ValidFor <= TimeSpan.Zero)
        {
            throw new ArgumentException("Must be a non-zero TimeSpan.", nameof(JwtIssuerOptions.ValidFor));
        }


        if (options.SigningCredentials == null)
        {
            throw new ArgumentNullException(nameof(JwtIssuerOptions.SigningCredentials));
        }

        if (options.JtiGenerator == null)
        {
            throw new ArgumentNullException(nameof(JwtIssuerOptions.JtiGenerator));
        }
    }   
}
