namespace Application.Core.Exceptions;

/// <summary>
/// Error in a user application whose message reaches the client.
/// </summary>
public class UserApplicationException : Exception
{
    public UserApplicationException(string message) : base(message)
    {
    }
}
