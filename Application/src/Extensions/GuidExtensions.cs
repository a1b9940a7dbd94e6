/*
 * Derives a repeatable Guid from another Guid. Its bytes are MD5-hashed, and fixed bit patterns
 * are forced into bytes 6 and 8 of the hash.
 */
using System.Security.Cryptography;

namespace Application.Extensions;

public static class GuidExtensions
{
    extension(Guid guid)
    {
        public Guid ToDeterministicAnalog()
        {
            byte[] hash = MD5.HashData(guid.ToByteArray());

            hash[6] = (byte)((hash[6] & 0x0F) | 0x30);
            hash[8] = (byte)((hash[8] & 0x3F) | 0x80);

            return new Guid(hash);
        }
    }
}
