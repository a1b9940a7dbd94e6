/*
 * Guard exception whose message is always the fixed key invalid_email.
 */
namespace Application.Core.Solid.Guards.Exceptions;

public class GuardInvalidUserEmailException : GuardException
{
    public GuardInvalidUserEmailException() : base("invalid_email")
    {
    }
}
