/*
 * Answers role queries by filtering every user from the data provider in memory, either by role id
 * alone or by role name within one company.
 */
using Application.Core.Solid.Cache;
using Application.Core.Solid.UserEntities;

namespace Infrastructure.Services;

internal sealed class UserService(IDataProvider<CacheUser> userProvider) : IUserService
{

    public IEnumerable<CacheUser> GetAll()
    {
        return userProvider.GetAll();
    }

    public IEnumerable<CacheUser> GetUsersInRole(int roleId)
    {
        return GetAll().Where(user => user.InRole(roleId));
    }

    public IEnumerable<CacheUser> GetUsersInRole(Guid companyId, string inRole)
    {
        // A user whose link to the company is disabled is left out even when the role check would
        // pass.
        return GetAll().Where(user =>
            //User must be in company
            user.Companies.Any(c => c.CompanyId == companyId && c.Disabled == false)
            //And user must have this role
            && user.InRole(inRole, companyId));
    }
}
