/*
 * Shared base for API controllers. It reads identity values and "rol" permission claims from the
 * authenticated user, parses DevExtreme load options from the query string, and maps Result
 * objects from MediatR handlers to HTTP responses. ConfigController shows the usual flow: send a
 * request through the lazily resolved Mediator and hand the task to FromResultAsync.
 * ValidateAndSetCacheHeaders lets an action answer conditional GETs with 304 before doing work.
 * Claims are re-read from User on every call; only the mediator is cached.
 */
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Application.Abstractions;
using AutoMapper;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.UserSecrets;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Options;
using MediatR;
using System.Linq;
using Application.Core;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.Extensions.FileProviders.Physical;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Data.Helpers;
using Application.DevExtreme;
using Application.DomainExtensions;
using Application.Core.Authorization;
using Application.Core.Container;

namespace Presentation.Controllers
{

    public abstract class CoreController : Controller
    {
        /// <summary>
        /// Raw "companyId" claim value, or null when the claim is absent. Like every claim getter
        /// here, it throws InvalidOperationException if the token holds the claim more than once,
        /// because it uses SingleOrDefault.
        /// </summary>
        protected string CompanyId => GetCompanyIdFromClaims();

        protected string UserId => GetUserIdFromClaims();

        /// <summary>
        /// The "id" claim as a GUID; null when the claim is missing or is not a GUID.
        /// </summary>
        protected Guid? ApplicationUserId => Guid.TryParse(GetUserIdFromClaims(), out var id) ? id : null;

        /// <summary>
        /// Unlike ApplicationUserId, this has no null fallback. new Guid throws
        /// ArgumentNullException when the claim is missing and FormatException when the value is
        /// not a GUID.
        /// </summary>
        protected Guid GuidCompanyId => GetCompanyIdFromClaimsGuid();

        /// <summary>
        /// Takes on GuidCompanyId's throwing behaviour. A missing "id" claim only gives a null user
        /// id.
        /// </summary>
        protected RequestIdentity GetRequestIdentity() => new RequestIdentity(GuidCompanyId, UserId);

        private Guid GetCompanyIdFromClaimsGuid() => new Guid(GetCompanyIdFromClaims());

        /// <summary>
        /// DevExtreme load options (skip, take, sort, filter, ...) read from the query string, the way
        /// DataSourceLoadOptionsBinder reads them for action parameters.
        /// </summary>
        protected DataSourceLoadOptions DataSourceLoadOptions
        {
            get
            {
                // A new instance is built, and the query string parsed again, on every read of
                // this property. Read it once into a local if it is needed more than once.
                var options = new DataSourceLoadOptions();
                // Keys missing from the query return null, which leaves that option at its
                // default. Repeated values for one key are joined with commas by
                // StringValues.ToString.
                DataSourceLoadOptionsParser.Parse(options, key => Request.Query.TryGetValue(key, out var value) ? value.ToString() : null);
                return options;
            }
        }

        private ISender _mediator;
        /// <summary>
        /// Resolved from the request's service provider on first use and kept in the field for
        /// later calls.
        /// </summary>
        protected ISender Mediator => _mediator ??= HttpContext.RequestServices.GetRequiredService<ISender>();

        private protected bool TwoFactorEnabled
        {
            get
            {
                // Returns false when the "tfa" claim is missing or unparsable, or when it parses
                // as false. bool.TryParse ignores case, so "True" and "true" both count.
                var claim = User.Claims.SingleOrDefault(cl => cl.Type == "tfa");
                if (claim == null)
                    return false;

                return bool.TryParse(claim.Value, out bool value) && value;
            }
        }

        private protected bool TwoFactorValidated
        {
            get
            {
                // Same rules as TwoFactorEnabled, applied to the "tfaVal" claim.
                var claim = User.Claims.SingleOrDefault(cl => cl.Type == "tfaVal");
                if (claim == null)
                    return false;

                return bool.TryParse(claim.Value, out bool value) && value;
            }
        }
        
        
        #region Common Methods

        private protected string GetCompanyIdFromClaims()
        {
            var claim = User.Claims.SingleOrDefault(claim => claim.Type == "companyId");
            return claim?.Value;
        }

        private protected string GetProvider()
        {
            // Returns the "provider" claim value or null, with the same single-claim rule as the
            // other getters.
            var claim = User.Claims.SingleOrDefault(claim => claim.Type == "provider");
            return claim?.Value;
        }

        private protected string GetUserIdFromClaims()
        {
            var claim = User.Claims.SingleOrDefault(claim => claim.Type == "id");
            return claim?.Value;
        }

        protected bool IsExportTokenValid(IConfiguration config, string clientToken)
        {
            // An unset or empty ExportToken setting refuses every caller, so a null or empty
            // client token can never match a missing setting. Otherwise the check is plain ordinal
            // string equality.
            var exportToken = config["ExportToken"];
            if (string.IsNullOrEmpty(exportToken))
                return false;

            return exportToken == clientToken;
        }

        /// <summary>
        /// Returns null to tell the caller to go on and build the response, or a 304 result the
        /// caller should return as is. A null lastUpdate sets no headers and returns null.
        /// </summary>
        protected IActionResult ValidateAndSetCacheHeaders(DateTime? lastUpdate)
        {
            if (!lastUpdate.HasValue)
                return null;

            // This relabels Kind without converting the value, so lastUpdate must already hold
            // UTC.
            var lastModified = DateTime.SpecifyKind(lastUpdate.Value, DateTimeKind.Utc);
            // The ETag is the tick count in lowercase hex inside quotes; for example, 255 ticks
            // gives "ff". Any change to lastUpdate, even below one second, yields a new tag.
            var etag = $"\"{lastModified.Ticks:x}\"";

            var ifNoneMatch = Request.Headers.IfNoneMatch;
            // Each If-None-Match header value is compared whole and case-sensitively with the tag.
            // A match means the client's copy is current.
            if (ifNoneMatch.Count > 0 && ifNoneMatch.Any(v => string.Equals(v, etag, StringComparison.Ordinal)))
                return StatusCode(304);

            // If-Modified-Since is used only when no If-None-Match was sent. An unparsable date is
            // ignored, and the full response follows.
            if (ifNoneMatch.Count == 0
                && Request.Headers.TryGetValue("If-Modified-Since", out var ifModifiedSince)
                && DateTimeOffset.TryParse((string)ifModifiedSince, out var since))
            {
                // HTTP dates carry whole seconds, so one second of slack is allowed. For example,
                // lastModified 12:00:00.700 against a sent 12:00:00 is compared with 12:00:01 and
                // gives 304.
                if (lastModified <= since.DateTime.AddSeconds(1))
                    return StatusCode(304);
            }

            // Reached only when a full response will follow. "R" writes the RFC 1123 date form
            // used by HTTP, which drops fractions of a second.
            Response.Headers.ETag = etag;
            Response.Headers.LastModified = lastModified.ToString("R");
            // max-age=0 with must-revalidate asks clients and caches to revalidate on every use,
            // sending back the validators set above.
            Response.Headers.CacheControl = "public, max-age=0, must-revalidate";
            return null;
        }

        #endregion
        
        /// <summary>
        /// A failed Result becomes its own StatusCode, with its errors wrapped in ApiResponse.
        /// Success is an empty 200, so a value must go through the generic overload, which returns
        /// it as the 200 body.
        /// </summary>
        protected IActionResult FromResult(Result result) =>
            result.Failed
                ? StatusCode(result.StatusCode, new ApiResponse<IReadOnlyList<string>>(result.Errors))
                : Ok();

        protected IActionResult FromResult<T>(Result<T> result) =>
            result.Failed
                ? StatusCode(result.StatusCode, new ApiResponse<IReadOnlyList<string>>(result.Errors))
                : Ok(result.Value);
        
        /// <summary>
        /// Maps a pending handler task without awaiting it; ExecuteSynchronously runs the mapping
        /// on the thread that completes the task. Cancellation becomes a fresh canceled task, so
        /// the caller's token is not carried through. A fault rethrows only the first inner
        /// exception rather than the AggregateException, so middleware sees the handler's own
        /// exception type. Unwrap flattens the nested task.
        /// </summary>
        protected Task<IActionResult> FromResultAsync(Task<Result> resultTask) =>
            resultTask.ContinueWith(t =>
            {
                if (t.IsCanceled)
                    return Task.FromCanceled<IActionResult>(new CancellationToken(true));
                else if (t.IsFaulted)
                    return Task.FromException<IActionResult>(t.Exception.InnerException ?? t.Exception);
                else
                    return Task.FromResult(FromResult(t.Result));
            }, TaskContinuationOptions.ExecuteSynchronously).Unwrap();
        
        protected Task<IActionResult> FromResultAsync<T>(Task<Result<T>> resultTask) =>
            resultTask.ContinueWith(ToActionResultTask, TaskContinuationOptions.ExecuteSynchronously).Unwrap();

        /// <summary>
        /// Same three outcomes as the non-generic continuation, ending in FromResult&lt;T&gt;.
        /// </summary>
        private Task<IActionResult> ToActionResultTask<T>(Task<Result<T>> t)
        {
            if (t.IsCanceled)
                return Task.FromCanceled<IActionResult>(new CancellationToken(true));
            else if (t.IsFaulted)
                return Task.FromException<IActionResult>(t.Exception.InnerException ?? t.Exception);
            else
                return Task.FromResult(FromResult(t.Result));
        }

        #region "Permission"

        private protected bool HasAdministrationClaim()
        {
            // Roles arrive as "rol" claims with one value each. Any tolerates repeats, and the
            // value must equal the constant exactly. This is the same test as CanAdministration.
            return User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanAdministration);
        }

        private protected bool IsAdmin() => User.Claims.IsAdmin();

        /// <summary>
        /// Unlike the claim checks, this asks the user entity for its permissions in the given
        /// company through the cache, instead of reading the token's claims. It is true when any of
        /// the four listed roles is present.
        /// </summary>
        private protected bool CanLoadAllUsers(Domain.ApplicationUser user, string companyId, ICache cache)
        {
            string[] permissionsForAllUsers = { AuthRoles.CanAdministrationGroup, AuthRoles.CanAdministrationPermission, AuthRoles.CanAdministrationUser, AuthRoles.CanStructureAndContactAdminView };
            return user.GetUserPermissions(companyId, cache, null, false)
                .Any(role => permissionsForAllUsers.Contains(role));
        }

        /// <summary>
        /// Each Can... method from here on is true when the token carries a "rol" claim equal to
        /// one AuthRoles constant. Most are named after the constant they test; the exceptions are
        /// noted below.
        /// </summary>
        private protected bool CanCalendarWorkTimeCreate() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanCalendarWorkTimeCreate);

        private protected bool CanApplicationCreateForUser() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanApplicationCreateForUser);

        private protected bool CanSettlementsDelegationEdit() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSettlementsDelegationEdit);

        private protected bool CanSettlementsDelegationEditCompleted() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSettlementsDelegationEditCompleted);

        private protected bool CanSettlements() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSettlements);

        private protected bool CanSettlementsDelegation() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSettlementsDelegation);

        private protected bool CanSettlementsHrData() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSettlementsHrData);

        private protected bool CanSettlementsDelegationAcceptanceForce() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSettlementsDelegationAcceptanceForce);

        private protected bool CanSettlementsDelegationAcceptance() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSettlementsDelegationAcceptance);

        private protected bool CanApplicationAdminView() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanApplicationAdminView);

        private protected bool CanCalendarTableAdminView() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanCalendarTableAdminView);

        private protected bool CanSettlementsDinnerAdminView() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSettlementsDinnerAdminView);

        private protected bool CanSettlementsDelegationAdminView() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSettlementsDelegationAdminView);

        private protected bool CanStructureAndContactAdminView() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanStructureAndContactAdminView);

        private protected bool CanCalendarWorkTimeWorkersRemove() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanCalendarWorkTimeWorkersRemove);

        private protected bool CanFileManagerViewForUser() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanFileManagerViewForUser);

        private protected bool CanFileManagerViewForUserGetFile() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanFileManagerViewForUserGetFile);

        private protected bool CanCalendarWorkTimeWorkersCreate() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanCalendarWorkTimeWorkersCreate);

        private protected bool CanCalendarWorkTimeWorkersEdit() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanCalendarWorkTimeWorkersEdit);

        private protected bool CanCalendarWorkTimeRemove() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanCalendarWorkTimeRemove);

        private protected bool CanCalendarWorkTimeEdit() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanCalendarWorkTimeEdit);

        private protected bool CanCalendarTableAllSchedules() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanCalendarTableAllSchedules);

        private protected bool CanCalendarTableDepartmentSchedules() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanCalendarTableDepartmentSchedules);

        private protected bool CanCalendarCompanyCalendar() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanCalendarCompanyCalendar);

        private protected bool CanCalendarWorkTime() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanCalendarWorkTime);

        private protected bool CanCalendarWorkTimeCheckSchedule() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanCalendarWorkTimeCheckSchedule);

        private protected bool CanCalendarSchedule() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanCalendarSchedule);

        private protected bool CanCalendarScheduleCreate() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanCalendarScheduleCreate);

        private protected bool CanApplicationChangeDate() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanApplicationChangeDate);

        private protected bool CanApplication() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanApplication);

        private protected bool CanApplicationAcceptDeputyAdmin() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanApplicationAcceptDeputyAdmin);

        private protected bool CanApplicationAccept() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanApplicationAccept);

        private protected bool CanApplicationAcceptForce() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanApplicationAcceptForce);

        private protected bool CanApplicationRemovedFromErp() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanApplicationRemovedFromErp);

        private protected bool CanApplicationAcceptForceAdmin() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanApplicationAcceptForceAdmin);

        private protected bool CanStructureAndContactUserDetailsResetPassword() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanStructureAndContactUserDetailsResetPassword);

        private protected bool CanPublicGroupChangeManager() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanPublicGroupChangeManager);

        private protected bool CanSalaryPayslipPeriodSort() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSalaryPayslipPeriodSort);

        private protected bool CanSalaryPayslipOrder() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSalaryPayslipOrder);

        private protected bool CanSalaryPayslipUserList() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSalaryPayslipUserList);

        private protected bool CanSalaryPayslip() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSalaryPayslip);

        private protected bool CanSalaryPayrollCardUserList() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSalaryPayrollCardUserList);

        private protected bool CanSalaryPayrollCard() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSalaryPayrollCard);

        private protected bool CanSalaryPayrollCardImport() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSalaryPayrollCardImport);

        private protected bool CanSalaryPayslipImport() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSalaryPayslipImport);

        private protected bool CanSalaryAllUsers() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSalaryAllUsers);

        private protected bool CanAdministration() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanAdministration);

        private protected bool CanAdministrationUserResetPassword() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanAdministrationUserResetPassword);

        /// <summary>
        /// Tests CanStructureAndContactUserDetailsEditOwn.
        /// </summary>
        private protected bool CanAddValueToHrComponentOwn() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanStructureAndContactUserDetailsEditOwn);

        private protected bool CanApplicationCancelAccepted() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanApplicationCancelAccepted);

        private protected bool CanApplicationCancelAcceptedAll() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanApplicationCancelAcceptedAll);

        /// <summary>
        /// Tests CanStructureAndContactUserDetailsEditOthers.
        /// </summary>
        private protected bool CanAddValueToHrComponentOthers() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanStructureAndContactUserDetailsEditOthers);

        /// <summary>
        /// Tests CanCalendarWorkTimeScheduleOthersTimesheet.
        /// </summary>
        private protected bool CanViewAnotherUsersTimesheet() => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanCalendarWorkTimeScheduleOthersTimesheet);

        /// <summary>
        /// The same claim test for any permission string, for roles that have no named helper.
        /// </summary>
        private protected bool CheckRights(string permission) => User.Claims.Any(claim => claim.Type == "rol" && claim.Value == permission);

        /// <summary>
        /// Also skips null entries in the claim set before comparing.
        /// </summary>
        private protected bool IsNewsEditor() => User.Claims.Any(claim => claim != null && claim.Type == "rol" && claim.Value == AuthRoles.CanNewsEdit);

        #endregion
    }
}
