namespace Application.Core.Exceptions;

/// <summary>
/// Application error whose message is meant for the caller.
/// </summary>
public class SepException : Exception
{
    public SepException(string message) : base(message)
    {
    }
}
