/*
 * Values for issuing a JWT. NotBefore and IssuedAt are set once, when the options object is built,
 * not per token.
 */
using System;
using System.Threading.Tasks;
using Microsoft.IdentityModel.Tokens;

namespace Application.Core.Configuration;

public class JwtIssuerOptions
{
    public string Issuer { get; set; }

    public string Subject { get; set; }

    public string Audience { get; set; }

    /// <summary>
    /// For example, if IssuedAt is 12:00 UTC and ValidFor is 30 minutes, Expiration is 12:30 UTC.
    /// </summary>
    public DateTime Expiration => IssuedAt.Add(ValidFor);

    /// <summary>
    /// Each invocation returns a fresh GUID string.
    /// </summary>
    public Func<Task<string>> JtiGenerator =>
        () => Task.FromResult(Guid.NewGuid().ToString());

    public SigningCredentials SigningCredentials { get; set; }
    public DateTime NotBefore { get; set; } = DateTime.UtcNow;

    public DateTime IssuedAt { get; set; } = DateTime.UtcNow;

    public TimeSpan ValidFor { get; set; }
}
