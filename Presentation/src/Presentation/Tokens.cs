using System.Security.Claims;
using Application.Core;
using Newtonsoft.Json;

namespace Presentation;

/// <summary>
/// Sign-in answers of AuthController: the encoded token (sent as the session cookie), and the JSON
/// body naming the signed-in user, which carries the token itself only when it is given (clients
/// that don't use the cookie).
/// </summary>
public static class Tokens
{
    public static Task<string> GenerateToken(ClaimsIdentity identity, IJwtFactory jwtFactory) =>
        jwtFactory.GenerateEncodedToken(identity);

    public static string GenerateJwt(ClaimsIdentity identity, string userName, bool twoFactorEnabled,
        bool twoFactorValidated, JsonSerializerSettings serializerSettings, string? provider = null) =>
        GenerateJwt(null, identity, userName, twoFactorEnabled, twoFactorValidated, serializerSettings, provider);

    public static string GenerateJwt(string? token, ClaimsIdentity identity, string userName, bool twoFactorEnabled,
        bool twoFactorValidated, JsonSerializerSettings serializerSettings, string? provider = null)
    {
        var response = new
        {
            id = identity.FindFirst("id")?.Value,
            userName,
            twoFactorEnabled,
            twoFactorValidated,
            provider,
            auth_token = token
        };

        return JsonConvert.SerializeObject(response, serializerSettings);
    }
}
