using System.Xml.Serialization;
using ePracownik_crypto.Crypto;

namespace Domain.Helpers;

/// <summary>
/// Reads a stored licence file. The decryption goes through the crypto stand-in, which refuses
/// every licence file, so this always ends in a LicenseException and no licence validates.
/// </summary>
public static class LicenseHelper
{
    public static LicenseXml DecryptAndDeserialize(string file)
    {
        string xml;
        try
        {
            xml = LicenseCipher.Decrypt(file);
        }
        catch (Exception e)
        {
            throw new LicenseException($"The licence file cannot be read: {e.Message}");
        }

        using var reader = new StringReader(xml);
        return (LicenseXml)new XmlSerializer(typeof(LicenseXml)).Deserialize(reader)!;
    }
}
