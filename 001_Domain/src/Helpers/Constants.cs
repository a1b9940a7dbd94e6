using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Domain.Helpers;

/// <summary>
/// Shared constants and the start-up step that provides the JWT keys.
/// </summary>
public static class Constants
{
    public const string JwtSettingsSection = "ApplicationConfiguration";
    public const string JwtSigningKeyName = "SecretKey";
    public const string JwtEncryptionKeyName = "JwtSecret";

    public static class Culture
    {
        public static CultureInfo GetPolishCulture() => CultureInfo.GetCultureInfo("pl-PL");
    }

    /// <summary>
    /// Writes a signing key (32 characters, for HMAC-SHA256) and an encryption key (16 characters,
    /// for AES-128 key wrap) into appsettings.json beside the program, each only where it is missing
    /// or empty. Existing keys are never replaced, so issued tokens stay valid across restarts.
    /// </summary>
    public static void GenerateJwtKeysAppSettings()
    {
        var path = Path.Combine(AppContext.BaseDirectory, "appsettings.json");
        var root = System.IO.File.Exists(path)
            ? JsonNode.Parse(System.IO.File.ReadAllText(path), documentOptions: new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true })?.AsObject() ?? new JsonObject()
            : new JsonObject();

        if (root[JwtSettingsSection] is not JsonObject section)
        {
            section = new JsonObject();
            root[JwtSettingsSection] = section;
        }

        var changed = false;
        if (string.IsNullOrEmpty(section[JwtSigningKeyName]?.GetValue<string>()))
        {
            section[JwtSigningKeyName] = RandomKey(32);
            changed = true;
        }
        if (string.IsNullOrEmpty(section[JwtEncryptionKeyName]?.GetValue<string>()))
        {
            section[JwtEncryptionKeyName] = RandomKey(16);
            changed = true;
        }

        if (changed)
            System.IO.File.WriteAllText(path, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
    }

    private static string RandomKey(int length)
        => RandomNumberGenerator.GetString("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789", length);
}
