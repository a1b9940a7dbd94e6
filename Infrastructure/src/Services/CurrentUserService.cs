/*
 * Works out who the caller of the current HTTP request is and what they may do, by reading claims
 * from the request's user principal through IHttpContextAccessor. The user id comes from the "id"
 * claim and the company id from the "companyId" claim. When a claim is missing or there is no HTTP
 * context, the values set earlier through SetUserId and SetCompanyId are used instead, so code
 * running outside a request must call those setters before the OrThrow getters. Most permission
 * checks look for a "rol" claim equal to one AuthRoles constant and return false without a
 * context. CanLoadAllUsers instead asks ICache for the user's company-scoped permissions, and the
 * resource display helpers combine several checks.
 */
using Application.Abstractions;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.DomainExtensions;
using Microsoft.AspNetCore.Http;
using System.Diagnostics.CodeAnalysis;
using System.Security.Claims;

namespace Infrastructure.Services
{
    /// <summary>
    /// Keeps both constructor dependencies in fields and also stores the fallback ids, so those ids
    /// last exactly as long as this instance does.
    /// </summary>
    internal sealed class CurrentUserService(IHttpContextAccessor httpContextAccessor, ICache cache) :
        ICurrentUserService

    {
        private IHttpContextAccessor _httpContextAccessor = httpContextAccessor;
        private ICache _cache = cache;
        /// <summary>
        /// Fallback company id, read only when no companyId claim can be found; it stays null until
        /// SetCompanyId is called.
        /// </summary>
        private Guid? CompanyIdMock { get; set; }
        /// <summary>
        /// Fallback user id, read only when no "id" claim can be found; it stays null until
        /// SetUserId is called.
        /// </summary>
        private string? UserIdMock { get; set; }
        /// <summary>
        /// The claim takes priority, so when a token carries an "id" claim the value given to
        /// SetUserId is ignored.
        /// </summary>
        public string? UserId => GetUserIdFromClaims() ?? UserIdMock;
        /// <summary>
        /// A companyId claim that is present but not a valid GUID makes the claim parser throw
        /// instead of falling back to the stored value.
        /// </summary>
        public Guid? CompanyId => GetCompanyIdFromClaims() ?? CompanyIdMock;
        /// <summary>
        /// Shared by every OrThrow path, so the message does not say whether the user id or the
        /// company id was missing.
        /// </summary>
        private const string CurrentUserExceptionMessage = "User data is not available because the JWT is not in the http header.";

        /// <summary>
        /// Does not override a companyId claim; it only takes effect when the current principal has
        /// none.
        /// </summary>
        public void SetCompanyId(Guid companyId)
        {
            CompanyIdMock = companyId;
        }

        /// <summary>
        /// Does not override an "id" claim; it only takes effect when the current principal has
        /// none.
        /// </summary>
        public void SetUserId(string userId)
        {
            UserIdMock = userId;
        }

        /// <summary>
        /// Administration and structure-view roles; holding any one of them in the cached company
        /// permissions makes CanLoadAllUsers true.
        /// </summary>
        private static readonly HashSet<string> defaultPermissionsForAllUsers = [AuthRoles.CanAdministrationGroup, AuthRoles.CanAdministrationPermission, AuthRoles.CanAdministrationUser, AuthRoles.CanStructureAndContactAdminView];

        /// <summary>
        /// Resolution order is claim, then the SetUserId value, then CurrentUserException.
        /// </summary>
        public string GetUserIdOrThrow()
        {
            return GetUserIdFromClaims() ?? UserIdMock ?? throw new CurrentUserException(CurrentUserExceptionMessage);
        }

        /// <summary>
        /// Same order as for the user id, with the same GUID parsing rule for the claim.
        /// </summary>
        public Guid GetCompanyIdOrThrow()
        {
            return GetCompanyIdFromClaims() ?? CompanyIdMock ?? throw new CurrentUserException(CurrentUserExceptionMessage);
        }

        /// <summary>
        /// The company id argument is evaluated first, so when both ids are missing the exception
        /// comes from the company lookup.
        /// </summary>
        public RequestIdentity GetCompanyAndUserIdOrThrow()
        {
            return new RequestIdentity(GetCompanyIdFromClaims() ?? CompanyIdMock ?? throw new CurrentUserException(CurrentUserExceptionMessage),
                GetUserIdFromClaims() ?? UserIdMock ?? throw new CurrentUserException(CurrentUserExceptionMessage));
        }

        /// <summary>
        /// True when an "admin" claim with any value is present; with no HTTP context it is false.
        /// </summary>
        public bool IsAdmin => AdminClaimExists();

        private bool AdminClaimExists()
        {
            // SingleOrDefault throws InvalidOperationException if the principal holds more than
            // one "admin" claim, rather than returning true.
            return _httpContextAccessor.HttpContext?.User.Claims.SingleOrDefault(claim => claim.Type == "admin") != null;
        }

        private string? GetUserIdFromClaims()
        {
            // Returns null with no HTTP context or no "id" claim; more than one "id" claim makes
            // SingleOrDefault throw.
            var claim = _httpContextAccessor.HttpContext?.User.Claims.SingleOrDefault(claim => claim.Type == "id");
            return claim == null ? null : claim.Value;
        }

        private Guid? GetCompanyIdFromClaims()
        {
            var claim = _httpContextAccessor.HttpContext?.User.Claims.SingleOrDefault(claim => claim.Type == "companyId");
            // new Guid throws FormatException for a value such as "abc", so malformed tokens
            // surface as an exception and not as null.
            return claim != null ? new Guid(claim.Value) : null;
        }

        public IEnumerable<string> GetUserPermissions()
        {
            // Yields every "rol" claim value, duplicates included, evaluated lazily on
            // enumeration; with no HTTP context it yields an empty sequence.
            return _httpContextAccessor.HttpContext?.User.Claims.Where((claim) => claim.Type == "rol").Select((claim) => claim.Value) ?? [];
        }

        /// <summary>
        /// Pattern used by the role checks below: with no HTTP context the result is false.
        /// Otherwise it is true if any "rol" claim value equals the constant, using ordinal,
        /// case-sensitive string equality. Several role claims may exist, and one match is enough.
        /// </summary>
        public bool CanApplicationCreateForUser()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }
            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanApplicationCreateForUser);
        }


        /// <summary>
        /// The board acceptance role is separate from the HR finalization role; a token may hold
        /// either, both or neither.
        /// </summary>
        public bool CanApplicationBonusAcceptanceAsBoard()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }
            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanApplicationBonusAcceptanceAsBoard);
        }

        public bool CanApplicationBonusFinalizationByHr()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }
            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanApplicationBonusFinalizationByHr);
        }


        /// <summary>
        /// Checks the completed-edit role only; holding the plain edit role does not make this
        /// true.
        /// </summary>
        public bool CanSettlementsDelegationEditCompleted()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanSettlementsDelegationEditCompleted);
        }

        public bool CanSettlementsDelegationEdit()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanSettlementsDelegationEdit);
        }

        /// <summary>
        /// Looks for AuthRoles.CanNewsEdit, whose name differs from this method's.
        /// </summary>
        public bool IsNewsEditor()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanNewsEdit);
        }

        public bool CanApplicationAdminView()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanApplicationAdminView);
        }

        public bool CanCalendarTableAdminView()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanCalendarTableAdminView);
        }

        public bool CanCalendarSchedule()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanCalendarSchedule);
        }

        public bool CanCalendarWorkTimeCheckSchedule()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanCalendarWorkTimeCheckSchedule);
        }
        
        /// <summary>
        /// Each role is matched only by its exact value, so this base role does not imply any of
        /// the more specific application roles.
        /// </summary>
        public bool CanApplication()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanApplication);
        }

        public bool CanApplicationAccept()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanApplicationAccept);
        }

        /// <summary>
        /// Independent of CanApplicationAcceptForceAdmin; each role is matched only by its own
        /// constant.
        /// </summary>
        public bool CanApplicationAcceptForce()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanApplicationAcceptForce);
        }

        public bool CanApplicationAcceptForceAdmin()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanApplicationAcceptForceAdmin);
        }

        public bool CanCalendarCompanyCalendar()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanCalendarCompanyCalendar);
        }

        public bool CanCalendarDepartmentCalendar()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanCalendarDepartmentCalendar);
        }


        /// <summary>
        /// Same claim pattern; no HTTP context gives false.
        /// </summary>
        public bool CanApplicationRemovedFromErp()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanApplicationRemovedFromErp);
        }

        public bool CanCalendarWorkTime()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanCalendarWorkTime);
        }

        /// <summary>
        /// Unlike the claim checks, this reads permissions from ICache rather than from the token.
        /// FindUser runs first with the resolved user id, and the company id is resolved only
        /// afterwards, so either OrThrow call can raise CurrentUserException. Outside a request,
        /// both ids can come from the setters.
        /// </summary>
        public bool CanLoadAllUsers()
        {
            return _cache.FindUser(GetUserIdOrThrow()).GetUserPermissions(GetCompanyIdOrThrow().ToString(), _cache)
                .Any(role => defaultPermissionsForAllUsers.Contains(role));
        }

        public bool CanCalendarScheduleManage()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanCalendarScheduleManage);
        }

        public bool CanApplicationCancelAccepted()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanApplicationCancelAccepted);
        }

        /// <summary>
        /// Separate from CanApplicationCancelAccepted; holding one role does not grant the other.
        /// </summary>
        public bool CanApplicationCancelAcceptedAll()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanApplicationCancelAcceptedAll);
        }

        /// <summary>
        /// Looks for AuthRoles.CanResources, whose name differs from this method's.
        /// </summary>
        public bool CanResourceAdmin()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanResources);
        }

        /// <summary>
        /// Looks for AuthRoles.CanResourcesView.
        /// </summary>
        public bool CanResourceView()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanResourcesView);
        }

        /// <summary>
        /// Also drives ShowOnlyMyResource and is one of the four roles that ShowAllResources
        /// accepts.
        /// </summary>
        public bool CanResourceTransfers()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanResourcesTransfers);
        }

        public bool CanResourceManage()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanResourcesManage);
        }

        /// <summary>
        /// Also read by ShowAllResources and CheckFieldRestrictions.
        /// </summary>
        public bool CanResourceAdd()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanResourcesAdd);
        }

        /// <summary>
        /// Also read by ShowAllResources.
        /// </summary>
        public bool CanResourceRemove()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanResourcesRemove);
        }

        /// <summary>
        /// Also read by ShowAllResources and CheckFieldRestrictions.
        /// </summary>
        public bool CanResourceEdit()
        {
            var ctx = _httpContextAccessor.HttpContext;
            if (ctx is null)
            {
                return false;
            }

            return ctx.User.Claims.Any(claim => claim != null
                                                && claim.Type == "rol"
                                                && claim.Value == AuthRoles.CanResourcesEdit);
        }



        /// <summary>
        /// Returns true exactly when the transfers role is absent, including when there is no HTTP
        /// context.
        /// </summary>
        public bool ShowOnlyMyResource()
        {
            return !CanResourceTransfers();
        }

        /// <summary>
        /// Any one of the four roles suffices. For example, a token holding only CanResourcesEdit
        /// gives true here, and ShowOnlyMyResource is also true for it, because it lacks the
        /// transfers role.
        /// </summary>
        public bool ShowAllResources()
        {
            return CanResourceTransfers() || CanResourceAdd() || CanResourceRemove() || CanResourceEdit();
        }

        /// <summary>
        /// Returns false when the user has either the add role or the edit role; with no HTTP
        /// context both checks are false, so the result is true.
        /// </summary>
        public bool CheckFieldRestrictions()
        {
            return !CanResourceAdd() && !CanResourceEdit();
        }
    }

    /// <summary>
    /// Raised by the OrThrow getters when neither a claim nor a value from a setter is available.
    /// </summary>
    public sealed class CurrentUserException : Exception
    {
        public CurrentUserException(String message) : base(message)
        {
        }
    }
}
