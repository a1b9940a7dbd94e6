/*
 * An exception built from a message alone, with no inner exception.
 */
namespace Application.Exceptions;

public class ApiException : Exception
{
    public ApiException(string message) : base(message)
    {
    }
}
