/*
 * Exception whose message names the user that was not found.
 */
namespace Application.Core.Exceptions;

public class UserNotFoundException : Exception
{
    public UserNotFoundException(string user) : base($"User not found: {user}")
    {
    }
}
