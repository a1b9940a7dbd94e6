using System;
using System.Security.Cryptography;

namespace Application.Core.Helpers;

public static class KeyDerivation
{
    private const int KeySize = 32; // 256-bit key

    public static byte[] DeriveKeyFromString(string input)
    {
        // A null input throws. An empty string still hashes to a full 32-byte key.
        if (input == null)
            throw new ArgumentNullException(nameof(input));

        // Create a SHA-256 hash of the string
        byte[] sha256Hash = SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(input));

        // Return the first 32 bytes of the hash as the AES key
        if (sha256Hash.Length == KeySize)
            return sha256Hash; // SHA-256 produces a 32-byte hash, perfect for AES256

        // SHA-256 always gives 32 bytes, so the early return always runs and this copy is never
        // reached.
        byte[] derivedKey = new byte[KeySize];
        Array.Copy(sha256Hash, derivedKey, KeySize);
        return derivedKey;
    }
}
