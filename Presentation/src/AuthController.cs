/*
 * Serves the authentication and account-administration API: local, card, Windows, Okta, Google,
 * Facebook and QR logins, company selection with optional two-factor codes, token renewal and
 * logout, password changes by users and administrators, archiving users, and editing roles and
 * permissions. Most login paths first issue a token with no permissions and no company.
 * ChangeCompany then issues the company-scoped token with permissions and roles, and GetUserRole
 * renews it. Tokens go out in a SESSION_TOKEN cookie holding "Bearer " plus the signed token,
 * usually with a JSON body built by Tokens.GenerateJwt. After every persisted user or role change,
 * the user cache is updated and the hub service broadcasts the change, and both steps must be
 * kept.
 */
using Domain;
using Domain.Helpers;
using MailKit;
using System.Threading.Tasks;
using AutoMapper;
using DevExtreme.AspNet.Data.ResponseModel;
using ePracownik_crypto.Crypto;
using Google.Apis.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Application.Abstractions;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Configuration;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Models;
using Application.Core.Repositories;
using Application.Core.Repositories.Blacklist;
using Application.Core.Service;
using Application.Core.Service.Google;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Application.Signalr;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Threading;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.CaApplication.Authentications.Command.QrLogin;
using Domain.Abstractions;
using Domain.ApplicationModel;
using Domain.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using MediatR;
using Microsoft.AspNetCore.RateLimiting;
using Application.CaApplication.ApplicationUsers.Queries.GetUserPhotoAndDisplayName;
using Application.CaApplication.ApplicationUsers.Queries.GetUserPhotoMetadata;
using CookieOptions = Application.Core.Configuration.CookieOptions;
using CoreCookieOptions = Microsoft.AspNetCore.Http.CookieOptions;

namespace Presentation.Controllers
{
    /// <summary>
    /// The class-level Authorize makes every action require an authenticated caller unless the
    /// action carries AllowAnonymous. The Windows login and the QR code issuing action depend on
    /// this default, since neither declares its own attribute.
    /// </summary>
    [Authorize]
    [Route("api/[controller]")]
    public class AuthController : CoreController
    {
        /// <summary>
        /// The EF context is used directly for queries, removals and SaveChangesAsync. The
        /// repository wrapper and the unit of work below are also used to persist changes, so each
        /// action calls one of Commit, CompleteAsync or SaveChangesAsync after its tracked changes.
        /// </summary>
        private readonly IAppDbContext _context;
        private readonly UserManager<ApplicationUser> _userManager;
        /// <summary>
        /// In-memory store of users, short user lists and the per-user counter of failed two-factor
        /// attempts. Actions that change a user write the user back here so that later reads from
        /// the cache match the database.
        /// </summary>
        private readonly ICache _cache;
        private readonly ICompanyRepository _companyRepository;
        private readonly ISecurityRepository _securityRepository;
        private readonly IJwtFactory _jwtFactory;
        private readonly IAppHubService _hub;
        private readonly IApplicationUserRepository _userRepository;
        private readonly IRepositoryWrapper _repository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IApplicationRoleRepository _roleRepository;
        private readonly INotificationService _notificationService;
        private readonly IMapper _mapper;
        /// <summary>
        /// Holds the switches for card-id and e-mail login, plus the cipher key and card element
        /// name used by card login.
        /// </summary>
        private readonly AuthenticationOptions _authenticationOptions;
        /// <summary>
        /// Cached view of the bearer-token blacklist table. MoveActualTokenToBlacklist adds entries
        /// to and prunes entries from both this cache and the table, so the two stay in step.
        /// </summary>
        private readonly ICacheService<BearerTokenBlacklist, BearerTokenBlacklistCacheModel> _bearerBlacklist;
        private readonly ICacheManager _cacheManager;
        private readonly ILicenseService _licenseService;
        private readonly ISepLogger _sepLogger;
        private readonly IHttpClientService _httpClientService;
        /// <summary>
        /// Applied to every SESSION_TOKEN cookie this controller writes. Its expiry date and its
        /// DisableCookieTokenAfterLogout flag also control whether tokens are blacklisted and which
        /// blacklist entries are pruned.
        /// </summary>
        private readonly CookieOptions _cookieOptions;
        private readonly JwtIssuerOptions _jwtOptions;
        private readonly IGoogleAuthService _googleAuthService;
        /// <summary>
        /// Only CallbackUrl is read, as the base of the redirect after the Google authorization
        /// callback.
        /// </summary>
        private readonly BackgroundTaskOptions _backgroundTaskOptions;
        private readonly ILogger<AuthController> _logger;

        /// <summary>
        /// Each options wrapper is read once through Value and kept as a plain object. The raw
        /// configuration is kept only for the OktaDomain lookup.
        /// </summary>
        public AuthController(IAppDbContext context,
            UserManager<ApplicationUser> userManager,
            ICache cache,
            ICompanyRepository companyRepository,
            ISecurityRepository securityRepository,
            IJwtFactory jwtFactory,
            IAppHubService hub,
            IOptions<JwtIssuerOptions> jwtOptions,
            IApplicationUserRepository userRepository,
            IRepositoryWrapper repository,
            IUnitOfWork unitOfWork,
            IApplicationRoleRepository roleRepository,
            INotificationService notificationService,
            IMapper mapper,
            IOptions<CookieOptions> cookieOptions,
            IOptions<AuthenticationOptions> authenticationOptions,
            ICacheService<BearerTokenBlacklist, BearerTokenBlacklistCacheModel> bearerBlacklist,
            ICacheManager cacheManager,
            ILicenseService licenseService,
            ISepLogger sepLogger,
            IConfiguration configuration,
            IHttpClientService httpClientService,
            IGoogleAuthService googleAuthService,
            IOptions<BackgroundTaskOptions> backgroundTaskOptions,
            ILogger<AuthController> logger)
        {
            _context = context;
            _userManager = userManager;
            _cache = cache;
            _companyRepository = companyRepository;
            _securityRepository = securityRepository;
            _jwtFactory = jwtFactory;
            _hub = hub;
            _userRepository = userRepository;
            _repository = repository;
            _unitOfWork = unitOfWork;
            _roleRepository = roleRepository;
            _notificationService = notificationService;
            _mapper = mapper;
            _authenticationOptions = authenticationOptions.Value;
            _bearerBlacklist = bearerBlacklist;
            _cacheManager = cacheManager;
            _licenseService = licenseService;
            _sepLogger = sepLogger;
            _httpClientService = httpClientService;
            _googleAuthService = googleAuthService;
            _logger = logger;
            _backgroundTaskOptions = backgroundTaskOptions.Value;
            this.Configuration = configuration;
            _cookieOptions = cookieOptions.Value;
            _jwtOptions = jwtOptions.Value;
        }

        /// <summary>
        /// Only the OktaDomain value is read from this configuration in the controller.
        /// </summary>
        public IConfiguration Configuration { get; }

        /// <summary>
        /// Disables or enables users.
        /// </summary>
        /// <param name="users">List of users to disable or enable.</param>
        /// <returns>Nothing</returns>
        /// <response code="200">Users have been blocked or unblocked</response>
        /// <response code="400">Users could not be disabled</response>
        /// <response code="401">If user is unauthorized</response>
        /// <response code="404">User was not found</response>
        [HttpPut("disableUsers")]
        [Authorize(Policy = AuthRoles.CanAdministrationUserBlock)]
        public async Task<IActionResult> DisableUsers(
            [FromBody] List<DisableUserViewModel> users)
        {
            // A missing body is rejected. An empty list is accepted as a no-op before any licence
            // or database work is done.
            if (users == null)
            {
                return BadRequest();
            }

            if (users.Count == 0)
            {
                return Ok();
            }

            // The caller's user id and company id are read once. Every toggle applies only to the
            // target user's link with this company.
            var userId = UserId;
            var companyId = GuidCompanyId;
            // The licence is decrypted once and reused for every user in the loop. Without an
            // active licence, nothing is changed.
            LicenseXml decryptedLicence = await _licenseService.GetDecryptedLicense(companyId);

            if (decryptedLicence == null)
            {
                return BadRequest(new Response("The_system_does_not_have_an_active_license", null));
            }

            List<ApplicationUser> updatedUsers = new List<ApplicationUser>();
            List<Log> logs = new List<Log>();

            // usersInDb starts as the cached short-user count for the company and is adjusted per
            // toggle, so each licence check sees the running total. Example: with 10 users,
            // disabling A gives 9; enabling B then checks CanCreateUser(9) and gives 10; enabling
            // C checks CanCreateUser(10) and gives 11.
            var usersInDb = _cache.GetShortUsers(companyId).Count();

            foreach (var user in users)
            {
                // An unknown id aborts the whole request. Commit runs only after the loop, so
                // toggles already made for earlier users in the list are not committed by this
                // request.
                var us = await _userRepository.FindByIdAsync(user.ApplicationUserId, true);
                if (us == null)
                {
                    return NotFound(new Response("0x00004", null));
                }

                // First throws when the user has no link with the caller's company, so such an id
                // ends the request with an exception instead of a 404.
                var userRef = us.ApplicationUserCompany.First(c => c.CompanyId == companyId);

                // A disabled link is about to be re-enabled, which counts as adding a user, so the
                // licence must allow one more. Disabling a link never needs a licence check.
                if (userRef.Disabled)
                {
                    if (!decryptedLicence.CanCreateUser(usersInDb))
                    {
                        return BadRequest(new Response("0x00022"));
                    }

                    usersInDb++;
                }
                else
                {
                    usersInDb--;
                }

                // The log text is chosen before the toggle below, so a link that is disabled now
                // is logged as restored and an enabled one as archived. Logs are collected here
                // and written in one batch after the commit.
                var newLogEntry = new Log
                {
                    AdditionalInformation = userRef.UserName,
                    ApplicationUserId = userId,
                    OperationType = OperationType.Update,
                    Status = LogStatus.Success,
                    Source = "NAVIGATION.ADMINISTRATION",
                    StackTrace = userRef.Disabled ? "Restored_from_the_archive" : "Moved_to_archive",
                    CompanyId = companyId
                };

                logs.Add(newLogEntry);

                userRef.Disabled = !userRef.Disabled;
                updatedUsers.Add(us);
            }

            // One commit persists all toggles. The log batch is written only after the commit
            // returns, so an exception from Commit also skips the logs.
            await _repository.Commit();
            _sepLogger.AddLogsRange(logs);

            // Each user is reloaded after the commit, so the cache receives the stored state,
            // including the changed company link, rather than the objects modified in the loop.
            foreach (ApplicationUser applicationUser in updatedUsers)
            {
                ApplicationUser user = await _userRepository.FindByIdAsync(applicationUser.Id, true);
                _cache.UpdateOrCreateUser(user);
            }

            // A single hub broadcast carries every changed user together with the company's
            // structure and contact module information.
            await _hub.UserUpdate(updatedUsers, companyId.ToString(), await _companyRepository.LoadInfoStructureAndContacModule(companyId.ToString()));
            return Ok();
        }

        /// <summary>
        /// Disables or enables a user.
        /// </summary>
        /// <param name="model">The user to disable or enable.</param>
        /// <returns>The updated user</returns>
        /// <response code="200">The user has been blocked or unblocked</response>
        /// <response code="400">The user could not be disabled</response>
        /// <response code="401">If user is unauthorized</response>
        /// <response code="404">User was not found</response>
        [HttpPut("disableUser")]
        [Authorize(Policy = AuthRoles.CanAdministrationUserBlock)]
        public async Task<IActionResult> DisableUser(
            [FromBody] DisableUserViewModel model)
        {
            var userId = UserId;
            var companyId = GuidCompanyId;

            // Unlike the bulk action, this handles one user and needs no running count.
            ApplicationUser applicationUser = await _userRepository.FindByIdAsync(model.ApplicationUserId, true);
            if (applicationUser == null)
            {
                return NotFound(new Response("0x00004", null));
            }

            // As in the bulk action, First throws when the user has no link with the caller's
            // company.
            var userRef = applicationUser.ApplicationUserCompany.First(c => c.CompanyId == companyId);
            if (userRef.Disabled)
            {
                // Only re-enabling needs a licence check, which here goes through the licence
                // service with no running count.
                if (!await _licenseService.CanCreateUser(companyId))
                {
                    return BadRequest(new Response("0x00022"));
                }
            }

            userRef.Disabled = !userRef.Disabled;
            // The toggle is committed before logging and before the user is reloaded, so the cache
            // and the hub receive the stored state.
            await _repository.Commit();

            var type = userRef.Disabled ? "Restored_from_the_archive" : "Moved_to_archive";
            _sepLogger.Success(userId, companyId, OperationType.Update, "NAVIGATION.ADMINISTRATION", type,
                userRef.UserName);

            applicationUser = await _userRepository.FindByIdAsync(model.ApplicationUserId, true);
            _cache.UpdateOrCreateUser(applicationUser);
            await _hub.UserUpdate(applicationUser, companyId.ToString(),
                await _companyRepository.LoadInfoStructureAndContacModule(companyId.ToString()));

            // These steps repeat BuildUserResultResponse inline. Roles are limited to the current
            // company, the structure ids come from the target user, and the two capability flags
            // are computed for the calling user, not the target.
            var roles = applicationUser.ApplicationRoleApplicationUser
                .Where(c => c.ApplicationRole.CompanyId == companyId).Select(c => new ApplicationRoleShort
                {
                    Id = c.ApplicationRole.Id,
                    Shortcut = c.ApplicationRole.Shortcut
                }).ToList();

            UserStructure users = _repository.User.BuildUserStructure(companyId, applicationUser);
            var ids = users.GetUserIds(true, true);

            var currentUser = _repository.User.FindFromCache(userId);
            bool canLoadAllRoles = currentUser.CanLoadAllRoles(companyId.ToString(), _cache);
            bool canStructureAndContactAdminView = currentUser.CanStructureAndContactAdminView(companyId.ToString(), _cache);

            return Ok(AdministrationUserContactResource.Map(currentUser.Id, roles, applicationUser, _mapper,
                await _companyRepository.LoadInfoStructureAndContacModule(companyId.ToString()), companyId.ToString(), ids, canLoadAllRoles, canStructureAndContactAdminView, _cache, _cacheManager));
        }

        /// <summary>
        /// Resets the initial passwords of the given users.
        /// </summary>
        [HttpPut("initialPasswords")]
        [Authorize(Policy = AuthRoles.CanAdministrationUserResetPassword)]
        public async Task<IActionResult> ResetPasswords(
            [FromBody] List<ChangePasswordInitialViewModel> users)
        {
            // A missing body is rejected and an empty list is a no-op, as in DisableUsers.
            if (users == null)
            {
                return BadRequest();
            }

            if (users.Count == 0)
            {
                return Ok();
            }

            string userId = GetUserIdFromClaims();
            // Only the id and password generation type of the caller's company are projected.
            // First throws when that company does not exist.
            var companyIds = _context.Companies.Select(c => new
                { Id = c.Id, PasswordGenerationType = c.PasswordGenerationType }).First(c => c.Id == GuidCompanyId);

            List<ApplicationUser> updatedUsers = new List<ApplicationUser>();
            List<Log> logs = new List<Log>();
            foreach (ChangePasswordInitialViewModel model in users)
            {
                ApplicationUser applicationUser = await _userRepository.FindByIdAsync(model.ApplicationUserId, true);
                if (applicationUser == null)
                {
                    return NotFound(new Response("0x00004", null));
                }

                // A target with no link to the caller's company stops the request with 401. Users
                // earlier in the list have already had their notifications posted by then.
                if (applicationUser.ApplicationUserCompany.All(company => company.CompanyId != companyIds.Id))
                {
                    return Unauthorized();
                }

                // Standard generation puts a freshly generated Identity reset token into the
                // notification. Any other type sends the Pesel set-password notification, which
                // carries no token. Both calls pass the fixed language "pl" and the value 240.
                if (companyIds.PasswordGenerationType == PasswordGenerationType.Standard)
                {
                    string token = await _userManager.GeneratePasswordResetTokenAsync(applicationUser);

                    await _notificationService.PostNewPasswordNotificationCode(applicationUser.Id, companyIds.Id, "pl",
                        token, 240);
                }
                else
                {
                    await _notificationService.PostPeselPasswordSetNotificationCode(applicationUser.Id,
                        companyIds.Id, "pl", 240);
                }

                // The reset flag lets ChangePassword accept a new password without the old one.
                // Unblock clears the account's blocked state so the user can log in again.
                applicationUser.PasswordWasReset = true;
                applicationUser.Unblock();

                updatedUsers.Add(applicationUser);

                Log newLogEntry = new Log
                {
                    AdditionalInformation = applicationUser.UserName,
                    ApplicationUserId = userId,
                    OperationType = OperationType.Update,
                    Status = LogStatus.Success,
                    Source = "NAVIGATION.ADMINISTRATION",
                    StackTrace = "INITIAL_PASSWORD",
                    CompanyId = companyIds.Id
                };
                logs.Add(newLogEntry);
            }

            // All flag changes are saved by one Commit after the loop. The logs, the cache refresh
            // and the hub broadcast then follow in that order.
            await _repository.Commit();
            _sepLogger.AddLogsRange(logs);

            foreach (ApplicationUser applicationUser in updatedUsers)
            {
                ApplicationUser user = await _userRepository.FindByIdAsync(applicationUser.Id, true);
                _cache.UpdateOrCreateUser(user);
            }

            await _hub.UserUpdate(updatedUsers, CompanyId, await _companyRepository.LoadInfoStructureAndContacModule(CompanyId));
            return Ok();
        }

        /// <summary>
        /// Sets random passwords for the given users and unlocks their accounts.
        /// </summary>
        /// <response code="200">If the passwords have been set.</response>
        /// <response code="400">If a password could not be set.</response>
        /// <response code="401">If user is unauthorized</response>
        /// <response code="404">User was not found</response>
        [HttpPut("randomPassword/bulk")]
        [Authorize(Policy = AuthRoles.CanAdministrationUserResetPassword)]
        public async Task<IActionResult> UnlockAndCreateRandomPasswordBulk([FromBody] List<ChangePasswordInitialViewModel> users)
        {
            if (users == null)
            {
                return BadRequest();
            }

            if (users.Count == 0)
            {
                return Ok();
            }

            // The company id is read from the claims as a string. A missing value gives 401 before
            // parsing; a malformed value makes the Guid constructor throw.
            string companyId = GetCompanyIdFromClaims();
            if (string.IsNullOrWhiteSpace(companyId))
            {
                return Unauthorized();
            }

            var guidCompanyId = new Guid(companyId);
            string userId = GetUserIdFromClaims();
            PasswordConfig securityConfig = await _securityRepository.GetPasswordConfigAsync(guidCompanyId);
            // The length is the company's configured length with a floor of 8: a configured 6
            // gives 8, and a configured 12 gives 12. The same length is used for every user in the
            // request.
            int passwordLength = Math.Max(securityConfig.LengthOfPassword, 8);
            List<ApplicationUser> updatedUsers = new List<ApplicationUser>();
            List<Log> logs = new List<Log>();

            foreach (ChangePasswordInitialViewModel model in users)
            {
                ApplicationUser applicationUser = await _userRepository.FindByIdAsync(model.ApplicationUserId, true);
                if (applicationUser == null)
                {
                    return NotFound(new Response("0x00004", null));
                }

                if (applicationUser.ApplicationUserCompany.All(company => company.CompanyId != guidCompanyId))
                {
                    return Unauthorized();
                }

                // Each user gets their own random password. Identity sets it through a reset token
                // generated just before use, so the current password is not needed.
                var password = Constants.RandomString(passwordLength);

                var token = await _userManager.GeneratePasswordResetTokenAsync(applicationUser);
                var result = await _userManager.ResetPasswordAsync(applicationUser, token, password);

                // Identity rejected the password, so the request stops here. Users earlier in the
                // list have already been through ResetPasswordAsync.
                if (!result.Succeeded)
                {
                    return BadRequest(new Response("0x00012"));
                }

                // The plain new password goes into a password-changed notification for delivery.
                // Older unsent notifications are retired before this one is added.
                ApplicationUserPasswordNotification notification =
                    ApplicationUserPasswordNotification.Create(applicationUser.Id, guidCompanyId, password);
                notification.NotificationType = NotificationType.PasswordChanged;

                await RetireUnsentPasswords(applicationUser.Id);
                await _context.ApplicationUserPasswordNotifications.AddAsync(notification);

                // A separate hash of the same password is appended to the user's password history,
                // next to the hash Identity stored.
                string passwordHash = _userManager.PasswordHasher.HashPassword(applicationUser, password);
                applicationUser.PasswordHistories.Add(new PasswordHistory { Hash = passwordHash });
                applicationUser.PasswordWasReset = true;
                applicationUser.Unblock();

                updatedUsers.Add(applicationUser);

                Log newLogEntry = new Log
                {
                    AdditionalInformation = applicationUser.UserName,
                    ApplicationUserId = userId,
                    OperationType = OperationType.Update,
                    Status = LogStatus.Success,
                    Source = "NAVIGATION.ADMINISTRATION",
                    StackTrace = "0x00002",
                    CompanyId = guidCompanyId
                };
                logs.Add(newLogEntry);
            }

            // Notifications, history entries and flags for all users are saved together by one
            // CompleteAsync. Logs and the cache refresh follow.
            await _unitOfWork.CompleteAsync();

            _sepLogger.AddLogsRange(logs);

            foreach (ApplicationUser applicationUser in updatedUsers)
            {
                ApplicationUser user = await _userRepository.FindByIdAsync(applicationUser.Id, true);
                _cache.UpdateOrCreateUser(user);
            }

            await _hub.UserUpdate(updatedUsers, companyId, await _companyRepository.LoadInfoStructureAndContacModule(companyId));
            return Ok();
        }

        /// <summary>
        /// Sets a random password for the user and unlocks the account.
        /// </summary>
        /// <response code="200">If the password has been set.</response>
        /// <response code="400">If the password could not be set.</response>
        /// <response code="401">If user is unauthorized</response>
        /// <response code="404">User was not found</response>
        [HttpPut("randomPassword")]
        [Authorize(Policy = AuthRoles.CanAdministrationUserResetPassword)]

        public async Task<IActionResult> UnlockAncCreateRandomPassword(
            [FromBody] ChangePasswordInitialViewModel model)
        {
            // Performs the same steps as the bulk action for one user, and also returns the
            // refreshed user resource with the message code.
            string companyId = GetCompanyIdFromClaims();
            if (string.IsNullOrWhiteSpace(companyId))
            {
                return Unauthorized();
            }

            var guidCompanyId = new Guid(companyId);
            string userId = GetUserIdFromClaims();

            ApplicationUser applicationUser = await _userRepository.FindByIdAsync(model.ApplicationUserId, true);
            if (applicationUser == null)
            {
                return NotFound(new Response("0x00004", null));
            }

            if (applicationUser.ApplicationUserCompany.All(company => company.CompanyId != guidCompanyId))
            {
                return Unauthorized();
            }

            // The password config is read only after the target user is verified. The length floor
            // of 8 applies as in the bulk action.
            PasswordConfig securityConfig = await _securityRepository.GetPasswordConfigAsync(guidCompanyId);
            int passwordLength = Math.Max(securityConfig.LengthOfPassword, 8);
            var password = Constants.RandomString(passwordLength);

            var token = await _userManager.GeneratePasswordResetTokenAsync(applicationUser);
            var result = await _userManager.ResetPasswordAsync(applicationUser, token, password);

            if (!result.Succeeded)
            {
                return BadRequest(new Response("0x00012"));
            }

            ApplicationUserPasswordNotification notification = ApplicationUserPasswordNotification.Create(applicationUser.Id, guidCompanyId, password);
            notification.NotificationType = NotificationType.PasswordChanged;

            await RetireUnsentPasswords(applicationUser.Id);
            await _context.ApplicationUserPasswordNotifications.AddAsync(notification);

            string passwordHash = _userManager.PasswordHasher.HashPassword(applicationUser, password);
            applicationUser.PasswordHistories.Add(new PasswordHistory { Hash = passwordHash });
            applicationUser.PasswordWasReset = true;
            applicationUser.Unblock();

            // The save happens before BuildUserResultResponse, so the reloaded user already shows
            // the new flags.
            await _unitOfWork.CompleteAsync();
            _sepLogger.Success(userId, guidCompanyId, OperationType.Update, "NAVIGATION.ADMINISTRATION", "0x00002",
                applicationUser.UserName);

            var userResult = await BuildUserResultResponse(userId, model.ApplicationUserId, guidCompanyId, companyId);
            string messageCodeResult = "0x00002";

            // The cache receives the tracked entity modified above rather than a fresh reload.
            _cache.UpdateOrCreateUser(applicationUser);
            await _hub.UserUpdate(applicationUser, companyId,
                await _companyRepository.LoadInfoStructureAndContacModule(companyId));

            return Ok(new Response(messageCodeResult, userResult));
        }

        /// <summary>
        /// Resets the user's initial password and unlocks the account.
        /// </summary>
        /// <response code="200">If the password has been reset.</response>
        /// <response code="401">If user is unauthorized</response>
        /// <response code="404">User was not found</response>
        [HttpPut("initialPassword")]
        [Authorize(Policy = AuthRoles.CanAdministrationUserResetPassword)]
        public async Task<IActionResult> ResetPassword(
            [FromBody] ChangePasswordInitialViewModel model)
        {
            string companyId = GetCompanyIdFromClaims();
            if (string.IsNullOrWhiteSpace(companyId))
            {
                return Unauthorized();
            }

            var guidCompanyId = new Guid(companyId);
            string userId = GetUserIdFromClaims();

            // An unknown company is answered with 401, like a missing company claim.
            Company company = await _companyRepository.FindByIdAsync(companyId);
            if (company == null)
            {
                return Unauthorized();
            }

            // Pesel companies get a set-password notification without a reset token. All other
            // companies get a generated reset token inside the notification.
            bool isPeselType = company.PasswordGenerationType == PasswordGenerationType.Pesel;
            ApplicationUser applicationUser = await _userRepository.FindByIdAsync(model.ApplicationUserId, true);
            if (applicationUser == null)
            {
                return NotFound(new Response("0x00004", null));
            }

            if (applicationUser.ApplicationUserCompany.All(userCompany => userCompany.CompanyId != company.Id))
            {
                return Unauthorized();
            }

            if (!isPeselType)
            {
                var passwordResetToken = await _userManager.GeneratePasswordResetTokenAsync(applicationUser);
                await _notificationService.PostNewPasswordNotificationCode(applicationUser.Id, company.Id, "pl",
                    passwordResetToken, 240);
            }
            else
            {
                await _notificationService.PostPeselPasswordSetNotificationCode(applicationUser.Id, company.Id,
                    "pl", 240);
            }

            applicationUser.PasswordWasReset = true;
            applicationUser.Unblock();

            // Only the reset flag and the unblock are persisted. The password itself stays
            // unchanged until the user acts on the notification.
            await _repository.Commit();
            _sepLogger.Success(userId, company.Id, OperationType.Update, "NAVIGATION.ADMINISTRATION", "INITIAL_PASSWORD",
                applicationUser.UserName);

            var userResult = await BuildUserResultResponse(userId, model.ApplicationUserId, guidCompanyId, companyId);
            string messageCodeResult = "0x00002";

            _cache.UpdateOrCreateUser(applicationUser);
            await _hub.UserUpdate(applicationUser, companyId,
                await _companyRepository.LoadInfoStructureAndContacModule(companyId));

            return Ok(new Response(messageCodeResult, userResult));
        }

        /// <summary>
        /// Changes the password using the role.
        /// </summary>
        /// <param name="model">Object with a new password and the user's identifier whose password will be changed.</param>
        /// <response code="200">Returned if the password has been changed correctly.</response>
        /// <response code="400">Returned if there was an error when changing the password.</response>
        /// <response code="401">Returned if the user is not authorized.</response>
        /// <response code="404">Returned if the user was not found.</response>
        [HttpPut("changePasswordForUser")]
        [Authorize]
        public async Task<IActionResult> ResetPasswordForUser([FromBody] ChangePasswordForUserViewModel model)
        {
            // Access rule: the full reset permission allows any target. Otherwise the
            // structure-and-contact reset permission allows only these cases: the caller also has
            // the admin view, the caller targets themselves, or the target is in the caller's user
            // structure. Example: a caller with only the structure permission who targets a user
            // outside their structure gets 401.
            bool adminResetPassword = CanAdministrationUserResetPassword();
            if (!adminResetPassword)
            {
                if (CanStructureAndContactUserDetailsResetPassword())
                {
                    var currentUser = _cache.Find(UserId);
                    var ids = _repository.User.BuildUserStructure(GuidCompanyId, currentUser).GetUserIds(true, true);
                    adminResetPassword = CanStructureAndContactAdminView() || model.ApplicationUserId == UserId || ids.Contains(model.ApplicationUserId);
                }
            }

            if (!adminResetPassword)
            {
                return Unauthorized();
            }

            // Company membership is checked after the permission rule, so even a permitted caller
            // cannot change passwords of users outside the caller's company.
            string companyId = GetCompanyIdFromClaims();
            string userId = GetUserIdFromClaims();
            if (string.IsNullOrWhiteSpace(companyId))
            {
                return Unauthorized();
            }

            var guidCompanyId = new Guid(companyId);
            var applicationUser = await _userRepository.FindByIdAsync(model.ApplicationUserId, true);
            if (applicationUser == null)
            {
                return NotFound(new Response("0x00004", null));
            }

            if (applicationUser.ApplicationUserCompany.All(company => company.CompanyId != new Guid(companyId)))
            {
                return Unauthorized();
            }

            // Empty passwords are rejected before the policy check. ValidatePassword returns a
            // message code string, and any non-empty value is returned as the error body.
            if (string.IsNullOrWhiteSpace(model.NewPassword))
            {
                return BadRequest(new Response("0x00006", null));
            }

            var validationError = await _securityRepository.ValidatePassword(model.NewPassword, applicationUser);
            if (!string.IsNullOrWhiteSpace(validationError))
            {
                return BadRequest(new Response(validationError, null));
            }

            // Identity needs a token for ResetPasswordAsync, so one is generated and used at once
            // instead of checking an old password.
            var token = await _userManager.GeneratePasswordResetTokenAsync(applicationUser);
            var result = await _userManager.ResetPasswordAsync(applicationUser, token, model.NewPassword);

            if (result.Succeeded)
            {
                ApplicationUserPasswordNotification notification =
                    ApplicationUserPasswordNotification.Create(applicationUser.Id, GuidCompanyId, model.NewPassword);
                notification.NotificationType = NotificationType.PasswordChanged;

                // Earlier unsent password notifications are retired before the new one is queued.
                await RetireUnsentPasswords(applicationUser.Id);
                await _context.ApplicationUserPasswordNotifications.AddAsync(notification);

                var pwHistory = _userManager.PasswordHasher.HashPassword(applicationUser, model.NewPassword);
                applicationUser.PasswordHistories.Add(new PasswordHistory { Hash = pwHistory });
                applicationUser.PasswordWasReset = true;
                applicationUser.Unblock();

                await _unitOfWork.CompleteAsync();
                var userResult = await BuildUserResultResponse(userId, model.ApplicationUserId, guidCompanyId, companyId);
                string messageCodeResult = "0x00002";

                _cache.UpdateOrCreateUser(applicationUser);
                await _hub.UserUpdate(applicationUser, companyId, await _companyRepository.LoadInfoStructureAndContacModule(companyId));

                return Ok(new Response(messageCodeResult, userResult));
            }

            // Reached only when Identity rejects the new password.
            return BadRequest(new Response("0x00012"));
        }

        /// <summary>
        /// Retrieves the password configuration of the current user.
        /// </summary>
        /// <response code="200">Returns the password configuration.</response>
        /// <response code="400">If the user identifier is missing.</response>
        /// <response code="401">If user is unauthorized</response>
        /// <response code="404">If the user was not found.</response>
        [HttpGet("PasswordConfig")]
        [Authorize]
        public async Task<IActionResult> GetPasswordConfig()
        {
            // Delegates to the overload with the caller's own user id.
            return await GetPasswordConfig(UserId);
        }

        /// <summary>
        /// Retrieves the password configuration of the given user.
        /// </summary>
        /// <response code="200">Returns the password configuration.</response>
        /// <response code="400">If the user identifier is missing.</response>
        /// <response code="404">If the user was not found.</response>
        [HttpGet("PasswordConfig/{userId}")]
        [AllowAnonymous]
        public async Task<IActionResult> GetPasswordConfig(string userId)
        {
            // This overload allows anonymous callers and reads only the cache. An unknown id gives
            // 404 without a database lookup.
            if (string.IsNullOrWhiteSpace(userId))
            {
                return BadRequest();
            }

            ApplicationUser user = _cache.FindUser(userId);
            if (user == null)
            {
                return NotFound();
            }

            // Every setting is computed by the security repository over the list of all the user's
            // company ids, so a user in several companies gets one combined rule set.
            List<Guid> userCompanyIds = user.GetCompanyIds().ToList();
            PasswordConfigResource config = new PasswordConfigResource
            {
                CapitalLetter = await _securityRepository.StrongCapitalLetter(userCompanyIds),
                LowerLetter = await _securityRepository.StrongLowerLetter(userCompanyIds),
                Digit = await _securityRepository.StrongDigit(userCompanyIds),
                LengthOfPassword = await _securityRepository.StrongLengthOfPassword(userCompanyIds),
                NumberOfPasswordsBack = await _securityRepository.StrongNumberOfPasswordsBack(userCompanyIds),
                NotifyDaysBeforePasswordExpiry = await _securityRepository.StrongNotifyDaysBeforePasswordExpiry(userCompanyIds),
                SpecialCharacter = await _securityRepository.StrongSpecialCharacter(userCompanyIds),
                PasswordLifeTime = await _securityRepository.StrongPasswordLifeTime(userCompanyIds)
            };
            return Ok(config);
        }

        /// <summary>
        /// Resets the password of a user using a reset code.
        /// </summary>
        /// <param name="model">Class with new password for user</param>
        /// <returns>The user name</returns>
        /// <response code="200">If the password has been changed correctly</response>
        /// <response code="400">If there was an error when changing the password</response>
        /// <response code="404">If the reset code or the user was not found</response>
        [HttpPut("resetPassword")]
        [AllowAnonymous]
        public async Task<IActionResult> ChangePasswordWithToken([FromBody] ChangePasswordViewModel model)
        {
            // Anonymous flow. The Code is a Guid that maps through GuidCodePairs to a stored
            // two-factor code.
            if (string.IsNullOrWhiteSpace(model.NewPassword))
            {
                return BadRequest(new Response("0x00006", null));
            }
            if (string.IsNullOrWhiteSpace(model.Code))
            {
                return BadRequest();
            }
            // new Guid throws on a malformed code, and FirstAsync throws when no pair exists, so
            // neither case reaches the 404 below.
            Guid codeGuid = new Guid(model.Code);
            GuidCodePair code = await _context.GuidCodePairs.FirstAsync(c => c.Guid == codeGuid);
            // The token must belong to the given user and carry a ResetToken. That stored Identity
            // reset token is what allows the password change.
            var token = await _context.TwoFactorAuthenticationTokens.FirstOrDefaultAsync(c => c.Code == code.Code && c.ApplicationUserId == model.ApplicationUserId && c.ResetToken != null);
            if (token == null)
            {
                return NotFound();
            }

            ApplicationUser applicationUser = await _userRepository.FindByIdAsync(model.ApplicationUserId, true);
            if (applicationUser == null)
            {
                return NotFound(new Response("0x00004", null));
            }

            var validationError = await _securityRepository.ValidatePassword(model.NewPassword, applicationUser);
            if (!string.IsNullOrWhiteSpace(validationError))
            {
                return BadRequest(new Response(validationError, null));
            }

            // The reset runs on the token's ApplicationUser navigation, while the flags and
            // history are set on the user loaded above.
            var result = await _userManager.ResetPasswordAsync(token.ApplicationUser, token.ResetToken, model.NewPassword);
            if (result.Succeeded)
            {
                applicationUser.PasswordWasReset = false;
                var pwHistory = _userManager.PasswordHasher.HashPassword(applicationUser, model.NewPassword);
                applicationUser.PasswordHistories.Add(new PasswordHistory { Hash = pwHistory });
                applicationUser.PasswordWasReset = false;
                applicationUser.Unblock();

                // The code pair and the token are deleted in the same save, so the link works only
                // once.
                _context.Remove(code);
                _context.TwoFactorAuthenticationTokens.Remove(token);
                await _unitOfWork.CompleteAsync();
                _cache.UpdateOrCreateUser(applicationUser);
                string messageCodeResult = "0x00002";
                // The response body is the user name of the user's first company link, or null
                // when the user has no link.
                return Ok(new Response(messageCodeResult, applicationUser.ApplicationUserCompany.FirstOrDefault()?.UserName));
            }

            return BadRequest(new Response("0x00025"));
        }

        /// <summary>
        /// Allows you to change your password
        /// </summary>
        /// <param name="model">Class containing data to change the password.</param>
        /// <response code="200">If the password has been changed.</response>
        /// <response code="400">If model is incorrect.</response>
        /// <response code="401">If user is unauthorized</response>
        /// <response code="404">If the user was not found.</response>
        [HttpPut("changePassword")]
        [Authorize]
        public async Task<IActionResult> ChangePassword([FromBody] ChangePasswordViewModel model)
        {
            if (string.IsNullOrWhiteSpace(model.NewPassword))
            {
                return BadRequest(new Response("0x00006", null));
            }
            string companyId = GetCompanyIdFromClaims();
            if (string.IsNullOrWhiteSpace(companyId))
            {
                return Unauthorized();
            }

            ApplicationUser applicationUser = await _userRepository.FindByIdAsync(UserId, true);
            if (applicationUser == null)
            {
                return NotFound(new Response("0x00004", null));
            }

            var validationError = await _securityRepository.ValidatePassword(model.NewPassword, applicationUser);
            if (!string.IsNullOrWhiteSpace(validationError))
            {
                return BadRequest(new Response(validationError, null));
            }

            // The password lifetime is checked first, because an expired password also allows the
            // change without the old one.
            var passwordLifeTimeValid = await _securityRepository.PasswordLifeTimeValid(applicationUser);
            // Operator precedence makes this condition: (old password given and correct) OR
            // PasswordWasReset OR lifetime expired. Example: after an administrator reset, the old
            // password may be omitted. A user with a valid lifetime and a wrong old password falls
            // through to the error.
            if (!string.IsNullOrWhiteSpace(model.OldPassword)
                && await _userManager.CheckPasswordAsync(applicationUser, model.OldPassword)
                || applicationUser.PasswordWasReset || !passwordLifeTimeValid)
            {
                // A generated reset token lets Identity replace the password in all three allowed
                // cases without needing the old password.
                var token = await _userManager.GeneratePasswordResetTokenAsync(applicationUser);
                var result = await _userManager.ResetPasswordAsync(applicationUser, token, model.NewPassword);
                if (result.Succeeded)
                {
                    var pwHistory = _userManager.PasswordHasher.HashPassword(applicationUser, model.NewPassword);
                    applicationUser.PasswordHistories.Add(new PasswordHistory { Hash = pwHistory });
                    // Clearing PasswordWasReset ends the allowance to change the password without
                    // the old one.
                    applicationUser.PasswordWasReset = false;
                    applicationUser.Unblock();

                    await _unitOfWork.CompleteAsync();
                    _cache.UpdateOrCreateUser(applicationUser);
                    await _hub.UserUpdate(applicationUser, companyId, await _companyRepository.LoadInfoStructureAndContacModule(companyId));
                    string messageCodeResult = "0x00002";
                    return Ok(new Response(messageCodeResult, null));
                }
            }

            return BadRequest(new Response("0x00025"));
        }

        /// <summary>
        /// Allows you to request a password change.
        /// </summary>
        /// <param name="model">Login or e-mail submitted by the user.</param>
        /// <response code="200">If the request has been sent.</response>
        /// <response code="400">If model is incorrect.</response>
        /// <response code="404">If the user was not found.</response>
        [HttpPost("forgotPassword")]
        [AllowAnonymous]
        public async Task<IActionResult> ForgotPassword([FromBody] ForgotPasswordViewModel model)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState);
            }

            if (string.IsNullOrWhiteSpace(model.UserData))
            {
                return BadRequest();
            }

            // The input is trimmed. It is then matched case-insensitively against the user name,
            // e-mail and phone of enabled company links, or against the user's Pesel field.
            model.UserData = model.UserData.Trim();

            var matchingUsers = _cache.Users.Where(c => c.ApplicationUserCompany.Any(com => !com.Disabled
                                                                                             && (com.UserName.Equals(model.UserData,
                                                                                                     StringComparison.InvariantCultureIgnoreCase)
                                                                                                 || (com.Email != null && com.Email.Equals(model.UserData, StringComparison.InvariantCultureIgnoreCase))
                                                                                                 || (com.PhoneNumber != null && com.PhoneNumber.Equals(model.UserData, StringComparison.InvariantCultureIgnoreCase)))
                                                              ) || (c.Pesel != null && c.Pesel.Equals(model.UserData, StringComparison.InvariantCultureIgnoreCase))).Take(2).ToList();
            // Take(2) is enough to detect ambiguity. Exactly one match yields that user; zero
            // matches, or two or more, give null and are handled as not found.
            var user = matchingUsers.Count == 1 ? matchingUsers[0] : null;
            // Before the user is known, hiding is decided across all companies except the one with
            // the shortcut Administracja. If any of them sets LoginForbidDetails, a missing user
            // gets Ok with Successfully true instead of 404.
            bool hideMessage = await _context.Companies
                .Where(c => c.Shortcut != "Administracja")
                .AnyAsync(c => c.LoginForbidDetails);
            if (user == null)
            {
                return hideMessage ? Ok(new { Successfully = true }) : NotFound();
            }

            // One reset token is generated and sent through the company links in turn until a send
            // succeeds.
            var passwordResetToken = await _userManager.GeneratePasswordResetTokenAsync(user);
            ICollection<ApplicationUserCompany> userCompanies = user.ApplicationUserCompany;
            // Hiding is now recomputed from this user's own companies only.
            hideMessage = await IsHideAdditionalLoginInformation(user);
            // Without hiding, the first successful notification is returned at once. With hiding,
            // every company link is notified and a generic success is returned. Example: with two
            // links where the first send succeeds, the non-hiding path sends once and the hiding
            // path sends twice.
            foreach (ApplicationUserCompany company in userCompanies)
            {
                NotificationResponse response = await _notificationService.PostNewPasswordNotificationCode(user.Id,
                    company.CompanyId, model.Language, passwordResetToken, 240);
                if (response.Successfully && !hideMessage)
                {
                    return Ok(response);
                }
            }

            // Reached when no send succeeded, or when hiding is on.
            return hideMessage ? Ok(new { Successfully = true }) : BadRequest();
        }

        /// <summary>
        /// Retrieves a permission with a given identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <response code="200">
        /// Returned if the permissions retrieval was successful. Returns a permission (<see cref="OrderedPermissionResource" />) with a given identifier.
        /// </response>
        /// <response code="401">If user is unauthorized</response>
        /// <response code="404">If the permission was not found.</response>
        [HttpGet("permission/{id}")]
        [Authorize(Policy = AuthRoles.CanAdministrationPermission)]
        public async Task<IActionResult> GetPermission(int id)
        {
            // Unknown ids give 404. A found permission is mapped to its resource by AutoMapper.
            OrderedPermission permission = await _roleRepository.GetOrderedPermission(id);
            if (permission == null)
            {
                return NotFound();
            }

            return Ok(_mapper.Map<OrderedPermission, OrderedPermissionResource>(permission));
        }

        /// <summary>
        /// Retrieves all hierarchically ordered permissions.
        /// </summary>
        /// <response code="200">
        /// Returned if the permission retrieval was successful. Returns a list (<see cref="List{T}" />) of <see cref="OrderedPermissionResource" />.
        /// </response>
        /// <response code="400">Returned if something went wrong.</response>
        /// <response code="401">If user is unauthorized</response>
        [HttpGet("permissionPerCompany")]
        [Authorize(Policy = AuthRoles.CanAdministrationPermission)]
        public async Task<IActionResult> GetPermissions()
        {
            string companyId = GetCompanyIdFromClaims();
            if (string.IsNullOrWhiteSpace(companyId))
            {
                return Unauthorized();
            }

            // Loads the company's permission tree and sorts it by Name at three levels: top,
            // children and grandchildren. Deeper levels keep the repository's order.
            List<OrderedPermission> permissions = await _roleRepository.GetOrderedPermissions(new Guid(companyId));
            List<OrderedPermissionResource> permissionsResource = _mapper.Map<List<OrderedPermission>, List<OrderedPermissionResource>>(permissions);
            foreach (OrderedPermissionResource permission in permissionsResource)
            {
                permission.Permissions = permission.Permissions.OrderBy(e => e.Name).ToList();
                foreach (OrderedPermissionResource orderedPermissionResource in permission.Permissions)
                {
                    orderedPermissionResource.Permissions = orderedPermissionResource.Permissions.OrderBy(e => e.Name).ToList();
                }
            }

            return Ok(permissionsResource.OrderBy(c => c.Name));
        }

        /// <summary>
        /// Retrieves the roles with the claims.
        /// </summary>
        /// <response code="200">
        /// Returned if the permission retrieval was successful. Returns an array (<see cref="ApplicationRoleResource" />).
        /// </response>
        /// <response code="400">Returned if something went wrong.</response>
        /// <response code="401">If user is not authorized.</response>
        [HttpGet("role")]
        [Authorize(Policy = AuthRoles.CanAdministration)]
        public async Task<IActionResult> GetRoles()
        {
            // Only the presence of the company claim is checked here. The query is sent without
            // arguments, and FromResult turns its result into the HTTP response.
            var companyId = GetCompanyIdFromClaims();
            if (string.IsNullOrWhiteSpace(companyId))
            {
                return Unauthorized();
            }

            var result = await Mediator.Send(new Application.CaApplication.ApplicationRoles.Queries.GetApplicationRoles.GetApplicationRolesQuery(), CancellationToken.None);
            return FromResult(result);
        }

        /// <summary>
        /// Allows you to edit a role.
        /// </summary>
        /// <param name="roleId">Role identifier</param>
        /// <param name="roleResource">Object with role parameters</param>
        /// <response code="200">Returns the updated role.</response>
        /// <response code="400">Something went wrong.</response>
        /// <response code="401">If user is not authorized.</response>
        /// <response code="404">If role was not found</response>
        [HttpPut("role/{roleId}")]
        [Authorize(Policy = AuthRoles.CanAdministrationPermissionRoleEdit)]
        public async Task<IActionResult> UpdateRole(int roleId, [FromBody] ApplicationRoleResource roleResource)
        {
            Guid companyId = GuidCompanyId;
            // Unknown roles give 404. Roles with the shortcut admin or importer, compared
            // case-insensitively, cannot be edited.
            ApplicationRole applicationRole = await _roleRepository.GetRole(roleId);
            if (applicationRole == null)
            {
                return NotFound();
            }

            if (!string.IsNullOrWhiteSpace(applicationRole.Shortcut))
            {
                string shortcut = applicationRole.Shortcut.ToLower();
                if (shortcut == "admin" || shortcut == "importer")
                {
                    return BadRequest();
                }
            }

            // Name uniqueness is checked only when the upper-cased new name differs from the
            // stored normalized name. Example: renaming "Manager" to "manager" gives "MANAGER"
            // both times, so the check is skipped.
            if (roleResource.Name.ToUpper() != applicationRole.NormalizedName)
            {
                if (await _roleRepository.RoleNameExist(roleResource.Name, companyId))
                {
                    return BadRequest(new Response("0x00018", null));
                }
            }

            // AutoMapper copies the resource onto the tracked role before the permission lists are
            // reconciled.
            _mapper.Map(roleResource, applicationRole);

            // Removal pass: an existing permission is dropped when its IdentityRoleId is absent
            // from the non-header entries of PermissionsToUpdate. The loop walks a ToList copy so
            // entries can be removed from the collection.
            foreach (ApplicationRolePermission permissionToRemove in applicationRole.ApplicationRolePermission.ToList())
            {
                if (!roleResource.PermissionsToUpdate.Where(c => !c.Permission.IsHeader).ToList().Any(c => c.Permission.IdentityRoleId == permissionToRemove.IdentityRoleId))
                {
                    applicationRole.ApplicationRolePermission.Remove(permissionToRemove);
                }
            }

            // Ids of users who hold this role, used to find per-user additional permissions that
            // the role is about to grant.
            var userIds = applicationRole.ApplicationRoleApplicationUser.Select(c => c.ApplicationUserId).Distinct().ToList();

            // Addition pass over non-header entries. A permission missing from the role is added.
            // Matching AdditionalUserPermissions of the role's users in this company are then
            // deleted from the database and from the cached users' AdditionalRoles, because the
            // role now grants them.
            foreach (UpdatePermissionResource permissionToUpdate in roleResource.PermissionsToUpdate.Where(c => !c.Permission.IsHeader).ToList())
            {
                if (!applicationRole.ApplicationRolePermission.Any(c =>
                    c.IdentityRoleId == permissionToUpdate.Permission.IdentityRoleId))
                {
                    string identityRoleId = permissionToUpdate.Permission.IdentityRoleId;
                    applicationRole.ApplicationRolePermission.Add(new ApplicationRolePermission
                    {
                        IdentityRoleId = identityRoleId
                    });

                    var userPermissions = await _context.AdditionalUserPermissions
                        .Where(c => c.CompanyId == companyId &&
                                    c.IdentityRoleId == identityRoleId &&
                                    userIds.Contains(c.ApplicationUserId))
                        .ToListAsync();

                    if (userPermissions.Count > 0)
                    {
                        userPermissions.ForEach(p =>
                        {
                            var user = _cache.Users.FirstOrDefault(c => c.Id == p.ApplicationUserId);
                            if (user != null)
                            {
                                user.AdditionalRoles = user.AdditionalRoles.Where(c => c.Id != p.Id).ToList();
                            }

                            _cache.UpdateOrCreateUser(user);
                        });
                        _context.RemoveRange(userPermissions);
                    }
                }

                // The parent chain of each entry is completed by AddParentsIfNotExist, even when
                // the entry itself was already on the role.
                if (permissionToUpdate.Permission.Parent != null)
                {
                    AddParentsIfNotExist(applicationRole.ApplicationRolePermission, permissionToUpdate.Permission.Parent);
                }
            }

            // After saving, the whole user cache is reloaded because every holder of the role is
            // affected. The role is fetched again so the broadcast and the response show the saved
            // state.
            await _unitOfWork.CompleteAsync();
            _userRepository.ReloadCacheUsers();

            applicationRole = await _roleRepository.GetRole(roleId);
            await _hub.RoleUpdate(applicationRole, companyId.ToString());

            ApplicationRoleResource result = _mapper.Map<ApplicationRole, ApplicationRoleResource>(applicationRole);

            await _hub.ReloadUsers(companyId.ToString());
            return Ok(result);
        }

        /// <summary>
        /// Allows you to create a role.
        /// </summary>
        /// <param name="roleResource">Object with role parameters</param>
        /// <returns>Create object</returns>
        /// <response code="200">Returns the created role.</response>
        /// <response code="400">Something went wrong.</response>
        /// <response code="401">If user is not authorized.</response>
        [HttpPost("role")]
        [Authorize(Policy = AuthRoles.CanAdministrationPermissionRoleCreate)]
        public async Task<IActionResult> CreateRole([FromBody] ApplicationRoleCreateResource roleResource)
        {
            string companyId = GetCompanyIdFromClaims();
            if (string.IsNullOrWhiteSpace(companyId))
            {
                return Unauthorized();
            }

            Company company = await _companyRepository.FindByIdAsync(companyId);
            if (company == null)
            {
                return NotFound();
            }

            // The mapped role is attached to the company before the name check. A duplicate name
            // returns the message code without saving anything.
            ApplicationRole role = _mapper.Map<ApplicationRoleCreateResource, ApplicationRole>(roleResource);
            role.Company = company;

            if (await _roleRepository.RoleNameExist(role.Name, company.Id))
            {
                return BadRequest(new Response("0x00018", null));
            }

            // The role is persisted before the hub is notified, so listeners see a role that
            // already exists.
            await _roleRepository.Create(role);
            await _unitOfWork.CompleteAsync();

            await _hub.RoleCreate(role, companyId);

            ApplicationRoleResource result = _mapper.Map<ApplicationRole, ApplicationRoleResource>(role);

            return Ok(result);
        }

        /// <summary>
        /// Allows you to delete a role
        /// </summary>
        /// <param name="roleId">Role identifier</param>
        /// <returns>Nothing</returns>
        /// <response code="200">Returned if the role has been removed correctly.</response>
        /// <response code="400">Returned if there was an error while removing the role.</response>
        /// <response code="401">If user is not authorized.</response>
        /// <response code="404">If role was not found.</response>
        [HttpDelete("role/{roleId}")]
        [Authorize(Policy = AuthRoles.CanAdministrationPermissionRoleEdit)]
        public async Task<IActionResult> DeleteRole(int roleId)
        {
            string companyId = GetCompanyIdFromClaims();
            if (string.IsNullOrWhiteSpace(companyId))
            {
                return Unauthorized();
            }

            ApplicationRole applicationRole = await _roleRepository.GetRole(roleId);
            if (applicationRole == null)
            {
                return NotFound();
            }

            // A role still assigned to any user cannot be deleted. Any role with a shortcut is
            // also refused.
            if (applicationRole.ApplicationRoleApplicationUser.Any())
            {
                return BadRequest("0x00001");
            }

            if (!string.IsNullOrWhiteSpace(applicationRole.Shortcut))
            {
                return BadRequest();
            }

            _roleRepository.Remove(applicationRole);
            await _unitOfWork.CompleteAsync();

            await _hub.RoleDelete(roleId, companyId);
            return Ok();
        }

        /// <summary>
        /// Retrieves the permissions of the currently logged in user and renews the token.
        /// </summary>
        /// <response code="200">Returned if the permission retrieval was successful. Returns a list of names and a token.</response>
        /// <response code="401">Returned when the user is not logged in.</response>
        /// <response code="404">Returned when the user was not found.</response>
        [HttpGet("role/user")]
        [Authorize]
        public async Task<IActionResult> GetUserRole()
        {
            // Renews the company-scoped token. The company and provider come from the current
            // claims and are carried into the new identity.
            string companyId = GetCompanyIdFromClaims();
            if (string.IsNullOrWhiteSpace(companyId))
            {
                return Unauthorized();
            }

            string provider = GetProvider();
            if (string.IsNullOrWhiteSpace(provider))
            {
                return Unauthorized();
            }

            string userId = GetUserIdFromClaims();
            ApplicationUser user = await _userRepository.FindByIdAsync(userId, true);
            ApplicationUser applicationUser = user;
            if (applicationUser == null)
            {
                return NotFound();
            }

            // Without CanRootLoggedIn, the user still gets a renewed token, but with an empty
            // permission list.
            List<string> permissions = applicationUser.GetUserPermissions(companyId, _cache);
            if (!permissions.Contains(AuthRoles.CanRootLoggedIn))
            {
                permissions.Clear();
            }

            // Login dates are set on the loaded user and copied to the cached user. FirstLogin is
            // set only when it was empty.
            applicationUser.LastLogin = DateTime.Now;
            applicationUser.FirstLogin = applicationUser.FirstLogin ?? DateTime.Now;
            ApplicationUser? cacheUser = _cache.FindUser(applicationUser.Id);
            if (cacheUser != null)
            {
                cacheUser.LastLogin = applicationUser.LastLogin;
                cacheUser.FirstLogin = applicationUser.FirstLogin;
            }

            IEnumerable<ApplicationRoleShort> roles = applicationUser.GetUserRoles(GuidCompanyId);
            // Holders of the admin role receive every role of the company instead of their own
            // assignments.
            if (applicationUser.ApplicationRoleApplicationUser.Any(c => c.ApplicationRole.Shortcut == "admin"))
            {
                Guid guidCompanyId = new Guid(companyId);
                roles = (await _context.ApplicationRoles
                    .Where(c => c.CompanyId == guidCompanyId).ToListAsync()).Select(c => new ApplicationRoleShort
                        { Id = c.Id, Shortcut = c.Shortcut });
            }

            // The two-factor flags come from the current token, so renewal keeps the two-factor
            // state the caller already had.
            bool enable2Fa = TwoFactorEnabled;
            bool validated2Fa = TwoFactorValidated;

            ClaimsIdentity identity = _jwtFactory.GenerateClaimsIdentity(applicationUser.UserName, applicationUser.Id, permissions.ToArray(), companyId, provider, roles, enable2Fa, validated2Fa);
            string jwt = Tokens.GenerateJwt(identity, applicationUser.UserName, enable2Fa, validated2Fa, new JsonSerializerSettings { Formatting = Formatting.Indented }, provider);

            // The old bearer token from the Authorization header is blacklisted, when that is
            // enabled, before the new token is issued.
            await MoveActualTokenToBlacklist();

            // The signed token goes into the cookie. The body holds the GenerateJwt output and the
            // permission names resolved by FindRoleName.
            string token = await Tokens.GenerateToken(identity, _jwtFactory);

            HttpContext.Response.Cookies.Append("SESSION_TOKEN", "Bearer " + token, new CoreCookieOptions
            {
                Expires = _cookieOptions.GetExpiresDate(),
                HttpOnly = _cookieOptions.HttpOnly,
                Secure = _cookieOptions.Secure,
                SameSite = (SameSiteMode)_cookieOptions.SameSiteMode
            });

            List<string> perms = new List<string>();
            permissions.ForEach(perm => { perms.Add(AuthRoles.FindRoleName(perm)); });
            return Ok(new { Perms = perms, Token = jwt });
        }

        /// <summary>
        /// Allows you to login to the system using your Okta account
        /// </summary>
        /// <param name="model">Data object</param>
        /// <response code="200">User for associated account with Okta is found in the database</response>
        /// <response code="400">Something went wrong</response>
        [HttpPost("login/okta")]
        [AllowAnonymous]
        public async Task<IActionResult> SignInWithOkta([FromBody] OktaCredentialsViewModel model, CancellationToken cancellationToken)
        {
            model.RetryCounter++;
            // The client's domain must equal the configured OktaDomain. When the configuration
            // value is missing, every request is rejected.
            var oktaDomain = Configuration.GetValue<string>("OktaDomain");

            if (oktaDomain == null || oktaDomain != model.Domain)
            {
                _logger.LogWarning($"Domain in angular: \"{model.Domain}\" API: \"{oktaDomain}\"");
                return BadRequest(new Response("0x00034"));
            }

            // The access token is checked by calling the domain's userinfo endpoint with it as a
            // bearer token. A non-success status code is returned as the 400 body.
            var apiUrl = @"https://" + oktaDomain + "/oauth2/default/v1/userinfo";
            HttpClient httpClient = _httpClientService.CreateClient();
            httpClient.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Bearer", model.AccessToken);

            HttpResponseMessage acc = await httpClient.GetAsync(apiUrl, cancellationToken);
            if (!acc.IsSuccessStatusCode)
            {
                return BadRequest(acc.StatusCode);
            }

            var oktaUserInfo = await acc.Content.ReadFromJsonAsync<OktaUserInfo>(cancellationToken);
            // Only verified e-mails are accepted. The user is then matched by that e-mail through
            // the user repository.
            if (!oktaUserInfo.Email_verified)
            {
                return BadRequest(new { Message = "Okta email must be verified" });
            }

            var userFromDb = await _userRepository.Find(oktaUserInfo.Email);
            if (userFromDb != null)
            {
                if (userFromDb.Blocked)
                {
                    return BadRequest(new Response("0x00017", null));
                }

                // Two-factor counts as enabled if any company the user belongs to enables it.
                var companyIds = userFromDb.ApplicationUserCompany.Select(c => c.CompanyId).ToList();
                var twoFactorEnabled = await _context.Companies
                    .Where(c => companyIds.Contains(c.Id))
                    .AnyAsync(c => c.TwoFactorAuthentication, cancellationToken);

                // Login dates are updated and saved, then the cached user is refreshed before the
                // token is built.
                userFromDb.UpdateLastLoginDates(null);
                await _context.SaveChangesAsync(cancellationToken);

                _userRepository.UpdateCacheUser(userFromDb);
                // The identity carries no permissions, no company and no roles. Permissions are
                // obtained afterwards through ChangeCompany, which builds the company-scoped
                // identity.
                var identity = _jwtFactory.GenerateClaimsIdentity(userFromDb.UserName, userFromDb.Id, Array.Empty<string>(), string.Empty, "Google",
                    new List<ApplicationRoleShort>(), twoFactorEnabled, false);

                string token = await Tokens.GenerateToken(identity, _jwtFactory);

                HttpContext.Response.Cookies.Append("SESSION_TOKEN", "Bearer " + token, new CoreCookieOptions
                {
                    Expires = _cookieOptions.GetExpiresDate(),
                    HttpOnly = _cookieOptions.HttpOnly,
                    Secure = _cookieOptions.Secure,
                    SameSite = (SameSiteMode)_cookieOptions.SameSiteMode
                });

                return Ok(Tokens.GenerateJwt(identity, userFromDb.UserName, twoFactorEnabled, false, new JsonSerializerSettings
                {
                    Formatting = Formatting.Indented
                }, provider: "Okta Verify"));
            }

            return BadRequest(new Response("0x00033"));
        }

        /// <summary>
        /// Allows to login to the system using Google account data
        /// </summary>
        /// <param name="model">Data object</param>
        /// <response code="200">User for associated account with Google is found in the database</response>
        /// <response code="400">Something went wrong</response>
        [HttpPost("login/google")]
        [AllowAnonymous]
        public async Task<IActionResult> SignInWithGoogle([FromBody] SocialCredentialsViewModel model)
        {
            // Each pass increments RetryCounter, including the recursive call below. Only the
            // linking branch checks it, refusing once it exceeds 10.
            model.RetryCounter++;

            // The access token is validated by Google's tokeninfo endpoint. The returned user_id
            // is matched against stored GoogleId values.
            var httpClient = new HttpClient
            {
                BaseAddress = new Uri("https://www.googleapis.com/oauth2/v1/"),
            };

            var accessTokenUrl = $"tokeninfo?access_token={model.AccessToken}";
            var acc = await httpClient.GetAsync(accessTokenUrl);

            if (!acc.IsSuccessStatusCode)
            {
                return BadRequest(acc.StatusCode);
            }

            var content = await acc.Content.ReadAsStringAsync();

            var googleAccount = JsonConvert.DeserializeObject<GoogleAccount>(content);
            var userFromDb = await _userRepository.FindByGoogleIdAsync(googleAccount.user_id);
            if (userFromDb != null)
            {
                if (userFromDb.Blocked)
                {
                    return BadRequest(new Response("0x00017", null));
                }

                var companyIds = userFromDb.ApplicationUserCompany.Select(c => c.CompanyId).ToList();
                var twoFactorEnabled = await _context.Companies
                    .Where(c => companyIds.Contains(c.Id))
                    .AnyAsync(c => c.TwoFactorAuthentication);

                userFromDb.UpdateLastLoginDates(null);
                await _context.SaveChangesAsync();

                _userRepository.UpdateCacheUser(userFromDb);
                var identity = _jwtFactory.GenerateClaimsIdentity(userFromDb.UserName, userFromDb.Id, Array.Empty<string>(), string.Empty, "Google",
                    new List<ApplicationRoleShort>(), twoFactorEnabled, false);

                string token = await Tokens.GenerateToken(identity, _jwtFactory);

                HttpContext.Response.Cookies.Append("SESSION_TOKEN", "Bearer " + token, new CoreCookieOptions
                {
                    Expires = _cookieOptions.GetExpiresDate(),
                    HttpOnly = _cookieOptions.HttpOnly,
                    Secure = _cookieOptions.Secure,
                    SameSite = (SameSiteMode)_cookieOptions.SameSiteMode
                });

                return Ok(Tokens.GenerateJwt(identity, userFromDb.UserName, twoFactorEnabled, false, new JsonSerializerSettings
                {
                    Formatting = Formatting.Indented
                }, provider: "Google"));
            }

            // With no linked account, users are counted by the Google e-mail. More than one match
            // and no match both give the same error code; exactly one match is linked.
            int count = _userRepository.FindUsersCount(googleAccount.email);
            if (count > 1)
            {
                return BadRequest(new Response("0x00030", null));
            }

            if (count == 1)
            {
                userFromDb = await _userRepository.Find(googleAccount.email);
                if (userFromDb == null)
                {
                    return BadRequest();
                }

                if (model.RetryCounter > 10)
                {
                    return BadRequest("Problem with Google authorization login");
                }

                // The GoogleId is stored and cached, then the method calls itself. The second pass
                // finds the user by GoogleId and issues the token. Example: a client sending
                // counter 0 reaches 1 on the first pass and 2 on the retry.
                userFromDb.GoogleId = googleAccount.user_id;
                await _unitOfWork.CompleteAsync();
                _cache.UpdateOrCreateUser(userFromDb);

                return await SignInWithGoogle(model);
            }

            return BadRequest(new Response("0x00030", null));
        }

        /// <summary>
        /// Allows to login to the system using Facebook account data
        /// </summary>
        /// <param name="model">Data object</param>
        /// <response code="200">User for associated account with Facebook is found in the database</response>
        /// <response code="400">Something went wrong</response>
        [HttpPost("login/facebook")]
        [AllowAnonymous]
        public async Task<IActionResult> SignInWithFacebook([FromBody] SocialCredentialsViewModel model)
        {
            var httpClient = new HttpClient
            {
                BaseAddress = new Uri("https://graph.facebook.com/v3.2/"),
            };

            // The Graph API me endpoint returns the id, e-mail and names for the access token. Any
            // non-success status gives a bare 400.
            var accessTokenUrl = $"me?access_token={model.AccessToken}&fields=id,email,first_name,last_name";
            var acc = await httpClient.GetAsync(accessTokenUrl);

            if (!acc.IsSuccessStatusCode)
            {
                return BadRequest();
            }

            var content = await acc.Content.ReadAsStringAsync();

            var facebookAccount = JsonConvert.DeserializeObject<FacebookAccount>(content);
            // A user already linked by FacebookId logs in at once, after the blocked check, with
            // the same company-less identity as the other social logins.
            var userFromDb = await _userRepository.FindByFacebookIdAsync(facebookAccount.Id);
            if (userFromDb != null)
            {
                if (userFromDb.Blocked)
                {
                    return BadRequest(new Response("0x00017", null));
                }

                var companyIds = userFromDb.ApplicationUserCompany.Select(c => c.CompanyId).ToList();
                var twoFactorEnabled = await _context.Companies
                    .Where(c => companyIds.Contains(c.Id))
                    .AnyAsync(c => c.TwoFactorAuthentication);

                userFromDb.UpdateLastLoginDates(null);
                await _context.SaveChangesAsync();

                _userRepository.UpdateCacheUser(userFromDb);
                var identity = _jwtFactory.GenerateClaimsIdentity(userFromDb.UserName, userFromDb.Id, Array.Empty<string>(), string.Empty, "Facebook",
                    new List<ApplicationRoleShort>(), twoFactorEnabled, false);

                string token = await Tokens.GenerateToken(identity, _jwtFactory);

                HttpContext.Response.Cookies.Append("SESSION_TOKEN", "Bearer " + token, new CoreCookieOptions
                {
                    Expires = _cookieOptions.GetExpiresDate(),
                    HttpOnly = _cookieOptions.HttpOnly,
                    Secure = _cookieOptions.Secure,
                    SameSite = (SameSiteMode)_cookieOptions.SameSiteMode
                });
                return Ok(Tokens.GenerateJwt(identity, userFromDb.UserName, twoFactorEnabled, false, new JsonSerializerSettings
                {
                    Formatting = Formatting.Indented
                }, provider: "Facebook"));
            }

            // Without a linked FacebookId, users are matched by e-mail together with first and
            // last name. Exactly one match is linked, and the method runs again to log in by
            // FacebookId.
            int count = _userRepository.FindUsersCount(facebookAccount.Email, facebookAccount.First_Name, facebookAccount.Last_Name);
            if (count > 1)
            {
                return BadRequest(new Response("0x00029", null));
            }

            if (count == 1)
            {
                userFromDb = await _userRepository.Find(facebookAccount.Email, facebookAccount.First_Name, facebookAccount.Last_Name);
                if (userFromDb == null)
                {
                    return BadRequest();
                }

                userFromDb.FacebookId = facebookAccount.Id;
                await _unitOfWork.CompleteAsync();
                _cache.UpdateOrCreateUser(userFromDb);

                return await SignInWithFacebook(model);
            }

            return BadRequest(new Response("0x00029", null));
        }

        /// <summary>
        /// Allows you to log in using active Windows account data
        /// </summary>
        /// <response code="200">Returns a web token.</response>
        /// <response code="400">Something went wrong</response>
        [HttpGet("login/ad")]
        public async Task<IActionResult> SignInWithAd()
        {
            // The Windows user name comes from the authenticated request identity. Exactly one
            // user must have it, which is checked by count before the user is loaded.
            string adUser = User?.Identity?.Name;
            if (await _userRepository.FindByAdUsersCountAsync(adUser) != 1)
            {
                return BadRequest(new Response("0x00031", null));
            }

            ApplicationUser userFromDb = await _userRepository.FindByAdUserAsync(adUser);
            if (userFromDb == null)
            {
                return BadRequest(new Response("0x00031", null));
            }

            if (userFromDb.Blocked)
            {
                return BadRequest(new Response("0x00017", null));
            }

            var companyIds = userFromDb.GetCompanyIds().ToList();
            var twoFactorEnabled = await _context.Companies
                .Where(c => companyIds.Contains(c.Id))
                .AnyAsync(c => c.TwoFactorAuthentication);

            userFromDb.UpdateLastLoginDates(null);
            await _context.SaveChangesAsync();

            _userRepository.UpdateCacheUser(userFromDb); ClaimsIdentity identity = _jwtFactory.GenerateClaimsIdentity(userFromDb.UserName, userFromDb.Id, Array.Empty<string>(), string.Empty, "Windows",
                new List<ApplicationRoleShort>(), twoFactorEnabled, false);
            // No cookie is set here. The signed token is passed into GenerateJwt and returned in
            // the body.
            string jwt = Tokens.GenerateJwt(await Tokens.GenerateToken(identity, _jwtFactory), identity, userFromDb.UserName, twoFactorEnabled, false, new JsonSerializerSettings
            {
                Formatting = Formatting.Indented
            }, provider: "ePracownik");
            return Ok(jwt);
        }

        /// <summary>
        /// Allows to change company
        /// </summary>
        /// <param name="model">Company with which we want to work</param>
        /// <response code="200">Returns a web token or a two-factor authentication request.</response>
        /// <response code="400">The company is not available for the user.</response>
        [HttpPost("select-company")]
        [Authorize]
        public async Task<IActionResult> ChangeCompany([FromBody] SelectCompanyViewModel model)
        {
            // An empty CompanyId is rejected first; a malformed one makes new Guid throw.
            if (string.IsNullOrEmpty(model.CompanyId))
            {
                return BadRequest();
            }

            var companyId = new Guid(model.CompanyId);

            string userId = UserId;
            // The cached user is preferred. The repository is queried only when the cache misses.
            ApplicationUser? user = _cache.FindUser(userId);
            if (user == null)
            {
                user = await _userRepository.FindByIdAsync(userId, true);
            }

            ApplicationUser applicationUser = user;
            if (applicationUser == null)
            {
                return NotFound();
            }

            var applicationUserCompany =
                applicationUser.ApplicationUserCompany.FirstOrDefault(c => c.CompanyId == companyId);
            // The user must have an enabled link with the requested company.
            if (applicationUserCompany == null || applicationUserCompany.Disabled)
            {
                return BadRequest(new Response("0x00017", null));
            }

            // The two-factor step applies when it is enabled for the user's name and the current
            // token is not yet validated.
            var twoFactorEnabled = await _securityRepository.TwoFactorEnabled(applicationUser.UserName);
            if (twoFactorEnabled && !TwoFactorValidated)
            {
                // Failed-attempt counts are kept per user id in a dictionary from the cache. The
                // dictionary is written back before every two-factor response.
                Dictionary<string, int> unsuccessfulAttempts = _cache.GetUnsuccessful2FactorAttempts();

                // A correct code is consumed by VerifyTwoFactorAuthenticationToken and skips this
                // branch. Otherwise the client is told that a code is required.
                if (!TwoFactorValidated && !await VerifyTwoFactorAuthenticationToken(model.TwoFactorCode))
                {
                    bool verificationCodeSent = false;
                    // An empty code requests a new code. Old tokens are removed, the failure count
                    // is cleared and a new code is sent. VerificationCodeSent reports whether the
                    // send succeeded.
                    if (string.IsNullOrWhiteSpace(model.TwoFactorCode))
                    {
                        applicationUser = await _userRepository.FindByIdAsync(userId, true);
                        if (applicationUser.TwoFactorAuthenticationTokens.Count > 0)
                        {
                            _context.TwoFactorAuthenticationTokens.RemoveRange(applicationUser
                                .TwoFactorAuthenticationTokens);
                            await _context.SaveChangesAsync();
                        }

                        if (unsuccessfulAttempts.ContainsKey(userId))
                        {
                            unsuccessfulAttempts.Remove(userId);
                        }

                        NotificationResponse response = await _notificationService
                            .PostTwoFactorAuthenticationNotificationCode(userId, companyId,
                                model.Language);
                        verificationCodeSent = response.Successfully;
                    }
                    else
                    {
                        // A wrong code increments the count. Once the count is already 3 or more,
                        // the user's tokens are removed first, so no code can match until a new
                        // one is requested. Example: wrong codes one to three set counts 1, 2 and
                        // 3; the fourth deletes the tokens and sets 4.
                        if (unsuccessfulAttempts.ContainsKey(userId))
                        {
                            if (unsuccessfulAttempts[userId] >= 3)
                            {
                                applicationUser = await _userRepository.FindByIdAsync(userId, true);
                                if (applicationUser.TwoFactorAuthenticationTokens.Count > 0)
                                {
                                    _context.TwoFactorAuthenticationTokens.RemoveRange(applicationUser
                                        .TwoFactorAuthenticationTokens);
                                    await _context.SaveChangesAsync();
                                }
                            }

                            unsuccessfulAttempts[userId] += 1;
                        }
                        else
                        {
                            unsuccessfulAttempts.Add(userId, 1);
                        }
                    }

                    _cache.SetUnsuccessful2FactorAttempts(unsuccessfulAttempts);

                    return Ok(new
                    {
                        TwoFactorAuthentication = true,
                        DisableCookie = false,
                        VerificationCodeSent = verificationCodeSent
                    });
                }

                // A successful code clears the user's failure count.
                if (unsuccessfulAttempts.ContainsKey(userId))
                {
                    unsuccessfulAttempts.Remove(userId);
                    _cache.SetUnsuccessful2FactorAttempts(unsuccessfulAttempts);
                }
            }

            // Past the check, validated is true whenever two-factor is enabled, because reaching
            // here means either the claim or the code passed. Otherwise it keeps the claim value.
            bool validated = TwoFactorValidated || twoFactorEnabled;
            // forceLogin true skips the password check, so GetClaimsIdentity only requires
            // CanRootLoggedIn in this company, or the importer name. A null result means that
            // check failed.
            ClaimsIdentity identity = await GetClaimsIdentity(applicationUserCompany.UserName, applicationUser, string.Empty, twoFactorEnabled, validated, companyId, true);
            if (identity == null)
            {
                return BadRequest(new Response("0x00017", null));
            }

            var normalToken = await Tokens.GenerateToken(identity, _jwtFactory);
            // With DisableCookie, the signed token is passed into GenerateJwt for the body and no
            // cookie is set. Otherwise the cookie carries the token and the body comes from the
            // overload without it.
            if (model.DisableCookie)
            {
                return Ok(Tokens.GenerateJwt(normalToken, identity, applicationUserCompany.UserName, twoFactorEnabled, validated, new JsonSerializerSettings
                {
                    Formatting = Formatting.Indented
                }, "ePracownik"));
            }

            string jwt = Tokens.GenerateJwt(identity, applicationUserCompany.UserName, twoFactorEnabled, validated, new JsonSerializerSettings
            {
                Formatting = Formatting.Indented
            }, provider: "ePracownik");

            HttpContext.Response.Cookies.Append("SESSION_TOKEN", "Bearer " + normalToken, new CoreCookieOptions
            {
                Expires = _cookieOptions.GetExpiresDate(),
                HttpOnly = _cookieOptions.HttpOnly,
                Secure = _cookieOptions.Secure,
                SameSite = (SameSiteMode)_cookieOptions.SameSiteMode
            });

            return Ok(jwt);
        }

        /// <summary>
        /// Allows you to retrieve the photo of the current user for a selected company
        /// </summary>             
        /// <response code="200">If the photo is found, it is returned with the appropriate extension</response>
        /// <response code="400">The company is not available for the user</response>
        /// <response code="403">The user is not known</response>
        /// <response code="404">The requested photo was not found.</response>
        [HttpGet("select-company/{companyId:guid}/avatar")]
        [Authorize]
        public async Task<IActionResult> GetSelectCompanyUserAvatar(Guid companyId)
        {
            // A missing or unknown user gets Forbid. As in ChangeCompany, the company must be an
            // enabled link of the user.
            string userId = UserId;
            if (string.IsNullOrWhiteSpace(userId))
            {
                return Forbid();
            }

            ApplicationUser? cachedUser = _cache.FindUser(userId);
            ApplicationUser? applicationUser = cachedUser ?? await _userRepository.FindByIdAsync(userId, true);
            if (applicationUser == null)
            {
                return Forbid();
            }

            ApplicationUserCompany? applicationUserCompany =
                applicationUser.ApplicationUserCompany.FirstOrDefault(c => c.CompanyId == companyId);
            if (applicationUserCompany == null || applicationUserCompany.Disabled)
            {
                return BadRequest(new Response("0x00017", null));
            }

            // Metadata is fetched first so ValidateAndSetCacheHeaders can decide from the photo's
            // LastUpdate. A non-null result from it is returned directly, and the photo bytes are
            // never loaded.
            var metadataResult = await Mediator.Send(new GetUserPhotoMetadataQuery(userId), CancellationToken.None);
            if (metadataResult.Failed)
            {
                return StatusCode((int)metadataResult.HttpStatusCode, metadataResult.Errors);
            }
            var metadataActionResult = ValidateAndSetCacheHeaders(metadataResult.Value.LastUpdate);
            if (metadataActionResult != null)
            {
                return metadataActionResult;
            }

            // A failed query, or a user without a photo, returns the query's status code and
            // errors.
            var result = await Mediator.Send(new GetUserPhotoQuery(userId), CancellationToken.None);
            if (result.Failed || !result.Value.HasPhoto)
            {
                return StatusCode((int)result.HttpStatusCode, result.Errors);
            }
            // The content type is "image/" followed by the format detected from the photo bytes.
            var fileType = Base64ImageConvert.DetectImageFormat(result.Value.PhotoBytes);
            MemoryStream file = new MemoryStream(result.Value.PhotoBytes);
            return File(file, "image/" + fileType);
        }

        /// <summary>
        /// Checks a submitted code against the current user's stored two-factor tokens, after
        /// trimming whitespace. No tokens, no matching code, or a match whose Validity is at or
        /// before now all give false. On success every token of the user is deleted, so a code
        /// works once and other pending codes become invalid.
        /// </summary>
        private async Task<bool> VerifyTwoFactorAuthenticationToken(string token)
        {
            if (string.IsNullOrWhiteSpace(token))
            {
                return false;
            }

            token = token.Trim();
            List<TwoFactorAuthenticationToken> userTokens = await _context.TwoFactorAuthenticationTokens
                .Where(c => c.ApplicationUserId == UserId)
                .ToListAsync();
            if (userTokens.Count == 0)
            {
                return false;
            }

            TwoFactorAuthenticationToken matchingToken = userTokens.FirstOrDefault(c => c.Code == token);
            if (matchingToken == null)
            {
                return false;
            }

            if (DateTime.Now >= matchingToken.Validity)
            {
                return false;
            }

            _context.TwoFactorAuthenticationTokens.RemoveRange(userTokens);
            await _context.SaveChangesAsync();
            return true;
        }

        /// <summary>
        /// Logout
        /// </summary>
        /// <response code="200">Returned if the logout was successful.</response>
        /// <response code="401">Returned if the request is unautorized.</response>
        [HttpGet("logout")]
        [Authorize]
        public async Task<IActionResult> Logout()
        {
            // The bearer token from the header is blacklisted when that is enabled, then the
            // session cookie is deleted.
            await MoveActualTokenToBlacklist();
            HttpContext.Response.Cookies.Delete("SESSION_TOKEN");
            return Ok();
        }

        /// <summary>
        /// Blacklists the bearer token of the current request and prunes old blacklist entries. It
        /// returns at once when DisableCookieTokenAfterLogout is off, or when the request has no
        /// Authorization header, so a request carrying only the cookie blacklists nothing.
        /// </summary>
        private async Task MoveActualTokenToBlacklist()
        {
            if (!_cookieOptions.DisableCookieTokenAfterLogout)
            {
                return;
            }

            if (!HttpContext.Request.Headers.TryGetValue("Authorization", out StringValues authHeader))
            {
                return;
            }

            string accessToken = authHeader.First();
            // Every occurrence of "Bearer" is removed and the rest is trimmed, leaving the raw
            // token.
            accessToken = accessToken.Replace("Bearer", "").Trim();

            BearerTokenBlacklist blacklistItem = new BearerTokenBlacklist(accessToken);
            await _context.BearerTokenBlacklist.AddAsync(blacklistItem);
            await _context.SaveChangesAsync();
            // The row is saved first so it has an id, and then only that row is loaded into the
            // cache.
            await _bearerBlacklist.LoadByCondition(c => c.Id == blacklistItem.Id, _context);


            // Entries created on or before the cutoff from GetExpiresDate(true) are picked from
            // the cache and then deleted from both the database and the cache.
            DateTime dateToDelete = _cookieOptions.GetExpiresDate(true);
            List<int> tokensToDelete = _bearerBlacklist.Where(c => c.CreatedDate <= dateToDelete).Select(c => c.Id).ToList();

            List<BearerTokenBlacklist> tokens = await _context.BearerTokenBlacklist.Where(c => tokensToDelete.Contains(c.Id)).ToListAsync();
            if (tokens.Count > 0)
            {
                _context.BearerTokenBlacklist.RemoveRange(tokens);
                await _context.SaveChangesAsync();
                await _bearerBlacklist.RemoveFromCacheRange(tokensToDelete, false);
            }
        }

        /// <summary>
        /// True when any company the user belongs to sets LoginForbidDetails; a user with no
        /// company links gives false. Authenticate and ForgotPassword use it to replace specific
        /// error codes with generic ones.
        /// </summary>
        private        async Task<bool> IsHideAdditionalLoginInformation(
            ApplicationUser user)
        {
            IEnumerable<Guid> userCompanyIds = user.ApplicationUserCompany.Select(c => c.CompanyId);
            var value = await _context.Companies
                .Where(c => userCompanyIds.Contains(c.Id))
                .AnyAsync(c => c.LoginForbidDetails);
            return value;
        }

        /// <summary>
        /// True when any of the user's companies uses the Pesel password generation type.
        /// Authenticate uses it to decide whether a generated Pesel password may log in a reset
        /// user.
        /// </summary>
        private async Task<bool> IsCanCheckPesel(
            ApplicationUser user)
        {
            IEnumerable<Guid> userCompanyIds = user.ApplicationUserCompany.Select(c => c.CompanyId);
            var value = await _context.Companies
                .Where(c => userCompanyIds.Contains(c.Id))
                .AnyAsync(c => c.PasswordGenerationType == PasswordGenerationType.Pesel);
            return value;
        }

        /// <summary>
        /// Allows you to log in using your card ID
        /// </summary>
        /// <response code="200">Returns a web token.</response>
        /// <response code="400">Something went wrong</response>
        /// <response code="403">Login by card is disabled</response>
        /// <response code="404">No user has the given card</response>
        [HttpPost("login/cardId")]
        [AllowAnonymous]
        public async Task<IActionResult> AuthenticateByCardId([FromBody] LoginByCardViewModel model)
        {
            // Card login is controlled by configuration and answers 403 when it is off.
            if (!_authenticationOptions.EnableAuthenticateByCardId)
            {
                return Forbid();
            }

            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState.GetMessage());
            }

            // The card id arrives encrypted and is decrypted with the configured key. An empty
            // result is rejected.
            string cardId = StringCipherV2.Decrypt(model.CipherCardId, _authenticationOptions.CipherKey);
            if (string.IsNullOrWhiteSpace(cardId))
            {
                return BadRequest($"Decrypted cardId is empty");
            }
            
            // The user is looked up by the card value under the configured element name.
            ApplicationUser? user = await _repository.User.GetUserByCardAsync(cardId, _authenticationOptions.CardElementName);
            if (user == null)
            {
                return NotFound();
            }

            // The identity holds only the user id and the CardId provider. No company, roles or
            // two-factor state are set.
            ClaimsIdentity claim = _jwtFactory.GenerateEmptyClaimsIdentity(user.Id, "CardId");

            // Login dates are set on the returned user and copied onto the entity loaded by
            // FindAsync, which is the object that gets saved.
            DateTime now = DateTime.Now;
            user.FirstLogin = user.FirstLogin ?? now;
            user.LastLogin = now;
            var dbUser = await _context.Users.FindAsync(user.Id);
            dbUser.FirstLogin = user.FirstLogin;
            dbUser.LastLogin = user.LastLogin;
            await _context.SaveChangesAsync();

            string tokenString = await Tokens.GenerateToken(claim, _jwtFactory);
            string result = Tokens.GenerateJwt(claim, user.UserName, false, false, new JsonSerializerSettings
            {
                Formatting = Formatting.Indented
            }, "CardId");

            HttpContext.Response.Cookies.Append("SESSION_TOKEN", "Bearer " + tokenString, new CoreCookieOptions
            {
                Expires = _cookieOptions.GetExpiresDate(),
                HttpOnly = _cookieOptions.HttpOnly,
                Secure = _cookieOptions.Secure,
                SameSite = (SameSiteMode)_cookieOptions.SameSiteMode
            });

            return Ok(result);
        }

        /// <summary>
        /// Completes the Google authorization flow and redirects to the company details.
        /// </summary>
        /// <param name="response">Data returned by Google</param>
        /// <response code="301">Redirects to the application.</response>
        /// <response code="400">If no data was returned.</response>
        [AllowAnonymous]
        [HttpGet("google-oauth-callback")]
        public async Task<IActionResult> GoogleOAuth2CallbackFlow([FromQuery] GoogleAuthFlowResponse response)
        {
            // A null binding gives 400. Otherwise the Google service completes the flow, and the
            // browser is permanently redirected to CallbackUrl with the company details route
            // appended.
            if (response == null)
            {
                return BadRequest();
            }

            await _googleAuthService.CompleteAsync(response);
            return RedirectPermanent(_backgroundTaskOptions.CallbackUrl + "#/administration/c/details");
        }

        /// <summary>
        /// Allows you to log in to the system
        /// </summary>
        /// <param name="model">Object with login data</param>
        /// <returns>The token of registered users</returns>
        /// <response code="200">Returns a webtoken.</response>
        /// <response code="400">
        /// If the user was not found, the password is wrong,
        /// or the account is disabled, blocked or frozen.
        /// </response>
        [HttpPost("login")]
        [AllowAnonymous]
        public async Task<IActionResult> Authenticate([FromBody] CredentialsViewModel model)
        {
            // The user name and password must both be present. Both failures use the same message
            // code.
            if (string.IsNullOrEmpty(model.UserName))
            {
                return BadRequest(new Response("0x00015", null));
            }

            if (string.IsNullOrEmpty(model.Password))
            {
                return BadRequest(new Response("0x00015", null));
            }

            // When e-mail login is disabled, only the user name admin, compared
            // case-insensitively, may use this endpoint.
            if (_authenticationOptions.DisableEmailLogin && model.UserName.ToLower() != "admin")
            {
                return BadRequest(new Response("authentication_via_email_was_disabled", null));
            }

            bool forceLogin = false;
            // The user is resolved from the cache by login, then reloaded from the database with
            // its two-factor tokens and company links. FirstAsync throws if the cached user no
            // longer exists.
            ApplicationUser userFromCache = _userRepository.FindByLoginFromCache(model.UserName);
            string invalidUsername = "0x00015";
            if (userFromCache == null)
            {
                return BadRequest(new Response(invalidUsername, null));
            }

            ApplicationUser userToVerify = await _context.Users.Include(c => c.TwoFactorAuthenticationTokens).Include(c => c.ApplicationUserCompany).FirstAsync(c => c.Id == userFromCache.Id);
            // hideLogs replaces the blocked, disabled and lockout codes with the invalid-user-name
            // code for users in companies with LoginForbidDetails.
            bool hideLogs = await IsHideAdditionalLoginInformation(userToVerify);
            if (userToVerify.Blocked)
            {
                return BadRequest(new Response(hideLogs ? invalidUsername : "0x00017", null));
            }

            // A user whose company links are all disabled cannot log in.
            if (userToVerify.ApplicationUserCompany.All(c => c.Disabled))
            {
                return BadRequest(new Response(hideLogs ? invalidUsername : "0x00017", null));
            }

            // For a reset user in a Pesel company, the password produced by GeneratePassword with
            // the Pesel type logs in without checking the stored password.
            if (userToVerify.PasswordWasReset && await IsCanCheckPesel(userToVerify))
            {
                string passby = userToVerify.GeneratePassword(PasswordGenerationType.Pesel);
                if (string.IsNullOrWhiteSpace(passby) == false && passby == model.Password)
                {
                    forceLogin = true;
                }
            }

            var now = DateTime.Now;
            // Lockout handling: a BlockedTo in the future rejects the login. After it has passed,
            // a lockout ending on the same day of the year as today increments BlockedToCount; at
            // 3 the account is blocked permanently. Otherwise BlockedTo and AccessFailedCount are
            // cleared, giving 5 fresh attempts.
            if (userToVerify.BlockedTo != null)
            {
                if (userToVerify.BlockedTo > now)
                {
                    return BadRequest(new Response(hideLogs ? invalidUsername : "0x00032", null));
                }

                // Only the day of the year is compared, not the year.
                if (userToVerify.BlockedTo.Value.DayOfYear == now.DayOfYear)
                {
                    userToVerify.BlockedToCount++;
                }

                if (userToVerify.BlockedToCount >= 3)
                {
                    ICollection<ApplicationUserCompany> userCompanies = userToVerify.ApplicationUserCompany;
                    // Companies are tried in order, and the loop stops after the first
                    // administration e-mail that is sent successfully, so only one administrator
                    // is notified.
                    foreach (ApplicationUserCompany userCompany in userCompanies)
                    {
                        string email = await _context.Companies.Where(c => c.Id == userCompany.CompanyId)
                            .Select(c => c.AdministrationEmail).FirstOrDefaultAsync();
                        if (!string.IsNullOrWhiteSpace(email))
                        {
                            if (await _notificationService.PostEmailAccountHasBeenBlocked(email, userToVerify.DisplayName,
                                userCompany.CompanyId))
                            {
                                break;
                            }
                        }
                    }

                    // SetBlockedFlag receives the cache so the cached user is blocked too. After
                    // the save, the hub broadcasts the new flag.
                    userToVerify.BlockedToCount = 0;
                    userToVerify.SetBlockedFlag(true, _cache);
                    await _unitOfWork.CompleteAsync();
                    await _hub.UpdateUserBlockFlag(userToVerify);
                    return BadRequest(new Response(hideLogs ? invalidUsername : "0x00017", null));
                }

                userToVerify.BlockedTo = null;
                userToVerify.AccessFailedCount = 0;
            }

            // A valid, unexpired reset code typed as the password also forces login. It marks the
            // password as reset, so ChangePassword then accepts a new password without the old
            // one.
            var token = userToVerify.TwoFactorAuthenticationTokens.FirstOrDefault(c => c.Code == model.Password && c.ResetToken != null);
            if (token != null && token.Validity > DateTime.Now)
            {
                forceLogin = true;
                userToVerify.PasswordWasReset = true;
            }

            // On failure, GetClaimsIdentity increments AccessFailedCount before returning null, so
            // times is 5 minus the new count. Example: the first failure gives count 1 and times
            // 4; the fifth gives count 5 and times 0, which sets a 30-minute lockout.
            const int numberOfAllowedLogins = 5;
            ClaimsIdentity identity = await GetClaimsIdentity(model.UserName, userToVerify, model.Password, false, false, forceLogin: forceLogin);
            if (identity == null)
            {
                int times = numberOfAllowedLogins - userToVerify.AccessFailedCount;
                if (times <= 0)
                {
                    DateTime? blockedTo = DateTime.Now.AddMinutes(30);
                    userToVerify.BlockedTo = blockedTo;
                    await _unitOfWork.CompleteAsync();
                    return BadRequest(new Response(hideLogs ? invalidUsername : "0x00032", null));
                }

                // Users other than admin get the remaining attempts in BodyPlus together with a
                // second message code. The admin user and hidden-details users get only the base
                // code. GetClaimsIdentity does not increment the count for ADMIN or IMPORTER.
                Response result = !userToVerify.UserName.ToUpper().Equals("ADMIN") ? new Response("0x00015", null) {MessageCodePlus = "0x00016", BodyPlus = times} : new Response("0x00015", null);
                if (hideLogs)
                {
                    result = new Response("0x00015", null);
                }
                await _unitOfWork.CompleteAsync();
                return BadRequest(result);
            }

            // On success, login dates are set and every pending two-factor and reset token is
            // deleted in the same save. The cached user is then refreshed.
            userToVerify.FirstLogin = userToVerify.FirstLogin ?? now;

            userToVerify.LastLogin = now;

            if (userToVerify.TwoFactorAuthenticationTokens.Count > 0)
            {
                _context.TwoFactorAuthenticationTokens.RemoveRange(userToVerify.TwoFactorAuthenticationTokens);
            }

            await _context.SaveChangesAsync();

            _userRepository.UpdateCacheUser(userToVerify);

            // This token is company-less, because GetClaimsIdentity was called without a company
            // id. DisableCookie decides whether it goes in the body or the cookie, as in
            // ChangeCompany.
            string jwt = await Tokens.GenerateToken(identity, _jwtFactory);

            if (model.DisableCookie)
            {
                return Ok(Tokens.GenerateJwt(jwt, identity, model.UserName, false, false, new JsonSerializerSettings
                {
                    Formatting = Formatting.Indented
                }, "ePracownik"));
            }

            string jwtResponse = Tokens.GenerateJwt(identity, model.UserName, false, false, new JsonSerializerSettings
            {
                Formatting = Formatting.Indented
            }, "ePracownik");

            HttpContext.Response.Cookies.Append("SESSION_TOKEN", "Bearer " + jwt, new CoreCookieOptions
            {
                Expires = _cookieOptions.GetExpiresDate(),
                HttpOnly = _cookieOptions.HttpOnly,
                Secure = _cookieOptions.Secure,
                SameSite = (SameSiteMode)_cookieOptions.SameSiteMode
            });
            return Ok(jwtResponse);
        }

        /// <summary>
        /// Adds a missing permission and walks up its Parent chain, adding each missing ancestor.
        /// It stops at the first one already present. Example: UpdateRole passes the parent B of C,
        /// where B's parent is A. If B is missing, B and then A (if missing) are added; if B is
        /// present, A is not examined.
        /// </summary>
        private void AddParentsIfNotExist(
            ICollection<ApplicationRolePermission> permissions,
            PermissionResource permissionResource)
        {
            if (permissions.All(c => c.IdentityRoleId != permissionResource.IdentityRoleId))
            {
                permissions.Add(new ApplicationRolePermission
                {
                    IdentityRoleId = permissionResource.IdentityRoleId
                });

                if (permissionResource.Parent != null)
                {
                    AddParentsIfNotExist(permissions, permissionResource.Parent);
                }
            }
        }

        // A new password replaces the ones not yet sent, so the invitation carries it.
        private Task RetireUnsentPasswords(string applicationUserId)
            => _context.ApplicationUserPasswordNotifications.Where(n => n.ApplicationUserId == applicationUserId && !n.Deleted).ForEachAsync(n => n.Deleted = true);

        /// <summary>
        /// Reloads the target user and maps it to the administration contact resource. Roles are
        /// limited to the given company, the structure ids come from the target's structure, and
        /// the role-loading and admin-view flags are computed for the calling user from the cache.
        /// Callers use it after their save, so the response shows the stored state.
        /// </summary>
        private async Task<object> BuildUserResultResponse(string currentUserId, string targetUserId, Guid guidCompanyId, string companyId)
        {
            ApplicationUser user = await _userRepository.FindByIdAsync(targetUserId, true);
            var roles = user.ApplicationRoleApplicationUser.Where(c => c.ApplicationRole.CompanyId == guidCompanyId).Select(c => new ApplicationRoleShort { Id = c.ApplicationRole.Id, Shortcut = c.ApplicationRole.Shortcut }).ToList();
            UserStructure users = _repository.User.BuildUserStructure(guidCompanyId, user);
            var ids = users.GetUserIds(true, true);

            var currentUser = _repository.User.FindFromCache(currentUserId);
            bool canLoadAllRoles = currentUser.CanLoadAllRoles(companyId, _cache);
            bool canStructureAndContactAdminView = currentUser.CanStructureAndContactAdminView(companyId, _cache);
            return AdministrationUserContactResource.Map(currentUser.Id, roles, user, _mapper, await _companyRepository.LoadInfoStructureAndContacModule(companyId), companyId, ids, canLoadAllRoles, canStructureAndContactAdminView, _cache, _cacheManager);
        }

        /// <summary>
        /// Validates the password, or accepts it when forceLogin is set, and builds the claims
        /// identity; it returns null on failure. Without a company id, it saves the user and
        /// returns an identity with no permissions, an empty company and no roles. With a company
        /// id, it requires CanRootLoggedIn unless the user name is importer. An empty password
        /// counts as a failure without a store check.
        /// </summary>
        private async Task<ClaimsIdentity> GetClaimsIdentity(string userName, ApplicationUser userToVerify, string password, bool twoFactorEnabled, bool twoFactorValidated, Guid? companyId = null, bool forceLogin = false)
        {
            bool validPassword = !string.IsNullOrWhiteSpace(password) && await _userManager.CheckPasswordAsync(userToVerify, password);
            if (forceLogin)
            {
                validPassword = true;
            }

            if (validPassword)
            {
                // Unblock runs for every valid password, but only the company-less path saves the
                // change here.
                userToVerify.Unblock();

                if (!companyId.HasValue)
                {
                    await _unitOfWork.CompleteAsync();
                    _userRepository.UpdateCacheUser(userToVerify);
                    return await Task.FromResult(_jwtFactory.GenerateClaimsIdentity(userName, userToVerify.Id, Array.Empty<string>(), string.Empty, "ePracownik", new List<ApplicationRoleShort>(), twoFactorEnabled, twoFactorValidated));
                }

                string companyIdStr = companyId.ToString();
                List<string> permissions = userToVerify.GetUserPermissions(companyIdStr, _cache);
                // Returning null here, unlike a wrong password, leaves AccessFailedCount
                // unchanged.
                if (userToVerify.UserName != "importer" && !permissions.Contains(AuthRoles.CanRootLoggedIn))
                {
                    return null;
                }

                IEnumerable<ApplicationRoleShort> roles = userToVerify.GetUserRoles(companyId.Value);
                // Holders of the admin role get every role of the company, matching GetUserRole.
                if (userToVerify.ApplicationRoleApplicationUser.Any(c => c.ApplicationRole.Shortcut == "admin"))
                {
                    roles = (await _context.ApplicationRoles
                        .Where(c => c.CompanyId == companyId).ToListAsync()).Select(c => new ApplicationRoleShort
                            { Id = c.Id, Shortcut = c.Shortcut }).ToList();
                }
                return await Task.FromResult(_jwtFactory.GenerateClaimsIdentity(userName, userToVerify.Id, permissions.ToArray(), companyIdStr, "ePracownik", roles, twoFactorEnabled, twoFactorValidated));
            }

            // A failed password increases AccessFailedCount, which is saved and cached at once,
            // except for the normalized names ADMIN and IMPORTER.
            if (userToVerify.NormalizedUserName != "ADMIN" && userToVerify.NormalizedUserName != "IMPORTER")
            {
                userToVerify.AccessFailedCount++;
                await _unitOfWork.CompleteAsync();
                _userRepository.UpdateCacheUser(userToVerify);
            }

            return await Task.FromResult<ClaimsIdentity>(null);
        }

        /// <summary>
        /// Issues a short-lived single-use QR login code.
        /// </summary>
        [HttpPost("qr-login/create")]
        public Task<IActionResult> CreateQrLogin(CancellationToken cancellationToken)
        {
            // Requires an authenticated caller through the class-level Authorize. The command
            // takes no input, and the handler's result becomes the response.
            return FromResultAsync(Mediator.Send(new IssueQrLoginCodeCommand(), cancellationToken));
        }

        /// <summary>
        /// Exchanges a QR login code for a fresh JWT.
        /// </summary>
        [AllowAnonymous]
        [EnableRateLimiting("QrLoginExchange")]
        [HttpPost("qr-login/exchange")]
        public Task<IActionResult> ExchangeQrLogin(
            [FromBody] ExchangeQrLoginCodeCommand command,
            CancellationToken cancellationToken)
        {
            // Anonymous, but limited by the QrLoginExchange rate-limiting policy. The posted
            // command is passed unchanged to its handler.
            return FromResultAsync(Mediator.Send(command, cancellationToken));
        }
    }
}
