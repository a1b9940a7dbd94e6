/*
 * Carries a token result to callers: user id, encoded token, user name, both two-factor flags and
 * the login provider.
 */
namespace Application.Core.Helpers;

public class JwtResponse
{
    public string Id { get; set; }
    public string Token { get; set; }
    public string UserName { get; set; }
    public bool TwoFactorEnabled { get; set; }
    public bool TwoFactorValidated { get; set; }
    public string Provider { get; set; }
}
