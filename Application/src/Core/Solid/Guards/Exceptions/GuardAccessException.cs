/*
 * Guard exception whose message is always the fixed key no_module_access.
 */
namespace Application.Core.Solid.Guards.Exceptions;

public class GuardAccessException : GuardException
{
    public GuardAccessException() : base("no_module_access")
    {
    }
}
