/*
 * Gives string and combined hashes that depend only on their input, not on the process, and salted
 * PBKDF2 password hashes. Passwords are stored as text and checked against that text.
 */
using System.Security.Cryptography;
using System.Text;

namespace Domain.Helpers;

/// <summary>
/// Hashes that stay the same between runs, and salted password hashes.
/// </summary>
public static class HashingHelper
{
    private const int SaltSize = 16;
    private const int KeySize = 32;
    private const int Iterations = 100_000;

    /// <summary>
    /// FNV-1a over the UTF-16 characters; null gives 0.
    /// </summary>
    public static int GetStableHash(string? value)
    {
        // A null value returns 0. An empty string skips the loop and returns the starting value
        // cast to int, so null and empty strings hash differently.
        if (value is null)
            return 0;
        // Multiplications overflow on purpose here; unchecked makes them wrap instead of throwing.
        unchecked
        {
            uint hash = 2166136261;
            foreach (var c in value)
            {
                hash ^= c;
                hash *= 16777619;
            }
            // The cast keeps the bit pattern, so values above int.MaxValue become negative.
            return (int)hash;
        }
    }

    /// <summary>
    /// Order matters. CombineHashes(1, 2) gives (17·31+1)·31+2 = 16370, while (2, 1) gives a
    /// different value. No arguments returns 17, and overflow wraps.
    /// </summary>
    public static int CombineHashes(params int[] hashes)
    {
        unchecked
        {
            var hash = 17;
            foreach (var h in hashes)
                hash = hash * 31 + h;
            return hash;
        }
    }

    /// <summary>
    /// PBKDF2-SHA256 with a random salt, stored as "salt.hash" in Base64.
    /// </summary>
    public static string HashPassword(string password)
    {
        // A fresh random salt on every call, so hashing the same password twice gives different
        // strings.
        var salt = RandomNumberGenerator.GetBytes(SaltSize);
        var key = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password), salt, Iterations, HashAlgorithmName.SHA256, KeySize);
        // Base64 never contains a dot, so the single dot always splits the salt from the key. The
        // 16-byte salt and 32-byte key give 24 and 44 characters.
        return $"{Convert.ToBase64String(salt)}.{Convert.ToBase64String(key)}";
    }

    public static bool VerifyPassword(string password, string storedHash)
    {
        // Any text without exactly one dot returns false. Parts that are not valid Base64 make
        // Convert.FromBase64String throw a FormatException instead.
        var parts = storedHash.Split('.');
        if (parts.Length != 2)
            return false;
        var salt = Convert.FromBase64String(parts[0]);
        var expected = Convert.FromBase64String(parts[1]);
        // Derives as many bytes as the stored key holds, so the comparison below always sees equal
        // lengths.
        var key = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password), salt, Iterations, HashAlgorithmName.SHA256, expected.Length);
        // Compares every byte instead of stopping at the first one that differs.
        return CryptographicOperations.FixedTimeEquals(key, expected);
    }
}
