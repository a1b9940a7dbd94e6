/*
 * Creates an account in the caller's company, or adds an existing person to it as a new company
 * membership. After trimming names and normalising usernames and phone numbers, it searches the
 * cache for someone with the same first name, last name and birth date who has no membership in
 * this company. Such a person is attached once the client confirms through AllowAddToCompany.
 * Everyone else becomes a new ApplicationUser after password, username, email and licence checks.
 * Both paths commit, log, refresh the user cache and push the user over SignalR to the company's
 * administrators.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Controllers.Resources;
using Microsoft.AspNetCore.Mvc;
using Domain;
using System.Security.Claims;
using System;
using Microsoft.AspNetCore.Authorization;
using Application.Signalr;
using Application.Controllers.ViewModels;
using Microsoft.AspNetCore.Identity;
using AutoMapper;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Repositories;
using Application.Core.Service;
using Domain.Common;
using Domain.WorkTimes;
using Application.Core.Models;
using Application.Mapping;
using Microsoft.EntityFrameworkCore;
using Application.CaInfrastructure.Common;
using Domain.Helpers;
using Domain.Abstractions;

namespace Presentation.Controllers
{
    [Authorize]
    public partial class ApplicationUserController : CoreController
    {
        [HttpPost]
        [ProducesResponseType(typeof(Response), 200)]
        [ProducesResponseType(typeof(Response), 400)]
        [ProducesResponseType(typeof(UnauthorizedResult), 401)]
        [Authorize(Policy = AuthRoles.CanAdministrationUserCreate)]
        public async Task<IActionResult> CreateUser([FromBody] CreateApplicationUserViewModel model)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState.GetMessage());
            }
            // The Guid form of the company id serves database queries and logging; the string form
            // serves hub connections, structure loading and mapping.
            string userId = GetUserIdFromClaims();
            (Guid guidCompanyId, string companyId) = (GuidCompanyId, CompanyId);
            if (!string.IsNullOrWhiteSpace(model.User.FirstName))
                model.User.FirstName = model.User.FirstName.Trim();
            if (!string.IsNullOrWhiteSpace(model.User.LastName))
                model.User.LastName = model.User.LastName.Trim();
            // Usernames and phone numbers are normalised before the uniqueness checks, so those
            // checks compare the normalised forms.
            if (!string.IsNullOrWhiteSpace(model.User.UserName))
                model.User.UserName = model.User.UserName.ReplaceWhitespace("").RemoveDiacritics();
            if (!string.IsNullOrWhiteSpace(model.User.PhoneNumber))
                model.User.PhoneNumber = model.User.PhoneNumber.ReplaceWhitespace("").RemoveDiacritics();

            Company? company = await _context.Companies
                .Include(c => c.Licenses)
                .Where(c => c.Id == guidCompanyId)
                .FirstOrDefaultAsync();

            if (company is null)
                return BadRequest(new Response("0x00012"));

            // BirthDate arrives as Unix milliseconds and is converted to server local time. For
            // example, 0 on a server at UTC+1 gives 1 January 1970, 01:00, so the resulting day
            // depends on the server's zone.
            DateTime birthDate = DateTimeOffset.FromUnixTimeMilliseconds(model.BirthDate).LocalDateTime;

            ApplicationUser? userByBirthDate = _cache.UserTryFind(model.User.FirstName, model.User.LastName, birthDate);
            // Only a match with no membership in this company takes the attach path. A person
            // already in the company falls through to normal creation, where the username and
            // email checks apply.
            if (userByBirthDate is not null
                && userByBirthDate.ApplicationUserCompany.All(uc => uc.CompanyId != company.Id))
            {
                // Without the flag, nothing is saved and the client gets 200 with userExists set.
                // Sending the request again with AllowAddToCompany attaches the user.
                if (!model.AllowAddToCompany) return Ok(new { userExists = true });
                string? upperAddUserName = model.User.UserName?.ToUpper();
                // The username and email checks skip the matched person, so that person's own
                // username or email from another company may be reused. A copy held by anyone else
                // fails with 0x00027 or 0x00028. Both checks compare upper-cased values, and email
                // is also trimmed.
                if (upperAddUserName is not null && _cache.Users.Any(u => u.Id != userByBirthDate.Id && u.ApplicationUserCompany.Any(uc => uc.UserName.ToUpper() == upperAddUserName)))
                    return BadRequest(new Response("0x00027"));
                string? upperAddEmail = model.User.Email?.Trim().ToUpper();
                if (upperAddEmail is not null && _cache.Users.Any(u => u.Id != userByBirthDate.Id && u.ApplicationUserCompany.Any(uc => uc.Email != null && uc.Email.Trim().ToUpper() == upperAddEmail)))
                    return BadRequest(new Response("0x00028"));
                if (!await _licenseService.CanCreateUser(company.Id))
                {
                    return BadRequest(new Response("0x00023"));
                }

                // The user is read, given the membership and committed, then read again so that
                // the cache, hub message and response carry the saved state.
                ApplicationUser userFromDb = await _applicationUserRepository.FindByIdAsync(userByBirthDate.Id, true);
                userFromDb.ApplicationUserCompany.Add(new ApplicationUserCompany(
                    model.User.UserName, model.User.Email, model.User.PhoneNumber,
                    false, company.Id));
                await _repository.Commit();
                _sepLogger.Success(userId, guidCompanyId, OperationType.Create, "NAVIGATION.ADMINISTRATION", "The_user_was_added_to_the_company", userFromDb.UserName);
                userFromDb = await _applicationUserRepository.FindByIdAsync(userByBirthDate.Id, true);
                _cache.UpdateOrCreateUser(userFromDb);
                // Only connections of this company that carry a rol claim equal to
                // CanAdministrationUser receive the new user.
                IEnumerable<HubConnection> connects = _hubConnectionService.GetConnections(companyId)
                  .Where(c => c.Claims.Any(cl => cl.Type == "rol" && cl.Value == AuthRoles.CanAdministrationUser));
                InfoStructureAndContacModule structures = await _companyRepository.LoadInfoStructureAndContacModule(companyId);
                await _hub.UserCreate(userFromDb, companyId, connects, structures);
                AdministrationUserWithRolesResource resultFromDbAdd = AdministrationUserWithRolesResource.Map(userFromDb, _mapper, companyId, true);
                string messageCode = "The_user_was_added_to_the_company";
                return Ok(new Response(messageCode, resultFromDbAdd));
            }


            ApplicationUser applicationUser = ApplicationUserResourceMapper.ToApplicationUser(model.User);
            applicationUser.DisableErpUpdate = true;
            applicationUser.BirthDate = birthDate;
            applicationUser.PasswordWasReset = true;
            // The username check is computed here but reported after password validation, so a
            // weak password is reported ahead of a taken username. Unlike the attach path, no user
            // is exempt from this check.
            var upperUserName = applicationUser.UserName.ToUpper();
            var anyUserName = _cache.Users.Any(u => u.ApplicationUserCompany.Any(uc => uc.UserName.ToUpper() == upperUserName));
            var passwordValidationMessage = await _securityRepository.ValidatePassword(model.Password, applicationUser);
            if (!string.IsNullOrWhiteSpace(passwordValidationMessage))
            {
                return BadRequest(new Response(passwordValidationMessage));
            }
            if (anyUserName) return BadRequest(new Response("0x00027"));
            var upperEmail = applicationUser.Email.Trim().ToUpper();

            if (_cache.Users.Any(u => u.ApplicationUserCompany.Any(uc => uc.Email != null && uc.Email.Trim().ToUpper() == upperEmail)))
            {
                return BadRequest(new Response("0x00028"));
            }

            if (!await _licenseService.CanCreateUser(new Guid(companyId)))
            {
                return BadRequest(new Response("0x00023"));
            }

            applicationUser.ApplicationUserCompany.Add(new ApplicationUserCompany(
                    applicationUser.UserName, applicationUser.Email, model.User.PhoneNumber,
                    false, company.Id)
            {
                DisableErpUpdate = true
            });
            // CreateAsync saves the user with its membership. On failure, only the first Identity
            // error code is returned, and nothing else from this request has been written.
            var result = await _userManager.CreateAsync(applicationUser, model.Password);


            if (!result.Succeeded)
            {
                return BadRequest(new Response(result.Errors.First().Code));
            }

            // A separate hash of the same password is stored as history with a UTC time. Because
            // Identity's hasher is salted, this hash need not equal the account's stored hash.
            var passwordHash = _userManager.PasswordHasher.HashPassword(applicationUser, model.Password);
            await _context.PasswordHistories.AddAsync(new PasswordHistory()
            {
                Hash = passwordHash,
                ApplicationUserId = applicationUser.Id,
                CreatedDate = DateTime.UtcNow
            });

            var notification = ApplicationUserPasswordNotification.Create(applicationUser.Id, company.Id, model.Password);

            await _context.ApplicationUserPasswordNotifications.AddAsync(notification);

            // The history and notification are only added to the context at this point; the reload
            // and mapping happen before Commit writes them.
            applicationUser = await _applicationUserRepository.FindByIdAsync(applicationUser.Id, true);
            AdministrationUserWithRolesResource userResult = AdministrationUserWithRolesResource.Map(applicationUser, _mapper, companyId, true);
            string messageCodeResult = "0x00013";

            await _repository.Commit();
            _sepLogger.Success(userId, guidCompanyId, OperationType.Create, "NAVIGATION.ADMINISTRATION", "User_created", applicationUser.UserName);
            _cache.UpdateOrCreateUser(applicationUser);
            IEnumerable<HubConnection> connections = _hubConnectionService.GetConnections(companyId)
                .Where(c => c.Claims.Any(cl => cl.Type == "rol" && cl.Value == AuthRoles.CanAdministrationUser));
            InfoStructureAndContacModule infoStructureAndContacModule = await _companyRepository.LoadInfoStructureAndContacModule(companyId);
            await _hub.UserCreate(applicationUser, companyId, connections, infoStructureAndContacModule);
            return Ok(new Response(messageCodeResult, userResult));
        }

        /// <summary>
        /// If the permission's role id is missing from permissions, adds it to user.AdditionalRoles
        /// as a parent, saves, and moves on to its parent. It stops at the first ancestor already
        /// present or at the root. For a chain C, B, A with only A present, C and B are added, with
        /// one save each.
        /// </summary>
        private async Task AddParentsIfNotExist(ICollection<AdditionalUserPermission> permissions, PermissionResource permissionResource, Guid companyId, ApplicationUser user)
        {
            if (permissions.All(c => c.IdentityRoleId != permissionResource.IdentityRoleId))
            {
                user.AdditionalRoles.Add(new AdditionalUserPermission()
                {
                    IdentityRoleId = permissionResource.IdentityRoleId,
                    Name = permissionResource.Name,
                    IsParent = true,
                    CompanyId = companyId
                });
                await _unitOfWork.CompleteAsync();
                if (permissionResource.Parent is not null)
                {
                    await AddParentsIfNotExist(permissions, permissionResource.Parent, companyId, user);
                }
            }
        }

        /// <summary>
        /// The int constraint means a non-numeric foreignId does not match this route and yields
        /// 404. FromResultAsync turns the query result into the response.
        /// </summary>
        [HttpGet("medical-exam/{foreignId:int}")]
        [Authorize]
        public Task<IActionResult> GetMedicalExam(int foreignId)
        {
            return FromResultAsync(Mediator.Send(new Application.CaApplication.MedicalExams.GetMedicalExamQuery(foreignId)));
        }

        /// <summary>
        /// Request bodies for the RCP settings: times arrive as optional strings, and each option
        /// pairs a WorkTimeRounding type with a step.
        /// </summary>
        public record ValidateUserRcpSettingsBody(string? EntranceTime, string? ExitTime);
        public record UpdateUserRcpSettingsOptionBody(WorkTimeRounding Type, int Step);
        public record UpdateUserRcpSettingsBody(IReadOnlyList<UpdateUserRcpSettingsOptionBody>? EntranceOptions,
                                                IReadOnlyList<UpdateUserRcpSettingsOptionBody>? ExitOptions);
    }
}
