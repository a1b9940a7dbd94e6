using Application.Abstractions;
using Application.Core.Authorization;
using Domain;
using Domain.ApplicationModel;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;

namespace Application.Core.StartupTasks;

/// <summary>
/// One-off repairs of older databases run under their MigrationHelper flags.
/// </summary>
public partial class InitializeStartupTask
{
    /// <summary>
    /// Roles that may open the calendar also get the permission to save the calendar export view.
    /// </summary>
    private static async Task MigrateCalendarExportPermission(IAppDbContext context)
    {
        var calendar = AuthRoles.FindRoleName(AuthRoles.CanCalendar).ToUpper();
        var exportView = await context.Roles.FirstOrDefaultAsync(r => r.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanCalendarSaveExportView).ToUpper());
        if (exportView == null)
            return;

        var roles = await context.ApplicationRoles
            .Include(role => role.ApplicationRolePermission)
                .ThenInclude(permission => permission.IdentityRole)
            .ToListAsync();

        foreach (var role in roles.Where(r => r.ApplicationRolePermission.Any(p => p.IdentityRole?.NormalizedName == calendar)))
        {
            if (role.ApplicationRolePermission.All(p => p.IdentityRoleId != exportView.Id))
                role.ApplicationRolePermission.Add(new ApplicationRolePermission { IdentityRoleId = exportView.Id });
        }

        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Permissions still stored under a "Sage" name take the integrator-neutral "Erp" name when the
    /// system knows that permission.
    /// </summary>
    private static async Task RenameSagePermissions(IAppDbContext context, ErpSystemSettings erpSystemSettings)
    {
        var known = AuthRoles.AllRoles.Values.Select(c => c.Name).ToHashSet(StringComparer.OrdinalIgnoreCase);
        var roles = await context.Roles.Where(r => r.Name != null && r.Name.Contains("Sage")).ToListAsync();

        foreach (var role in roles)
        {
            var name = role.Name!.Replace("Sage", "Erp");
            if (!known.Contains(name))
                continue;

            role.Name = name.FirstCharToLower();
            role.NormalizedName = name.ToUpperInvariant();
        }

        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Companies integrated through R2P are marked for a new import, which reads the HR elements
    /// with their start dates again.
    /// </summary>
    private static async Task MigrateR2ElementsStartDateError(IAppDbContext context)
    {
        var companies = await context.Companies.Where(c => c.IntegratorType == IntegratorType.LorvomexR2P).ToListAsync();
        foreach (var company in companies)
            company.ImportStatus = Domain.Common.ImportStatus.MustBeImported;

        await context.SaveChangesAsync();
    }
}
