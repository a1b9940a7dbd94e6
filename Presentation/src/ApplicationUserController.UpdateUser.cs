/*
 * Applies administrator edits to a user's profile and role settings within the current company.
 * UpdateUser loads the user's company membership with its linked account and compares each
 * incoming field with the stored value. It copies over only the fields that differ and records
 * each difference as a "[Field]:'old'->'new';" entry in a pooled StringBuilder. UpdateUserRoles
 * does the same for the SelectedAll flag of each listed role link. Both methods commit through
 * _repository first, write the accumulated text to _sepLogger only when something changed, and
 * refresh _cache and notify _hub.
 */
using System.Security.Claims;
using Application.Controllers.Resources;
using Application.Signalr;
using AutoMapper;
using Domain;
using Domain.StringBuilderPools;
using Domain.Enums;
using Domain.Helpers;
using Hangfire;
using Application.Extensions;
using Application.Core.Helpers;
using FluentValidation;
using Google.Apis.Auth;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.RateLimiting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;


namespace Presentation.Controllers;

[Authorize]
public partial class ApplicationUserController : CoreController
{
    /// <summary>
    /// Each field is compared separately, so a request that changes nothing writes no log entry.
    /// The uniqueness checks run only for fields that actually differ.
    /// </summary>
    [HttpPost]
    [Route("UpdateUser")]
    public async Task<IActionResult> UpdateUser(string userId, [FromBody] UpdateUserCompanyResource resource)
    {
        var companyId = GuidCompanyId;

        // Trimming runs before the ModelState check, but ModelState holds the result of binding
        // before this method ran, so the trimmed values are not revalidated.
        resource.TrimAllStringsInObject(resource.GetType());

        if (!ModelState.IsValid)
            return BadRequest(ModelState.GetMessage());

        // Blank DomainUser becomes null so that a stored null and an incoming empty or whitespace
        // string compare equal below and are not logged as a change.
        if (string.IsNullOrWhiteSpace(resource.DomainUser))
            resource.DomainUser = null;

        if (resource.UserName != null)
            resource.UserName = resource.UserName.ReplaceWhitespace("").RemoveDiacritics();

        if (resource.Email != null)
            resource.Email = resource.Email.ReplaceWhitespace("");

        var applicationUserCompany = await _context.ApplicationUserCompany
            .Include(c => c.ApplicationUser)
            .FirstOrDefaultAsync(c => c.ApplicationUserId == userId && c.CompanyId == companyId);

        if (applicationUserCompany == null)
            return NotFound();

        // The account whose shared UserName is admin, in any letter case, cannot be edited here.
        // The check reads the account's UserName, not the company-level one.
        if (applicationUserCompany.ApplicationUser.UserName.Equals("admin", StringComparison.InvariantCultureIgnoreCase))
            return Forbid();

        // The pooled builder is disposed when the method exits, including on the early BadRequest
        // returns.
        using var stringBuilder = StringBuilderPool.Acquire();
        var sb = stringBuilder.Builder;

        if (applicationUserCompany.Email != resource.Email)
        {
            // Uniqueness is case-insensitive through ToUpper, limited to the same company, and
            // excludes this user's own row. An empty or whitespace email skips the query, so
            // several users may have no email.
            var isEmailExist = !string.IsNullOrWhiteSpace(resource.Email) && await _context.ApplicationUserCompany
                .AnyAsync(c => c.Email != null && c.Email.ToUpper() == resource.Email.ToUpper() && c.CompanyId == companyId && c.ApplicationUserId != userId);

            // Returning here commits nothing, since Commit is only reached at the end of the
            // method.
            if (isEmailExist)
                return BadRequest("0x00028"); // Email is already taken

            sb.Append("[Email]:'");
            sb.Append(applicationUserCompany.Email);
            sb.Append("'->'");
            sb.Append(resource.Email);
            sb.Append("';");
            applicationUserCompany.Email = resource.Email;
        }
        
        if (applicationUserCompany.PhoneNumber != resource.PhoneNumber)
        {
            sb.Append("[PhoneNumber]:'");
            sb.Append(applicationUserCompany.PhoneNumber);
            sb.Append("'->'");
            sb.Append(resource.PhoneNumber);
            sb.Append("';");
            applicationUserCompany.PhoneNumber = resource.PhoneNumber;
        }

        // The converted date is compared with the stored BirthDate, and both are logged in
        // yyyy-MM-dd form.
        var date = resource.BirthDate.ToDateTime();

        if (applicationUserCompany.ApplicationUser.BirthDate != date)
        {
            sb.Append("[BirthDate]:'");
            sb.Append(applicationUserCompany.ApplicationUser.BirthDate.ToString("yyyy-MM-dd"));
            sb.Append("'->'");
            sb.Append(date.ToString("yyyy-MM-dd"));
            sb.Append("';");
            applicationUserCompany.ApplicationUser.BirthDate = date;
        }

        // UserName was normalized above, so the uniqueness query and the stored value both use
        // that form. As with email, the check is case-insensitive, same company and other users
        // only.
        if (applicationUserCompany.UserName != resource.UserName)
        {
            var isUserNameExist = await _context.ApplicationUserCompany
                .AnyAsync(c => c.UserName != null && c.UserName.ToUpper() == resource.UserName.ToUpper() && c.CompanyId == companyId && c.ApplicationUserId != userId);

            if (isUserNameExist)
                return BadRequest("0x00018"); // UserName is already taken

            sb.Append("[UserName]:'");
            sb.Append(applicationUserCompany.UserName);
            sb.Append("'->'");
            sb.Append(resource.UserName);
            sb.Append("';");

            applicationUserCompany.UserName = resource.UserName;
        }

        // The resource carries a positive ErpUpdate flag, while the membership row stores its
        // inverse. ErpUpdate true means DisableErpUpdate false, and the log shows the stored,
        // inverted values.
        if (applicationUserCompany.DisableErpUpdate != !resource.ErpUpdate)
        {
            sb.Append("[Disable Erp Flag (company data)]:'");
            sb.Append(applicationUserCompany.DisableErpUpdate);
            sb.Append("'->'");
            sb.Append(!resource.ErpUpdate);
            sb.Append("';");
            applicationUserCompany.DisableErpUpdate = !resource.ErpUpdate;
        }

        if (applicationUserCompany.ApplicationUser.FirstName != resource.FirstName)
        {
            sb.Append("[FirstName]:'");
            sb.Append(applicationUserCompany.ApplicationUser.FirstName);
            sb.Append("'->'");
            sb.Append(resource.FirstName);
            sb.Append("';");
            applicationUserCompany.ApplicationUser.FirstName = resource.FirstName;
        }

        if (applicationUserCompany.ApplicationUser.LastName != resource.LastName)
        {
            sb.Append("[LastName]:'");
            sb.Append(applicationUserCompany.ApplicationUser.LastName);
            sb.Append("'->'");
            sb.Append(resource.LastName);
            sb.Append("';");
            applicationUserCompany.ApplicationUser.LastName = resource.LastName;
        }

        if (applicationUserCompany.ApplicationUser.DomainUser != resource.DomainUser)
        {
            sb.Append("[DomainUser]:'");
            sb.Append(applicationUserCompany.ApplicationUser.DomainUser);
            sb.Append("'->'");
            sb.Append(resource.DomainUser);
            sb.Append("';");
            applicationUserCompany.ApplicationUser.DomainUser = resource.DomainUser;
        }

        // Same inversion as the company-level flag, applied to the shared account through
        // UserErpUpdate.
        if (applicationUserCompany.ApplicationUser.DisableErpUpdate != !resource.UserErpUpdate)
        {
            sb.Append("[Disable Erp Flag (common data)]:'");
            sb.Append(applicationUserCompany.ApplicationUser.DisableErpUpdate);
            sb.Append("'->'");
            sb.Append(!resource.UserErpUpdate);
            sb.Append("';");
            applicationUserCompany.ApplicationUser.DisableErpUpdate = !resource.UserErpUpdate;
        }

        if (applicationUserCompany.ApplicationUser.Pesel != resource.Pesel)
        {
            sb.Append("[Pesel]:'");
            sb.Append(applicationUserCompany.ApplicationUser.Pesel);
            sb.Append("'->'");
            sb.Append(resource.Pesel);
            sb.Append("';");
            applicationUserCompany.ApplicationUser.Pesel = resource.Pesel;
        }

        if (applicationUserCompany.ApplicationUser.ForExport != resource.ForExport)
        {
            sb.Append("[ForExport]:'");
            sb.Append(applicationUserCompany.ApplicationUser.ForExport);
            sb.Append("'->'");
            sb.Append(resource.ForExport);
            sb.Append("';");
            applicationUserCompany.ApplicationUser.ForExport = resource.ForExport;
        }

        // DisplayName is rebuilt on every call as LastName, a space, then FirstName, using the
        // values now on the entity. For example, FirstName A and LastName B give "B A". It is not
        // logged.
        applicationUserCompany.ApplicationUser.DisplayName = $"{applicationUserCompany.ApplicationUser.LastName} {applicationUserCompany.ApplicationUser.FirstName}";

        // Commit runs before logging and before the cache and hub refresh, so those steps follow
        // the saved state.
        await _repository.Commit();

        // A log entry is written only if at least one field differed.
        if (!string.IsNullOrWhiteSpace(sb.ToString()))
            _sepLogger.Success(UserId, companyId, OperationType.Update, "NAVIGATION.ADMINISTRATION", "User_updated", sb.ToString());
        
        // The user is reloaded after the commit, and this instance is what both the cache and the
        // hub receive.
        var user = await _applicationUserRepository.FindByIdAsync(userId, true);
        _cache.UpdateOrCreateUser(user);
        await _hub.UserUpdate(user, companyId.ToString(), await _companyRepository.LoadInfoStructureAndContacModule(companyId.ToString()));

        return Ok();
    }

    /// <summary>
    /// Only the SelectedAll flag of existing role links is changed. The user must belong to the
    /// current company, and each permission is matched to a link by RoleId.
    /// </summary>
    [HttpPost]
    [Route("UpdateUserRoles")]
    public async Task<IActionResult> UpdateUserRoles(string userId, [FromBody] UpdateUserRoleResource model)
    {
        try
        {
            var companyId = GuidCompanyId;

            var isUserInCompany = await _context.ApplicationUserCompany
                .AnyAsync(c => c.ApplicationUserId == userId && c.CompanyId == companyId);

            if (!isUserInCompany)
                return NotFound();

            var user = await _applicationUserRepository.FindByIdAsync(userId, true);

            using (var stringBuilder = StringBuilderPool.Acquire())
            {
                StringBuilder sb = stringBuilder.Builder;

                foreach (var permission in model.Permissions)
                {
                    var applicationUserRoleApplicationUser = user.ApplicationRoleApplicationUser.FirstOrDefault(c => c.ApplicationRoleId == permission.RoleId);

                    // Links whose ConfirmedBy equals the calling user's id are left unchanged and
                    // are not logged.
                    if (applicationUserRoleApplicationUser.ConfirmedBy != UserId)
                    {
                        if (permission.SelectedAll != applicationUserRoleApplicationUser.SelectedAll)
                        {
                            // Entries are prefixed with the role name, and bools print as True or
                            // False, e.g. "[Role:X][Are all Closed Orders]:'False'->'True';".
                            sb.Append("[Role:").Append(applicationUserRoleApplicationUser.ApplicationRole.Name);
                            sb.Append("][Are all Closed Orders]:'");
                            sb.Append(applicationUserRoleApplicationUser.SelectedAll);
                            sb.Append("'->'");
                            sb.Append(permission.SelectedAll);
                            sb.Append("';");
                            applicationUserRoleApplicationUser.SelectedAll = permission.SelectedAll;
                        }
                    }
                }

                await _repository.Commit();

                // The cache gets a fresh load that includes roles. The hub is sent the user
                // instance edited above.
                var userWithRoles = await _applicationUserRepository.FindByIdWithRolesAsync(user.Id);
                
                _cache.UpdateOrCreateUser(userWithRoles);
                await _hub.UserUpdate(user, companyId.ToString(), await _companyRepository.LoadInfoStructureAndContacModule(companyId.ToString()));

                // Logging comes after the commit and the notifications, and happens only when at
                // least one flag changed.
                if (sb.Length > 0)
                    _sepLogger.Success(UserId, companyId, OperationType.Update, "NAVIGATION.ADMINISTRATION", "User_roles_updated", sb.ToString());

                return Ok();
            }
        }
        catch (Exception)
        {
            throw;
        }
    }
}
