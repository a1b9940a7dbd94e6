/*
 * Builds the profile of the calling user for a GET "current" request. It loads the user from the
 * cache and keeps only the companies where the user holds the root-login role. Those companies are
 * filled in with details read from the database. When the claims carry a company id, it also adds
 * the password-expiry flag, the roles and an avatar link. Some related fields are cleared before
 * the resource is returned.
 */
using Application.Controllers.Resources;
using Application.Core.Authorization;
using Application.DomainExtensions;
using Application.Mapping;
using AutoMapper;
using Domain;
using Domain.Common;
using Domain.Enums;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Presentation.Controllers
{
    public partial class ApplicationUserController : CoreController
    {
        [HttpGet("current")]
        public async Task<IActionResult> CurrentAsync()
        {
            // The null-forgiving operator only silences the compiler, so this code relies on the
            // cache holding the calling user.
            var user = _cache.Find(UserId)!;
            var resource = user.ToApplicationUserResource();            

            var access = new List<string>();
            foreach (var userCompanyId in resource.ApplicationUserCompany.Select(c => c.CompanyId))
            {
                // new Guid throws FormatException if a CompanyId string is not a valid GUID. The
                // final true argument is passed through to InRole as given.
                if (user.InRole(new Guid(userCompanyId), _cache, AuthRoles.CanRootLoggedIn, true))
                {
                    access.Add(userCompanyId);
                }
            }

            // Every company row is read, but only the listed columns are selected. Matching to the
            // user's companies happens in memory below.
            var companies = await _context.Companies.Select(c => new
            {
                c.Id,
                c.Name,
                c.Shortcut,
                c.Timezone,
                c.ImportStatus,
                c.IsActive,
                c.UseErp,
                c.GuardType,
                c.GuardForCloudModuleEnabled,
                c.GuardForPayrollModuleEnabled,
                c.LogoLink,
            }).ToArrayAsync();

            resource.ApplicationUserCompany = resource
                .ApplicationUserCompany
                .Where(c => access.Contains(c.CompanyId))
                .Select(c =>
                {
                    // Matching is exact string equality between the Guid's default text form and
                    // CompanyId. If no company matches, the defaults below apply: empty strings,
                    // ImportStatus.Success, false flags, GuardType.None and a null logo.
                    var item = companies.FirstOrDefault(q => q.Id.ToString() == c.CompanyId);
                    return new ApplicationUserCompanyResource
                    {
                        CompanyId = c.CompanyId,
                        CompanySymbol = item is null ? string.Empty : item.Shortcut,
                        CompanyName = item is null ? string.Empty : item.Name,
                        CompanyTimezone = item is null ? string.Empty : item.Timezone,
                        ImportStatus = item is not null ? item.ImportStatus : ImportStatus.Success,
                        CompanyIsActive = item is not null && item.IsActive,
                        UseErp = item is not null && item.UseErp,
                        GuardType = item is not null ? item.GuardType : GuardType.None,
                        GuardForCloudModuleEnabled = item is not null && item.GuardForCloudModuleEnabled,
                        GuardForPayrollModuleEnabled = item is not null && item.GuardForPayrollModuleEnabled,
                        LogoLink = item?.LogoLink
                    };
                }).ToList();

            var companyId = GetCompanyIdFromClaims();
            var isCompanyMissing = string.IsNullOrWhiteSpace(companyId);

            // Without a company claim, the password flag, roles and avatar are left as the mapping
            // produced them.
            if (!isCompanyMissing)
            {
                resource.PasswordLifeTimeGone = !await _securityRepository.PasswordLifeTimeValid(user);

                resource.Roles = _mapper.Map<List<ApplicationRole>, List<ApplicationRoleResource>>(user.ApplicationRoleApplicationUser.Where(c => c.ApplicationRole.IsActive == true).Select(c => c.ApplicationRole).ToList());

                // An admin gets every role of the claimed company instead, with no IsActive filter
                // on that query.
                if (user.ApplicationRoleApplicationUser.Any(c => c.ApplicationRole.Shortcut == "admin"))
                {
                    var guidCompanyId = new Guid(companyId);
                    var roles = await _context.ApplicationRoles.Where(c => c.CompanyId == guidCompanyId).ToListAsync();
                    resource.Roles = _mapper.Map<List<ApplicationRole>, List<ApplicationRoleResource>>(roles);
                }

                // Permission lists are removed from each returned role.
                foreach (var role in resource.Roles)
                {
                    role.Permissions = null;
                    role.PermissionsToUpdate = null;
                }
            }

            if (user.HasPhoto && !isCompanyMissing)
                resource.Avatar = $"{_options.EPracownikApiPath}api/applicationUser/photo/{user.Id}";

            // These fields are cleared before the resource is returned.
            resource.Deputy = null;
            resource.Manager = null;
            resource.ForeignIds = null;

            return Ok(resource);
        }
    }
}
