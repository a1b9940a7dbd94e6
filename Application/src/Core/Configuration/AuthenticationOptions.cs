namespace Application.Core.Configuration;

/// <summary>
/// Login settings (section "AuthenticationOptions").
/// </summary>
public class AuthenticationOptions
{
    /// <summary>
    /// Login with an encrypted card id is allowed.
    /// </summary>
    public bool EnableAuthenticateByCardId { get; set; }

    /// <summary>
    /// Key of the card id cipher.
    /// </summary>
    public string CipherKey { get; set; }

    /// <summary>
    /// Name of the HR element that holds the users' card numbers.
    /// </summary>
    public string CardElementName { get; set; }

    /// <summary>
    /// Only "admin" may log in by user name and password.
    /// </summary>
    public bool DisableEmailLogin { get; set; }
}
