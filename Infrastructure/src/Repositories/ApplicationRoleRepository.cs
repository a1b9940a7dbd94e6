/*
 * Repository for company-scoped application roles and ordered permission trees, built on EF Core.
 * Create and Remove only stage changes on the context without saving, and both clear the user
 * application repository's cached roles. Reads load a role with its permissions and users, or
 * permission trees three levels deep, using split queries.
 */
using Application.Abstractions;
using Application.Core;
using Domain;
using Domain.ApplicationModel;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

internal sealed class ApplicationRoleRepository(IAppDbContext context, IUserApplicationRepository userApplicationRepository) : IApplicationRoleRepository
{
    private readonly IAppDbContext applicationDbContext = context;
    private readonly IUserApplicationRepository _userApplicationRepository = userApplicationRepository;
    /// <summary>
    /// Matches against NormalizedName using the upper-cased input, so "admin" finds a stored
    /// "ADMIN", but only within the same company.
    /// </summary>
    public async Task<bool> RoleNameExist(string name, Guid companyId) => await applicationDbContext.ApplicationRoles.AnyAsync(c => c.NormalizedName == name.ToUpper() && c.CompanyId == companyId);

    public void Remove(ApplicationRole role)
    {
        applicationDbContext.Remove(role);
        _userApplicationRepository.ClearCachedRoles();
    }

    public async Task Create(ApplicationRole role)
    {
        await applicationDbContext.ApplicationRoles.AddAsync(role);
        _userApplicationRepository.ClearCachedRoles();
    }



    /// <summary>
    /// The comparison ignores case, and SingleOrDefault throws if two roles in one company share a
    /// shortcut that differs only in case.
    /// </summary>
    public async Task<ApplicationRole?> FindByShortcutAsync(string shortcut, Guid companyId) => await applicationDbContext.ApplicationRoles.SingleOrDefaultAsync(c => c.Shortcut.ToLower() == shortcut.ToLower() && c.CompanyId == companyId);

    public async Task<ApplicationRole?> GetRole(int id) 
        => await applicationDbContext.ApplicationRoles
            .Include(c => c.ApplicationRolePermission).ThenInclude(c => c.IdentityRole)
            .Include(c => c.ApplicationRoleApplicationUser)
            .AsSplitQuery()
            .FirstOrDefaultAsync(c => c.Id == id);

    /// <summary>
    /// Only three nested Permissions levels are loaded, and anything deeper stays unloaded.
    /// </summary>
    public async Task<OrderedPermission?> GetOrderedPermission(int id)
        => await applicationDbContext
        .OrderedPermissions
        .Include(c => c.Permissions)
        .ThenInclude(c => c.Permissions)
        .ThenInclude(c => c.Permissions)
        .AsSplitQuery().SingleOrDefaultAsync(c => c.Id == id);

    /// <summary>
    /// Returns only the company's top-level entries, those with IsMain set.
    /// </summary>
    public async Task<List<OrderedPermission>> GetOrderedPermissions(Guid companyId)
        => await applicationDbContext
        .OrderedPermissions
        .Include(c => c.Permissions)
        .ThenInclude(c => c.Permissions)
        .ThenInclude(c => c.Permissions)
        .AsSplitQuery().Where(c => c.IsMain && c.CompanyId == companyId).ToListAsync();
}
