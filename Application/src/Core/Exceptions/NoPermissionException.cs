/*
 * Exception whose message names the permission that is lacking.
 */
namespace Application.Core.Exceptions;

public class NoPermissionException : Exception
{
    public NoPermissionException(string permission)
        : base($"No permission: {permission}")
    {
    }
}
