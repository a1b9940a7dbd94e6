// Stand-in for the maker's in-house crypto library (ePracownik_crypto), which is not published.
// Written from the project's callers: AES with a key and IV it makes itself, and a string cipher
// keyed by a passphrase. It cannot read data that the maker's library wrote, and it reads no
// licence file.
using System.Security.Cryptography;
using System.Text;

namespace ePracownik_crypto.Crypto;

public sealed class AesEncryptResult
{
    public byte[] Key { get; init; }
    public byte[] IV { get; init; }
    public byte[] EncryptedPassword { get; init; }
}

public static class Aes
{
    public static AesEncryptResult Encrypt(string plainText)
    {
        using var aes = System.Security.Cryptography.Aes.Create();
        aes.GenerateKey();
        aes.GenerateIV();
        var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText ?? string.Empty), aes.IV);
        return new AesEncryptResult { Key = aes.Key, IV = aes.IV, EncryptedPassword = cipher };
    }

    public static string Decrypt(byte[] cipherText, byte[] key, byte[] iv)
    {
        using var aes = System.Security.Cryptography.Aes.Create();
        aes.Key = key;
        return Encoding.UTF8.GetString(aes.DecryptCbc(cipherText, iv));
    }
}

public static class StringCipherV2
{
    private const int SaltSize = 16;
    private const int Iterations = 100_000;

    public static string Encrypt(string plainText, string passPhrase)
    {
        var salt = RandomNumberGenerator.GetBytes(SaltSize);
        using var aes = System.Security.Cryptography.Aes.Create();
        aes.Key = DeriveKey(passPhrase, salt);
        aes.GenerateIV();
        var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText ?? string.Empty), aes.IV);
        return Convert.ToBase64String([.. salt, .. aes.IV, .. cipher]);
    }

    public static string Decrypt(string cipherText, string passPhrase)
    {
        var all = Convert.FromBase64String(cipherText);
        var salt = all[..SaltSize];
        var iv = all[SaltSize..(SaltSize + 16)];
        using var aes = System.Security.Cryptography.Aes.Create();
        aes.Key = DeriveKey(passPhrase, salt);
        return Encoding.UTF8.GetString(aes.DecryptCbc(all[(SaltSize + 16)..], iv));
    }

    private static byte[] DeriveKey(string passPhrase, byte[] salt) =>
        Rfc2898DeriveBytes.Pbkdf2(passPhrase ?? string.Empty, salt, Iterations, HashAlgorithmName.SHA256, 32);
}

/// <summary>
/// Licence files are the maker's and are never decrypted here: every call is refused.
/// </summary>
public static class LicenseCipher
{
    public static string Decrypt(string licenseFile) =>
        throw new CryptographicException("Licence files are not decrypted by this build.");
}
