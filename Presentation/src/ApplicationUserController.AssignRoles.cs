/*
 * Updates a user's role memberships and extra per-permission grants within the current company,
 * then saves, reloads the user, refreshes the cache and pushes the change to connected clients.
 * The request picks one of two branches. When additional permissions were edited, roles whose
 * permissions are not all still selected are dropped, and extra grants are reconciled against what
 * the remaining roles already cover. Otherwise the role list is synced to the request and grants
 * duplicated by roles are pruned. Any exception thrown inside the try block is returned as a 400
 * with its message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Domain;
using Domain.ApplicationModel;
using AutoMapper;
using Newtonsoft.Json;
using Application.Controllers.Resources;
using Microsoft.AspNetCore.SignalR;
using Google.Apis.Auth;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Application.Controllers;
using Microsoft.AspNetCore.Http.Features;
using System.Text.Json;
using Microsoft.AspNetCore.Mvc;
using System.Data.Common;
using Application.Core.Helpers;

namespace Presentation.Controllers
{
    public partial class ApplicationUserController : CoreController
    {
        [HttpPost]
        [Route("AssignRemoveRoles/{userId:guid}")]
        public async Task<IActionResult> AssignRemoveRoles(string userId, [FromBody] UpdateUserRoleResource model)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState.GetMessage());
            // companyId scopes every filter below, so role links and grants that belong to other
            // companies are left untouched.
            var companyId = GuidCompanyId;
            if (!ModelState.IsValid)
                return BadRequest(ModelState);
            var foundUser = await _applicationUserRepository.FindByIdAsync(userId);
            if (foundUser == null)
            {
                return NotFound();
            }

            try
            {
                if (model.AdditionalPermissionsEdited)
                {
                    // A held company role is removed when at least one of its permissions is
                    // missing from the submitted list. For example, a role granting A and B with
                    // only A submitted is removed, and A can then survive as an extra grant
                    // further down.
                    var ownRolesToRemove = foundUser.ApplicationRoleApplicationUser.Where(c => c.CompanyId == companyId).ToList();
                    foreach (var role in ownRolesToRemove)
                    {
                        var toRemove = false;
                        foreach (var perm in role.ApplicationRole.ApplicationRolePermission)
                        {
                            if (model.AdditionalUserPermissions.All(c => c.Permission.IdentityRoleId != perm.IdentityRoleId))
                            {
                                toRemove = true;
                            }
                        }
                        if (toRemove)
                            foundUser.ApplicationRoleApplicationUser.Remove(role);
                    }

                    // Submitted permissions already supplied by a remaining role are dropped from
                    // the model so they are not stored as separate grants. The loop walks a copy
                    // because it removes from the model list.
                    var roles = foundUser.ApplicationRoleApplicationUser.Where(c => c.CompanyId == companyId).ToList();
                    var permissionsToRemove = model.AdditionalUserPermissions.ToList();
                    foreach (var perm in permissionsToRemove)
                    {
                        if (roles.Any(c => c.ApplicationRole.ApplicationRolePermission.Any(p => p.IdentityRoleId == perm.Permission.IdentityRoleId)))
                            model.AdditionalUserPermissions.Remove(perm);
                    }
                    // This is the union of permissions from the company roles still held after the
                    // removals above. The next three loops use it as the "already covered by a
                    // role" test.
                    var allPermissionsFromRoles = new List<ApplicationRolePermission>();
                    foundUser.ApplicationRoleApplicationUser.Where(c => c.CompanyId == companyId).ToList()
                        .ForEach(c => allPermissionsFromRoles.AddRange(c.ApplicationRole.ApplicationRolePermission));

                    // Extra grants that a role already provides are redundant. They are removed
                    // from the user's collection and also through the repository.
                    var additionalToRemove = foundUser.AdditionalRoles.Where(c => c.CompanyId == companyId).ToList();
                    foreach (var additionalPermission in additionalToRemove)
                    {
                        if (allPermissionsFromRoles.Any(c => c.IdentityRoleId == additionalPermission.IdentityRoleId))
                        {
                            foundUser.AdditionalRoles.Remove(additionalPermission);
                            _applicationUserRepository.RemoveAdditionalPermission(additionalPermission);
                        }
                    }
                    // Grants not backed by a role survive only if the request still selects the
                    // same permission as a non-header entry. Header entries never keep or create a
                    // grant.
                    var additionalToAdd = foundUser.AdditionalRoles.Where(c => c.CompanyId == companyId).ToList();
                    foreach (var perm in additionalToAdd)
                    {
                        if (!allPermissionsFromRoles.Any(c => c.IdentityRoleId == perm.IdentityRoleId))
                        {
                            if (!model.AdditionalUserPermissions.Where(c => !c.Permission.IsHeader).Any(c => c.Permission.IdentityRoleId == perm.IdentityRoleId))
                            {
                                foundUser.AdditionalRoles.Remove(perm);
                                _applicationUserRepository.RemoveAdditionalPermission(perm);
                            }
                        }
                    }
                    // Each selected non-header permission not covered by a role gets a company
                    // grant if one is missing. The permission's Parent is then passed to
                    // AddParentsIfNotExist. The grant list is rebuilt on each pass so that grants
                    // added in earlier passes are visible.
                    foreach (var permissionToUpdate in model.AdditionalUserPermissions.Where(c => !c.Permission.IsHeader).ToList())
                    {
                        if (!allPermissionsFromRoles.Any(c => c.IdentityRoleId == permissionToUpdate.Permission.IdentityRoleId)
                        )
                        {
                            if (!foundUser.AdditionalRoles.Where(c => c.CompanyId == companyId).Any(c => c.IdentityRoleId == permissionToUpdate.Permission.IdentityRoleId))
                            {
                                foundUser.AdditionalRoles.Add(new AdditionalUserPermission()
                                {
                                    IdentityRoleId = permissionToUpdate.Permission.IdentityRoleId,
                                    Name = permissionToUpdate.Permission.Name,
                                    IsParent = false,
                                    CompanyId = companyId
                                });
                            }
                            await AddParentsIfNotExist(
                                 foundUser.AdditionalRoles.Where(c => c.CompanyId == companyId).ToList()
                                 , permissionToUpdate.Permission.Parent
                                 , companyId
                                 , foundUser);
                        }
                    }
                }
                else
                {
                    // Held company roles that are absent from the request are removed unless one
                    // of the group checks below blocks the removal.
                    foreach (var currentPreviousUserRole in foundUser.ApplicationRoleApplicationUser.Where(c => c.CompanyId == companyId).ToList())
                    {
                        if (model.Roles.Any(c => c.Id == currentPreviousUserRole.ApplicationRoleId))
                        {
                            continue;
                        }
                        // A role with shortcut "kierownik" cannot be removed while the user is
                        // Manager or ManagerErp of any group in this company. The throw happens
                        // before any save and becomes a 400.
                        if (currentPreviousUserRole.ApplicationRole.Shortcut == "kierownik")
                        {
                            var manager = await _context.ApplicationUserGroup
                                .AnyAsync(c => (c.Manager || c.ManagerErp)
                                && c.ApplicationUserId == userId
                                && c.Group.CompanyId == companyId);
                            if (manager)
                                throw new Exception("Nie można odłączyć roli Kierownik od użytkownika który jest menedżerem grupy");
                        }
                        // A "pracownik" role is blocked while the user belongs to any group of
                        // this company, whatever their position in it.
                        if (currentPreviousUserRole.ApplicationRole.Shortcut == "pracownik")
                        {
                            var manager = await _context.ApplicationUserGroup
                                .AnyAsync(c => c.ApplicationUserId == userId
                                && c.Group.CompanyId == companyId);
                            if (manager)
                                throw new Exception("Nie można odłączyć roli Pracownik od użytkownika który jest pracownikiem grupy");
                        }
                        // Once any role is removed, every submitted permission whose
                        // Permission.CompanyId equals the current company is discarded. As a
                        // result, no grants for this company's permissions are processed later in
                        // this request.
                        model.AdditionalUserPermissions = model.AdditionalUserPermissions.Where(c => c.Permission.CompanyId != companyId).ToList();
                        foundUser.ApplicationRoleApplicationUser.Remove(currentPreviousUserRole);
                    }

                    // The existence check runs against all of the user's role links, not only this
                    // company's, so a role already linked is not added twice.
                    foreach (var roleToAdd in model.Roles.ToList())
                    {
                        if (!foundUser.ApplicationRoleApplicationUser.Any(c => c.ApplicationRoleId == roleToAdd.Id))
                        {
                            foundUser.ApplicationRoleApplicationUser.Add(new ApplicationRoleApplicationUser() { ApplicationRoleId = roleToAdd.Id });
                        }
                    }

                    // Saving and reloading here gives the new links their ApplicationRole and
                    // permission data before the coverage checks below.
                    await _unitOfWork.CompleteAsync();

                    foundUser = await _applicationUserRepository.FindByIdAsync(userId);
                    var roles = foundUser.ApplicationRoleApplicationUser.Where(c => c.CompanyId == companyId).ToList();

                    foreach (var perm in model.AdditionalUserPermissions.ToList())
                    {
                        if (roles.Any(c => c.ApplicationRole.ApplicationRolePermission.Any(p => p.IdentityRoleId == perm.Permission.IdentityRoleId)))
                            model.AdditionalUserPermissions.Remove(perm);
                    }
                    // Extra grants now covered by a role are removed from the user's collection
                    // only. Unlike the other branch, there is no repository call here.
                    var additional = foundUser.AdditionalRoles.Where(c => c.CompanyId == companyId).ToList();
                    foreach (var additionalPermission in additional)
                    {
                        if (roles.Any(c => c.ApplicationRole.ApplicationRolePermission.Any(p => p.IdentityRoleId == additionalPermission.IdentityRoleId)))
                            foundUser.AdditionalRoles.Remove(additionalPermission);
                    }
                    // In this branch only the parents are ensured. No grant for the permission
                    // itself is created here.
                    foreach (var permissionToUpdate in model.AdditionalUserPermissions.Where(c => !c.Permission.IsHeader).ToList())
                    {
                        await AddParentsIfNotExist(
                             foundUser.AdditionalRoles.Where(c => c.CompanyId == companyId).ToList()
                             , permissionToUpdate.Permission.Parent
                             , companyId
                             , foundUser);
                    }
                }
                // This shared final save is followed by a reload, so the cache, the hub message
                // and the response all reflect the persisted state.
                await _unitOfWork.CompleteAsync();
                foundUser = await _applicationUserRepository.FindByIdAsync(userId);

                // The cache is refreshed before clients are notified, so any reads prompted by the
                // notification see the updated user.
                _cache.UpdateOrCreateUser(foundUser);

                await _hub.UserUpdate(foundUser, CompanyId, await _companyRepository.LoadInfoStructureAndContacModule(CompanyId));
                var administrationUserWithRoles = AdministrationUserWithRolesResource.Map(foundUser, _mapper, CompanyId, true);
                return Ok(administrationUserWithRoles);
            }
            catch (Exception e)
            {
                // This also carries the group-protection messages thrown above back to the caller
                // as the response body.
                return BadRequest(e.Message);
            }
        }
    }
}
