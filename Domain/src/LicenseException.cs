/*
 * Exception type whose only constructor passes the given message on to Exception.
 */
namespace Domain;

public class LicenseException : Exception
{
    public LicenseException(string message) : base(message)
    {
    }
}
