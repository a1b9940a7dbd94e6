using System.Security.Cryptography;

namespace Infrastructure.Services;

/// <summary>
/// AES-GCM with a caller's 256-bit key, laid out as FileService stores files: a random 12-byte
/// nonce, the cipher text, then the 16-byte tag.
/// </summary>
internal static class SymmetricEncryption
{
    private const int NonceSize = 12;
    private const int TagSize = 16;

    public static byte[] Encrypt(byte[] plain, byte[] key)
    {
        var buffer = new byte[NonceSize + plain.Length + TagSize];
        var span = buffer.AsSpan();
        var nonce = span[..NonceSize];
        RandomNumberGenerator.Fill(nonce);

        using var aesGcm = new AesGcm(key, TagSize);
        aesGcm.Encrypt(nonce, plain, span.Slice(NonceSize, plain.Length), span[(NonceSize + plain.Length)..]);
        return buffer;
    }
}
