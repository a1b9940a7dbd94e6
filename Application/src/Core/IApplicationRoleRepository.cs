/*
 * Repository contract for application roles and ordered permissions, scoped by company id: lookups
 * by id, by shortcut and per company, a role name existence check, creation, and synchronous
 * removal.
 */
using Domain;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Application.Core
{
    public interface IApplicationRoleRepository
    {
        Task<List<OrderedPermission>> GetOrderedPermissions(Guid companyId);
        Task<OrderedPermission> GetOrderedPermission(int id);
        Task<ApplicationRole> GetRole(int id);
        Task Create(ApplicationRole role);
        Task<bool> RoleNameExist(string name, Guid companyId);
        Task<ApplicationRole> FindByShortcutAsync(string shortcut, Guid companyId);
        void Remove(ApplicationRole role);
    }
}
