/*
 * Declares user lookups returning CacheUser models: all users, or those in a role, found by
 * company and role name or by role id.
 */
namespace Application.Core.Solid.UserEntities;

public interface IUserService
{
    IEnumerable<CacheUser> GetUsersInRole(Guid companyId, string inRole);
    IEnumerable<CacheUser> GetUsersInRole(int roleId);
    IEnumerable<CacheUser> GetAll();
}
