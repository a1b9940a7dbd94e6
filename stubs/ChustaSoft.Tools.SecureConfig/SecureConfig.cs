// Stand-in for ChustaSoft.Tools.SecureConfig (not served here): reads a settings section into a
// settings class, and encrypts that section of appsettings.json in place when asked. An encrypted
// section holds one "EncryptedValue" entry: AES over the section's JSON, keyed by the SHA-256 of
// the key given to SetUpSecureConfig.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace ChustaSoft.Tools.SecureConfig;

public sealed class SecureConfigKey
{
    public SecureConfigKey(string key) => Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));

    public byte[] Key { get; }
}

public static class SecureConfigExtensions
{
    private const string EncryptedValue = "EncryptedValue";

    public static T SetUpSecureConfig<T>(this IServiceCollection services, IConfiguration configuration, string key, string section)
        where T : class, new()
    {
        var secureKey = new SecureConfigKey(key);
        services.AddSingleton(secureKey);
        var configSection = configuration.GetSection(section);
        var encrypted = configSection[EncryptedValue];
        var settings = encrypted == null
            ? configSection.Get<T>() ?? new T()
            : JsonSerializer.Deserialize<T>(Decrypt(encrypted, secureKey.Key));
        services.AddSingleton(settings);
        return settings;
    }

    public static IApplicationBuilder EncryptSettings<T>(this IApplicationBuilder app, bool encrypt, string section)
        where T : class, new()
    {
        if (!encrypt)
            return app;
        var key = app.ApplicationServices.GetRequiredService<SecureConfigKey>();
        var environment = app.ApplicationServices.GetRequiredService<IWebHostEnvironment>();
        var path = Path.Combine(environment.ContentRootPath, "appsettings.json");
        var root = JsonNode.Parse(File.ReadAllText(path))!.AsObject();
        if (root[section] is not JsonObject values || values.ContainsKey(EncryptedValue))
            return app;
        var plain = values.ToJsonString();
        root[section] = new JsonObject { [EncryptedValue] = Encrypt(plain, key.Key) };
        File.WriteAllText(path, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        return app;
    }

    private static string Encrypt(string plainText, byte[] key)
    {
        using var aes = Aes.Create();
        aes.Key = key;
        aes.GenerateIV();
        return Convert.ToBase64String([.. aes.IV, .. aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV)]);
    }

    private static string Decrypt(string cipherText, byte[] key)
    {
        var all = Convert.FromBase64String(cipherText);
        using var aes = Aes.Create();
        aes.Key = key;
        return Encoding.UTF8.GetString(aes.DecryptCbc(all[16..], all[..16]));
    }
}
