/*
 * Seeds one company's importer, administrator, worker and manager roles, attaching identity
 * permission rows to each and linking existing users to two of them. Each section looks up the
 * company's role by Shortcut and CompanyId, then creates and saves it when absent and reloads it
 * so its navigation collections are loaded and tracked. Importer and administrator permissions are
 * reconciled on every run, while worker and manager permissions are attached only in the run that
 * creates those roles. Sections run in a fixed order and each saves before the next begins.
 * Permissions are fetched from the Roles table by NormalizedName, and SingleAsync throws when one
 * is missing or duplicated.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Domain;
using Domain.ApplicationModel;
using Domain.Helpers;
using Application.Core.Authorization;
using CMSDbContext = Application.Abstractions.IAppDbContext;
namespace Application.Core.Helpers
{
    public static partial class IdentitySeed
    {
        /// <summary>
        /// The Obsolete attribute makes callers get a compiler warning. The importer and
        /// administrator sections can be rerun without adding duplicate rows, because each addition
        /// is guarded by an existence check.
        /// </summary>
        [Obsolete("Use per-tenant CMS Site.Setup wizard instead.")]
        public static async Task Seed(CMSDbContext context, ApplicationUser administrator, Domain.Company company, string? adminPassword = null)
        {
            #region ApplicationRolePermission
            // Filtering on CompanyId lets every company hold its own role with the same shortcut.
            // Both collections are included because the checks below read them.
            var rolaImport = await context.ApplicationRoles
                .Include(c => c.ApplicationRolePermission)
                .Include(c => c.ApplicationRoleApplicationUser)
                .FirstOrDefaultAsync(c =>
                    c.Shortcut == "importer" &&
                    c.CompanyId == company.Id
                    );
            // The names are upper-cased to match NormalizedName. These lookups run before the role
            // check, so a missing permission row stops seeding before any importer role is
            // created.
            var permImport = await context.Roles.SingleAsync(c => c.NormalizedName == "canAdministrationImport".ToUpper());
            var permAdm = await context.Roles.SingleAsync(c => c.NormalizedName == "canAdministration".ToUpper());
            if (rolaImport == null)
            {
                rolaImport = new ApplicationRole
                {
                    Name = "Importer",
                    NormalizedName = "IMPORTER",
                    Shortcut = "importer",
                    IsActive = true,
                    Company = company
                };
                // Saving here writes the new role so it can be queried back with its collections
                // included. Later checks then run against loaded lists rather than an unpopulated
                // new object.
                await context.ApplicationRoles.AddAsync(rolaImport);
                await context.SaveChangesAsync();
                rolaImport = await context.ApplicationRoles
                    
                .Include(c => c.ApplicationRolePermission)
                .Include(c => c.ApplicationRoleApplicationUser)
                .SingleAsync(c =>
                    c.Shortcut == "importer" &&
                    c.CompanyId == company.Id
                );
            }
            // On a freshly created role the collection is empty and All returns true, so both
            // permissions are added. The comparison is by reference, which relies on the context
            // handing back the same tracked instance for the same row.
            if (rolaImport.ApplicationRolePermission.All(x => x.IdentityRole != permImport))
            {
                rolaImport.ApplicationRolePermission.Add(new ApplicationRolePermission()
                {
                    IdentityRole = permImport,
                });
            }
            if (rolaImport.ApplicationRolePermission.All(x => x.IdentityRole != permAdm))
            {
                rolaImport.ApplicationRolePermission.Add(new ApplicationRolePermission()
                {
                    IdentityRole = permAdm,
                });
            }
            // Persists any permission rows added above before the user link is examined.
            await context.SaveChangesAsync();

            // The user lookup is not filtered by company, so one user named importer is linked to
            // each company's importer role. FirstOrDefaultAsync takes the first match when several
            // exist.
            var importer = await context.Users.FirstOrDefaultAsync(c => c.UserName.Equals("importer"));
            if (importer != null && rolaImport.ApplicationRoleApplicationUser.All(c => c.ApplicationUser != importer))
            {
                // The join row is added through the user's collection. Entity Framework fills in
                // the user side from that navigation when it saves.
                importer.ApplicationRoleApplicationUser.Add(new ApplicationRoleApplicationUser()
                {
                    ApplicationRole = rolaImport,
                });
            }
            await context.SaveChangesAsync();
            #endregion

            #region Administrator
            // Unlike the importer lookup, SingleOrDefaultAsync throws if two roles share this
            // shortcut in the same company.
            var rolapAdmin = await context.ApplicationRoles
                
                .Include(c => c.ApplicationRolePermission)
                .Include(c => c.ApplicationRoleApplicationUser)
                .SingleOrDefaultAsync(c =>
                    c.Shortcut == DefaultAdminRoleName.ToLower() &&
                    c.CompanyId == company.Id
                    );
            // Every permission row is loaded. The administrator is meant to hold all of them apart
            // from the excluded names below.
            var permissions = await context.Roles.ToListAsync();
            if (rolapAdmin == null)
            {
                rolapAdmin = new ApplicationRole
                {
                    Name = DefaultAdminRoleName,
                    NormalizedName = DefaultAdminRoleName.ToUpper(),
                    Shortcut = DefaultAdminRoleName.ToLower(),
                    IsActive = true,
                    Company = company
                };
                await context.ApplicationRoles.AddAsync(rolapAdmin);
                await context.SaveChangesAsync();
                rolapAdmin = await context.ApplicationRoles
                    
                .Include(c => c.ApplicationRolePermission)
                .Include(c => c.ApplicationRoleApplicationUser)
                .SingleAsync(c =>
                    c.Shortcut == DefaultAdminRoleName.ToLower() &&
                    c.CompanyId == company.Id
                    );
            }
            // The set is rebuilt on each call and compares case-insensitively. Lowering the name
            // here and in the loop therefore does not change whether it matches.
            _permissionsToSkip = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                AuthRoles.FindRoleName(AuthRoles.CanHideNewApplicationButton).ToLowerInvariant(),
            };

            // Each permission falls into one of four cases. If it is missing and not excluded, it
            // is added. If it is present and excluded, it is removed. In the other two cases
            // nothing changes. For example, if the excluded permission was granted in an earlier
            // run, this run takes it away.
            foreach (var perm in permissions)
            {
                // The null-coalescing keeps ToLowerInvariant from being called on a null Name.
                var normalizedPermissionName = (perm.Name ?? string.Empty).ToLowerInvariant();
                var isExcluded = _permissionsToSkip.Contains(normalizedPermissionName);
                // This match is by Id rather than by reference. SingleOrDefault throws if the role
                // already holds two rows for the same permission.
                var existing = rolapAdmin.ApplicationRolePermission.SingleOrDefault(p => p.IdentityRole.Id == perm.Id);
                if (existing == null && !isExcluded)
                {
                    rolapAdmin.ApplicationRolePermission.Add(new ApplicationRolePermission()
                    {
                        IdentityRole = perm,
                    });
                }
                else if (existing != null && isExcluded)
                {
                    // Taking the row out of the loaded collection is how the exclusion reaches the
                    // database at the next save.
                    rolapAdmin.ApplicationRolePermission.Remove(existing);
                }
            }

            // The administrator account is linked only when it exists. The administrator parameter
            // passed into this method is matched by its user name, the default one when none is passed.
            var adminUserName = administrator?.UserName ?? DefaultAdminUserName;
            // Like the importer lookup, this does not filter by company.
            var admin = await context.Users.FirstOrDefaultAsync(c => c.UserName.Equals(adminUserName));
            if (admin != null && rolapAdmin.ApplicationRoleApplicationUser.All(c => c.ApplicationUser != admin))
            {
                admin.ApplicationRoleApplicationUser.Add(new ApplicationRoleApplicationUser()
                {
                    ApplicationRole = rolapAdmin,
                });
            }
            // Writes the administrator's permission additions and removals together with the user
            // link.
            await context.SaveChangesAsync();
            #endregion

            #region Worker
            // Only permissions are included here, because this section never links users to the
            // worker role.
            var rolaWorker = await context.ApplicationRoles
                
                .Include(c => c.ApplicationRolePermission)
                .SingleOrDefaultAsync(c =>
                    c.Shortcut == "pracownik" &&
                    c.CompanyId == company.Id
                    );
            if (rolaWorker == null)
            {
                rolaWorker = new ApplicationRole
                {
                    Name = "Pracownik",
                    NormalizedName = "PRACOWNIK",
                    Shortcut = "pracownik",
                    IsActive = true,
                    Company = company,
                    ErpName = string.Empty
                };
                await context.ApplicationRoles.AddAsync(rolaWorker);
                await context.SaveChangesAsync();
                // The reload includes both collections so the permission additions below go onto a
                // tracked, loaded list.
                rolaWorker = await context.ApplicationRoles
                    
                .Include(c => c.ApplicationRolePermission)
                .Include(c => c.ApplicationRoleApplicationUser)
                .SingleAsync(c =>
                    c.Shortcut == "pracownik" &&
                    c.CompanyId == company.Id
                    );

                // All eleven permissions are fetched before any is attached. If one is missing, an
                // exception is thrown after the role itself was saved above. A later run then
                // finds the role and skips this branch.
                var canStructureAndContactUpload = await context.Roles.SingleAsync(c => c.NormalizedName == "canStructureAndContact".ToUpper());
                var canStructureAndContactView = await context.Roles.SingleAsync(c => c.NormalizedName == "canStructureAndContactView".ToUpper());
                // AuthRoles.FindRoleName turns each AuthRoles constant into its role name, which
                // is then upper-cased to compare against NormalizedName.
                var canStructure = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanApplication).ToUpper());
                var canstructureview = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanApplicationView).ToUpper());
                var canstructureupload = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanApplicationBalanceWidget).ToUpper());
                var wniosek = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanApplicationQrAdd).ToUpper());
                var podrozCrud = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanApplicationCreate).ToUpper());
                var calendarAddPermission = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanRoot).ToUpper());
                var calendarConfigPermission = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanRootLoggedIn).ToUpper());
                var filesReadPermission = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanSalaryPayslipOrder).ToUpper());
                var pieniazkiPermission = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanCalendarWorkTimeTypeWork).ToUpper());
                // No existence checks are needed because the role was just created and holds no
                // permissions yet. The rows stay in memory until the save below.
                rolaWorker.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = canStructureAndContactUpload });
                rolaWorker.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = canStructureAndContactView });
                rolaWorker.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = canStructure });
                rolaWorker.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = canstructureview });
                rolaWorker.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = wniosek });
                rolaWorker.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = podrozCrud });
                rolaWorker.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = calendarAddPermission });
                rolaWorker.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = calendarConfigPermission });
                rolaWorker.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = filesReadPermission });
                rolaWorker.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = pieniazkiPermission });
                rolaWorker.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = canstructureupload });
            }
            // This save runs on both paths. When the role already existed, nothing from this
            // section is pending.
            await context.SaveChangesAsync();

            #endregion

            #region Manager
            // Permissions for this role are set only on creation. Changes to the list below do not
            // reach companies whose manager role already exists.
            var rolaManager = await context.ApplicationRoles
                
                .Include(c => c.ApplicationRolePermission)
                .Include(c => c.ApplicationRoleApplicationUser)
                .SingleOrDefaultAsync(c =>
                    c.Shortcut == "kierownik" &&
                    c.CompanyId == company.Id
                    );
            if (rolaManager == null)
            {
                rolaManager = new ApplicationRole
                {
                    Name = "Kierownik",
                    NormalizedName = "KIEROWNIK",
                    Shortcut = "kierownik",
                    IsActive = true,
                    Company = company
                };
                await context.ApplicationRoles.AddAsync(rolaManager);
                await context.SaveChangesAsync();
                // This reload has no Include calls, unlike the other sections, and matches only by
                // shortcut and company.
                rolaManager = await context.ApplicationRoles
                .SingleAsync(c =>
                    c.Shortcut == "kierownik" &&
                    c.CompanyId == company.Id
                    );

                // Three of these permissions, the CanRoot, CanRootLoggedIn and
                // CanCalendarWorkTimeTypeWork ones, are also given to the worker role.
                var wytworzenie = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanApplicationAcceptForce).ToUpper());
                var planowane = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanApplicationCreateForUser).ToUpper());
                var klient = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanStructureAndContactUserDetails).ToUpper());
                var DawstwoRead = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanStructureAndContactUserDetailsHistory).ToUpper());
                var admRead = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanRoot).ToUpper());
                var obiektyRead = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanRootLoggedIn).ToUpper());
                var dostawcyKrajPolRead = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanCalendarWorkTimeTypeWork).ToUpper());

                rolaManager.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = wytworzenie });
                rolaManager.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = planowane });
                rolaManager.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = klient });
                rolaManager.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = DawstwoRead });
                rolaManager.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = admRead });
                rolaManager.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = obiektyRead });
                rolaManager.ApplicationRolePermission.Add(new ApplicationRolePermission() { IdentityRole = dostawcyKrajPolRead });
                // The manager's permissions are saved only inside this branch, so a run that finds
                // the role already present writes nothing for it.
                await context.SaveChangesAsync();
            }
            #endregion
        }
    }
}
