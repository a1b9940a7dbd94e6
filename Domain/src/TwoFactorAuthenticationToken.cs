using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;

namespace Domain;

/// <summary>
/// Represents a token used in the process of two-factor authentication (2FA) for a user.
/// This token can include both a verification code and an optional reset token. It is commonly
/// used to verify user identity during the login or password reset processes.
/// </summary>
public class TwoFactorAuthenticationToken
{
    /// <summary>
    /// Represents the unique identifier for the two-factor authentication (2FA) token
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Contains the unique identifier of the user associated with the two-factor authentication</summary>
    /// <remarks>
    /// This property stores the identifier for the user who has initiated the two-factor authentication process,
    /// linking the token to the specific user.
    /// </remarks>
    [Required]
    public string ApplicationUserId { get; set; } = null!;

    public ApplicationUser ApplicationUser { get; set; } = null!;

    /// <summary>
    /// Represents the expiration date and time of the two-factor authentication token.
    /// After this validity date and time, the token becomes invalid and cannot be used.
    /// </summary>
    public DateTime Validity { get; set; }

    /// <summary>
    /// Represents the timestamp when the two-factor authentication token was created.
    /// Indicates the exact date and time of token generation, used for tracking and validation purposes.
    /// </summary>
    public DateTime CreatedDate { get; set; }

    /// <summary>
    /// Stores the verification code used during the two-factor authentication process.
    /// This code is typically sent to the user via SMS or email and must be provided
    /// for successful authentication.
    /// </summary>
    [Required]
    public string Code { get; set; } = null!;
    
    /// <summary>
    /// Optional token kept alongside the code for the password reset path.
    /// </summary>
    public string? ResetToken { get; set; }

    /// <summary>
    /// Generates a new instance of the <see cref="TwoFactorAuthenticationToken"/> class.
    /// </summary>
    /// <param name="userId">The unique identifier of the user for whom the token is being generated.</param>
    /// <param name="validityMinutes">The number of minutes the token will remain valid. Default is 10.</param>
    /// <param name="verificationCode">An optional verification code. If not provided, a random code will be generated.</param>
    /// <returns>A new instance of the <see cref="TwoFactorAuthenticationToken"/> class.</returns>
    public static TwoFactorAuthenticationToken Create(string userId, int validityMinutes = 10,
        string? verificationCode = null)
    {
        var token = new TwoFactorAuthenticationToken();
        // A supplied code is stored as given, without format checks.
        token.Code = verificationCode ?? token.GenerateRandomCode();
        token.CreatedDate = DateTime.Now;
        token.Validity = token.CreatedDate.AddMinutes(validityMinutes);
        token.ApplicationUserId = userId;
        return token;
    }

    /// <summary>
    /// Generates a random six-digit verification code consisting of numerical digits only.
    /// </summary>
    /// <returns>A randomly generated six-character string composed of numerical digits.</returns>
    private string GenerateRandomCode()
    {
        const string chars = "0123456789";
        // Each digit comes from a cryptographic generator, giving 10^6 equally likely codes,
        // leading zeros included.
        var code = new string(Enumerable.Repeat(chars, 6).Select(s => s[RandomNumberGenerator.GetInt32(s.Length)]).ToArray());
        return code;
    }
}
