/*
 * Base for the guard exceptions; it hands its message straight to Exception.
 */
namespace Application.Core.Solid.Guards.Exceptions;

public class GuardException : Exception
{
    public GuardException(string message) : base(message)
    {
    }
}
