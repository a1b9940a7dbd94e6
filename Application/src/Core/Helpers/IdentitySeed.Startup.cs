/*
 * Seeds identity data at startup inside one DI scope. It first rewrites existing role names
 * through FirstCharToLower, creates any missing role from AuthRoles.AllRoles and, on the run that
 * creates certain roles, adds permission rows for existing application roles and users. Next it
 * adds a default company with basic roles if the database has none, ensures the admin and importer
 * accounts exist with their roles and application-role links, and attaches both accounts to that
 * new company. It ends with SeedOrderedPermissions. The steps build on each other: roles must
 * exist before users are put into them, and several SaveChangesAsync calls commit each stage on
 * its own.
 */
using Domain;
using Domain.ApplicationModel;
using Domain.Helpers;
using Application.Core.Authorization;
using Application.Abstractions;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace Application.Core.Helpers;

/// <summary>
/// Tworzy bazowe role aplikacji i konta seedowe przy starcie API.
/// </summary>
public static partial class IdentitySeed
{
    public static async Task SeedIdentity(IServiceProvider serviceProvider)
    {
        // The scope supplies scoped services such as the managers and the database context, and it
        // is disposed when the method returns.
        using var scope = serviceProvider.CreateScope();

        var roleManager = scope.ServiceProvider.GetRequiredService<RoleManager<IdentityRole>>();
        var userManager = scope.ServiceProvider.GetRequiredService<UserManager<ApplicationUser>>();
        var _context = scope.ServiceProvider.GetService<IAppDbContext>();
        var setting = scope.ServiceProvider.GetRequiredService<IOptions<ErpSystemSettings>>().Value;

        var systemPermissions = Authorization.AuthRoles.AllRoles;

        // Every existing role name is passed through FirstCharToLower, the same transform used for
        // new names below, so that the RoleExistsAsync checks compare names of the same form. The
        // change is saved through _context.SaveChangesAsync, not through roleManager.UpdateAsync.
        var allRoles = await roleManager.Roles.ToListAsync();
        allRoles.ForEach(c => c.Name = c.Name!.FirstCharToLower());
        await _context!.SaveChangesAsync();


        // Iterates the values of the AllRoles map. Each role is created only if it is missing, so
        // a second start creates nothing new.
        foreach (var role in systemPermissions.Select(c => c.Value))
        {
            #region nadanie uprawnien

            var newRoleName = role.Name.FirstCharToLower();

            // The back-fill blocks below run only on the pass that first creates their trigger
            // role, so each back-fill happens once per database.
            if (!await roleManager.RoleExistsAsync(newRoleName))
            {
                await roleManager.CreateAsync(new IdentityRole(newRoleName));

                //nadawanie uprawnien roli rootCore oraz LoggedIn
                if (newRoleName == AuthRoles.FindRoleName(AuthRoles.CanCalendarWorkTimeTypePresence, true))
                {
                    // These lookups expect the CanCalendarWorkTime, work and remote-work roles to
                    // exist already, either from an earlier run or from earlier entries in
                    // AllRoles.
                    var coreIdentity = await roleManager.FindByNameAsync(AuthRoles.FindRoleName(AuthRoles.CanCalendarWorkTime, true));
                    var rootCore = await roleManager.FindByNameAsync(AuthRoles.FindRoleName(AuthRoles.CanCalendarWorkTimeTypeWork, true));
                    var loggedInRole = await roleManager.FindByNameAsync(AuthRoles.FindRoleName(AuthRoles.CanCalendarWorkTimeTypeRemoteWork, true));

                    var allRolesFromContext =
                        await _context.ApplicationRoles
                            .Include(c => c.ApplicationRolePermission)
                            .ToListAsync();

                    foreach (var nadaniePermisjiUzytkownikom in allRolesFromContext)
                    {
                        // Names are matched exactly and with case, so only application roles named
                        // exactly "Pracownik" or "Kierownik" are extended.
                        if (nadaniePermisjiUzytkownikom.Name == "Pracownik" || nadaniePermisjiUzytkownikom.Name == "Kierownik")
                        {
                            // A role gains the two work-time permissions only if it already holds
                            // CanCalendarWorkTime. For example, a "Kierownik" role with that
                            // permission gets two new rows, and a "Pracownik" role without it is
                            // left unchanged.
                            if (nadaniePermisjiUzytkownikom.ApplicationRolePermission.Any(c => c.IdentityRoleId == coreIdentity!.Id))
                            {
                                nadaniePermisjiUzytkownikom.ApplicationRolePermission.Add(new ApplicationRolePermission
                                {
                                    IdentityRoleId = rootCore!.Id
                                });
                                nadaniePermisjiUzytkownikom.ApplicationRolePermission.Add(new ApplicationRolePermission()
                                {
                                    IdentityRoleId = loggedInRole!.Id
                                });
                            }
                        }
                    }
                    // One save commits the permission rows added for all matching roles.
                    await _context.SaveChangesAsync();
                }

                //nadawanie uprawnien rootCore oraz LoggedIn uprawnien nadrzędnych dla roli
                if (newRoleName == AuthRoles.FindRoleName(AuthRoles.CanRootLoggedIn, true))
                {
                    // The master entry "ROOT.CORE" points to the CanRoot role. The child entry
                    // "ROOT.LOGGED_IN" points to the role just created.
                    var masterRole = "ROOT.CORE";
                    var rootCore = await roleManager.FindByNameAsync(AuthRoles.FindRoleName(AuthRoles.CanRoot, true));
                    var masterRoleRootLoggedIn = "ROOT.LOGGED_IN";
                    var loggedInRole = await roleManager.FindByNameAsync(newRoleName);

                    var additionalUserPermissionList = new List<AdditionalUserPermission>();
                    // Loads only each user's Id and the IDs of that user's companies. Users with
                    // no company links produce no rows below.
                    var usersPermisions = await _context.Users.Select(c => new
                    {
                        c.Id,
                        CompanyIds = c.ApplicationUserCompany.Select(company => company.CompanyId)
                    }).ToListAsync();


                    // Each user and company pair gets two rows: a parent row and a child row. For
                    // example, a user linked to three companies adds six AdditionalUserPermission
                    // rows.
                    foreach (var user in usersPermisions)
                    {
                        foreach (var userCompanyId in user.CompanyIds)
                        {
                            var rootPermisjaWierszNodMaster = new AdditionalUserPermission
                            {
                                CompanyId = userCompanyId,
                                Name = masterRole,
                                IsParent = true,
                                IdentityRoleId = rootCore!.Id,
                                ApplicationUserId = user.Id
                            };
                            var rootPermisja = new AdditionalUserPermission
                            {
                                CompanyId = userCompanyId,
                                Name = masterRoleRootLoggedIn,
                                IsParent = false,
                                IdentityRoleId = loggedInRole!.Id,
                                ApplicationUserId = user.Id
                            };
                            additionalUserPermissionList.Add(rootPermisjaWierszNodMaster);
                            additionalUserPermissionList.Add(rootPermisja);
                        }
                    }
                    // Skips the insert and the save when no user has any company link.
                    if (additionalUserPermissionList.Count > 0)
                    {
                        await _context.AddRangeAsync(additionalUserPermissionList);
                        await _context.SaveChangesAsync();
                    }
                }
                #endregion
            }
        }

        #region Company - dodanie usera importujacego do instancji
        // The result is kept and checked again at the end of the method, so the seed accounts are
        // attached to companies only on the run that creates the first company.
        var anyComapny = await _context.Companies.AnyAsync();

        if (!anyComapny)
        {
            var comp = new Company()
            {
                Name = "Administracja",
                Shortcut = "Administracja",
                IsActive = true,
                ImportStatus = Domain.Common.ImportStatus.MustBeImported
            };

            comp.SetMsSqlPassword("test");

            await _context.Companies.AddAsync(comp);
            // Saving first gives the company its key before CreateBasicRoles uses it.
            await _context.SaveChangesAsync();
            await CreateBasicRoles(_context, comp);
        }
        #endregion

        #region PowerUser

        var powerUsser = new ApplicationUser
        {
            UserName = DefaultAdminUserName,
            Email = DefaultAdminEmail,
            FirstName = DefaultAdminUserName,
            LastName = DefaultAdminUserName,
            DisplayName = "Admin Admin",
            PasswordWasReset = true
        };

        #region Tworzenie uzytkownika root

        // The admin account is looked up by e-mail, not by user name.
        var userExists = await userManager.FindByEmailAsync(powerUsser.Email!);

        if (userExists is null)
        {
            var resultUser = await userManager.CreateAsync(powerUsser, IdentitySeed.DefaultAdminPassword);

            if (resultUser.Succeeded)
            {
                // The admin is put into every system role, with names built by the same
                // FirstCharToLower transform used when the roles were created.
                await userManager.AddToRolesAsync(powerUsser, systemPermissions.Select(c => c.Value.Name.FirstCharToLower()).ToList());

                // Links the new admin to every application role whose NormalizedName is "ADMIN".
                var allRolesFromContext = await _context!.ApplicationRoles.Include(c => c.ApplicationRolePermission).Include(c => c.ApplicationRoleApplicationUser).Where(c => c.NormalizedName == "ADMIN").ToListAsync();

                // W tym miejscu admin dostanie dawo do administracji bisonem
                allRolesFromContext.ForEach(c =>
                {
                    c.ApplicationRoleApplicationUser.Add(new ApplicationRoleApplicationUser()
                    {
                        ApplicationUserId = powerUsser.Id
                    });
                });

                // With ASP.NET Core Identity's default hasher, each hash carries its own random
                // salt. This history hash therefore differs from the stored PasswordHash but
                // verifies the same password.
                var hashedPass = userManager.PasswordHasher.HashPassword(powerUsser, DefaultAdminPassword);

                powerUsser.PasswordHistories.Add(new PasswordHistory()
                {
                    Hash = hashedPass
                });
                powerUsser.PasswordWasReset = true;
                // CreateAsync has already given powerUsser its Id, so the role links and the
                // history entry can refer to it in this save.
                await _context!.SaveChangesAsync();
            }
        }
        else
        {
            // For an existing admin, only the system roles it lacks are added, one call per role.
            // The check uses case-sensitive Equals on the lower-first names.
            var userRoles = await userManager.GetRolesAsync(userExists);

            foreach (var permission in systemPermissions.Values)
            {
                var name = permission.Name.FirstCharToLower();

                if (userRoles.Any(c => c.Equals(name)))
                    continue;

                await userManager.AddToRoleAsync(userExists, name);
            }
        }

        #endregion
        #endregion

        #region Importer

        var importerUser = new ApplicationUser
        {
            UserName = "importer",
            Email = "importer@mail.example",
            FirstName = "importer",
            LastName = "importer",
            PasswordWasReset = true
        };

        // Reuses userExists for the importer lookup, again by e-mail.
        userExists = await userManager.FindByEmailAsync(importerUser.Email);

        if (userExists is null)
        {
            var resultUser = await userManager.CreateAsync(importerUser, DefaultImporterPassword);

            if (resultUser.Succeeded)
            {
                // The importer gets only the canAdministrationImport identity role, not the full
                // system role set.
                await userManager.AddToRoleAsync(importerUser, "canAdministrationImport");

                // Links the new importer to every application role whose NormalizedName is
                // "IMPORTER", the same way the admin is linked to ADMIN roles.
                var allRolesFromContext = await _context!.ApplicationRoles.Include(c => c.ApplicationRolePermission).Include(c => c.ApplicationRoleApplicationUser).Where(c => c.NormalizedName == "IMPORTER").ToListAsync();

                allRolesFromContext.ForEach(c =>
                {
                    c.ApplicationRoleApplicationUser.Add(new ApplicationRoleApplicationUser()
                    {
                        ApplicationUserId = importerUser.Id
                    });
                });

                var hashedPass = userManager.PasswordHasher.HashPassword(importerUser, DefaultImporterPassword);
                importerUser.PasswordHistories.Add(new PasswordHistory()
                {
                    Hash = hashedPass
                });
                await _context!.SaveChangesAsync();
            }
        }
        else
        {
            // For an existing importer, this links every IMPORTER role that it is not linked to yet.
            var allRolesFromContext = await _context!.ApplicationRoles.Include(c => c.ApplicationRolePermission).Include(c => c.ApplicationRoleApplicationUser).Where(c => c.NormalizedName == "IMPORTER").ToListAsync();

            allRolesFromContext.Where(c => c.ApplicationRoleApplicationUser.All(l => l.ApplicationUserId != userExists.Id)).ToList().ForEach(c =>
            {
                c.ApplicationRoleApplicationUser.Add(new ApplicationRoleApplicationUser()
                {
                    ApplicationUserId = userExists.Id
                });
            });
            await _context!.SaveChangesAsync();
        }

        #endregion

        #region Przypisanie użytkownika importera do zanlezionych rekordów

        // Runs only when no company existed at the start. The listed companies are then the one
        // created above.
        if (!anyComapny)
        {
            var anycompanyComapnyOK = await _context.Companies.ToListAsync();

            foreach (var company in anycompanyComapnyOK)
            {
                // Each company gets a membership for both seed accounts, built from their user
                // name, e-mail and user object.
                company.ApplicationUserCompany.Add(new(powerUsser.UserName!, powerUsser.Email!, null, false, powerUsser));
                company.ApplicationUserCompany.Add(new(importerUser.UserName!, importerUser.Email!, null, false, importerUser));
            }
            await _context.SaveChangesAsync();
        }
        #endregion

        // Runs last, with the same role manager, context and settings, after all roles and seed
        // accounts are in place.
        await SeedOrderedPermissions(roleManager, _context, setting);
    }
}
