using System.Security.Claims;

namespace Presentation;

public static class ClaimsExtensions
{
    /// <summary>
    /// JwtFactory adds the claim "admin" = "admin" when one of the user's roles has the shortcut
    /// "admin".
    /// </summary>
    public static bool IsAdmin(this IEnumerable<Claim> claims) =>
        claims.Any(claim => claim.Type == "admin" && claim.Value == "admin");
}
