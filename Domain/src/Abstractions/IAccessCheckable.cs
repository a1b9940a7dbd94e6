/*
 * Contract for objects that return their access rule, optionally for a given access type.
 */
using Domain.Auth;

namespace Domain.Abstractions
{
    public interface IAccessCheckable
    {
        ApplicationAccessRule GetResourceAccess(string? accessType = null);
    }

}
