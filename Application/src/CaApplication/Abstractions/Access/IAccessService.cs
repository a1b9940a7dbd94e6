/*
 * Contract for access checks on a resource, with or without an explicit company and user,
 * optionally narrowed by access type.
 */
using Domain.Abstractions;

namespace Application.CaApplication.Abstractions.Access;

public interface IAccessService
{
    bool IsAccessible(IAccessCheckable resource, string accessType = null);
    bool IsAccessible(IAccessCheckable resource, Guid companyId, string userId, string accessType = null);
}
