using Domain.Helpers;
using Microsoft.Extensions.Configuration;

namespace Application.Core.Configuration;

/// <summary>
/// The JWT keys of the "ApplicationConfiguration" settings section (written at start by
/// Constants.GenerateJwtKeysAppSettings): the signing key and the token encryption key.
/// </summary>
public static class ApplicationConfiguration
{
    public static string SecretKey { get; set; }
    public static string JwtSecret { get; set; }

    /// <summary>
    /// Reads both keys from the program's settings; call once at start, before tokens are issued.
    /// </summary>
    public static void Load(IConfiguration configuration)
    {
        var section = configuration.GetSection(Constants.JwtSettingsSection);
        SecretKey = section[Constants.JwtSigningKeyName];
        JwtSecret = section[Constants.JwtEncryptionKeyName];
    }
}
