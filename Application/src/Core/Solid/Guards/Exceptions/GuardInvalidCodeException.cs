/*
 * Guard exception whose message is always the fixed key invalid_code.
 */
namespace Application.Core.Solid.Guards.Exceptions;

public class GuardInvalidCodeException : GuardException
{
    public GuardInvalidCodeException() : base("invalid_code")
    {
    }
}
