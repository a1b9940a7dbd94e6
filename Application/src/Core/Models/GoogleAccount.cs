/*
 * Holds fields of a Google account token check: issuer, audience, user id, scope, expiry, email,
 * verification flag, access type.
 */
namespace Application.Core.Models;

public class GoogleAccount
{
    /// <summary>
    /// Property names keep their snake_case form, unlike the rest of the model classes.
    /// </summary>
    public string issued_to { get; set; }
    public string audience { get; set; }
    public string user_id { get; set; }
    public string scope { get; set; }
    public int expires_in { get; set; }
    public string email { get; set; }
    public bool verified_email { get; set; }
    public string access_type { get; set; }
}
