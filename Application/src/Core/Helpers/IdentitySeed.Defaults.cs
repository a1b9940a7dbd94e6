using Application.Abstractions;
using Application.Core.Authorization;
using Domain;
using Domain.Helpers;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

namespace Application.Core.Helpers;

/// <summary>
/// The seed accounts, the administrator role name and the per-company role seeding that
/// SeedIdentity, the wizard and the company controller call.
/// </summary>
public static partial class IdentitySeed
{
    public const string DefaultAdminUserName = "admin";
    public const string DefaultAdminEmail = "admin@mail.example";
    /// <summary>
    /// First password of the seeded administrator; the account is marked PasswordWasReset.
    /// </summary>
    public const string DefaultAdminPassword = "Admin#2026";
    public const string DefaultAdminRoleName = "Admin";
    public const string DefaultImporterPassword = "Importer#2026";

    /// <summary>
    /// Permission names kept off the administrator role; Seed fills it.
    /// </summary>
    private static HashSet<string> _permissionsToSkip = new(StringComparer.OrdinalIgnoreCase);

    private static Task CreateBasicRoles(IAppDbContext context, Company company)
    {
#pragma warning disable CS0618
        return Seed(context, null, company);
#pragma warning restore CS0618
    }

    /// <summary>
    /// Brings the basic roles of every company in step with the permission list.
    /// </summary>
    public static async Task SeedOrderedPermissions(RoleManager<IdentityRole> roleManager, IAppDbContext context, ErpSystemSettings setting)
    {
        var companies = await context.Companies.ToListAsync();
        foreach (var company in companies)
            await SeedOrderedPermissions(roleManager, context, company, setting);
    }

    /// <summary>
    /// Creates the company's importer, administrator, worker and manager roles (or brings them in
    /// step with the permission list), then gives the company's permission panel one entry for each
    /// system permission it lacks. No grouping of permissions is defined, so every entry is a main
    /// one.
    /// </summary>
    public static async Task SeedOrderedPermissions(RoleManager<IdentityRole> roleManager, IAppDbContext context, Company company, ErpSystemSettings setting)
    {
        await CreateBasicRoles(context, company);

        var names = AuthRoles.AllRoles.Values.Select(c => c.Name.FirstCharToLower().ToUpperInvariant()).ToHashSet();
        var roles = await context.Roles.Where(c => c.NormalizedName != null).ToListAsync();
        var existing = (await context.OrderedPermissions
                .Where(c => c.CompanyId == company.Id)
                .Select(c => c.IdentityRoleId)
                .ToListAsync())
            .ToHashSet();

        foreach (var role in roles.Where(c => names.Contains(c.NormalizedName!) && !existing.Contains(c.Id)))
        {
            await context.OrderedPermissions.AddAsync(new OrderedPermission(company, role.Name!, role, isMain: true));
        }

        await context.SaveChangesAsync();
    }
}
