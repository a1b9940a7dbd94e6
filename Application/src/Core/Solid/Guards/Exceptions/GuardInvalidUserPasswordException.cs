/*
 * Guard exception that always carries one fixed message string, set by its parameterless
 * constructor.
 */
namespace Application.Core.Solid.Guards.Exceptions;

public class GuardInvalidUserPasswordException : GuardException
{
    public GuardInvalidUserPasswordException() : base("0x00014")
    {
    }
}
