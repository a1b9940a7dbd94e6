/*
 * Access and refresh tokens returned by authentication, with their expiry times.
 */
namespace Application.Core.Authorization.Integration;

public record ImperoAuthResponse(
    string? Token,
    string? Type,
    string? RefreshToken,
    string? RefreshTokenId,
    DateTime RefreshTokenValidTo,
    DateTime TokenValidTo
)
{
    /// <summary>
    /// Both checks compare against UTC with a one-minute margin, so a token that expires in 30
    /// seconds already counts as invalid.
    /// </summary>
    public bool IsValidToken() => TokenValidTo > DateTime.UtcNow.AddMinutes(1);
    public bool IsValidRefreshToken() => RefreshTokenValidTo > DateTime.UtcNow.AddMinutes(1);
}
