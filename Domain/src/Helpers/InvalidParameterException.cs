namespace Domain.Helpers;

/// <summary>
/// An argument outside the values a domain factory accepts.
/// </summary>
public class InvalidParameterException : Exception
{
    public InvalidParameterException(string message) : base(message)
    {
    }
}
