/*
 * Guard exception whose message is always the fixed key invalid_phone_number.
 */
namespace Application.Core.Solid.Guards.Exceptions;

public class GuardInvalidUserPhoneNumberException : GuardException
{
    public GuardInvalidUserPhoneNumberException() : base("invalid_phone_number")
    {
    }
}
