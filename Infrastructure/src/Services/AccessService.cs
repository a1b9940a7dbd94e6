/*
 * Decides whether the signed-in user, or a given user, may reach a resource. It reads the
 * resource's access rule for an optional access type and walks it in a fixed order of precedence.
 * Admins pass at once; otherwise the rule's default behaviour picks a branch. Most branches check
 * explicit user restrictions, then explicit user allows or ownership, then group and role
 * restrictions, then group, role and permission allows. User data comes from the cache,
 * owner-structure checks go to the user repository, and any request that nothing matches ends as a
 * denial.
 */
using Application.Abstractions;
using Application.CaApplication.Abstractions.Access;
using Application.Core;
using Application.Core.Container;
using Application.DomainExtensions;
using Domain;
using Domain.Abstractions;
using Domain.Auth;

namespace Infrastructure.Services;

/// <summary>
/// The class keeps no state between calls beyond these three injected services, so each check works
/// only from its arguments and what those services return.
/// </summary>
internal sealed class AccessService(ICurrentUserService cU, ICache cache, IUserRepository userRepository) : IAccessService
{
    private readonly ICurrentUserService _user = cU;
    private readonly ICache _cache = cache;
    private readonly IUserRepository _userRepository = userRepository;
    public const string RestrictedUser = "restricted-user";
    public const string RestrictedGroup = "restricted-group";
    public const string RestrictedRole = "restricted-role";
    public const string AllowedUser = "allowed-user";
    public const string AllowedGroup = "allowed-group";
    public const string AllowedRole = "allowed-role";
    public const string IncludeStructure = "include-structure";
    public const string Owner = "owner";
    public const string AccessEmpty = "access-empty";
    public const string OwnerEmpty = "owner-empty";
    public const string Allow = "allow";
    public const string Deny = "deny";
    public const string Pass = "pass";

    /// <summary>
    /// Takes the company and user ids from the current user service, then hands them to the
    /// overload below, so both overloads apply the same rules.
    /// </summary>
    public bool IsAccessible(IAccessCheckable resource, string? accessType = null)
    {
        var (companyId, userId) = _user.GetCompanyAndUserIdOrThrow();
        return IsAccessible(resource, companyId, userId, accessType);
    }

    public bool IsAccessible(IAccessCheckable resource, Guid companyId, string userId, string? accessType = null)
    {
        var rule = resource.GetResourceAccess(accessType);
        var user = _cache.FindUser(userId);

        // Admins are granted access before the default behaviour is looked at, so no restriction
        // list can ever block them.
        if (user.IsAdmin())
        {
            return true;
        }

        switch (rule.DefaultBehaviour)
        {
            case ApplicationAccessDefaultBehaviour.Public:
            case ApplicationAccessDefaultBehaviour.Allow:
                // Under Public or Allow, a rule with no entries means open access. Once the rule
                // has entries, access is granted only when one of the checks below matches;
                // otherwise control falls through to the final false.
                if (rule.IsResourceAccessEmpty())
                {
                    return true;
                }

                // Explicit user restrictions are checked first. A user listed in RestrictedUserIds
                // is denied even when they own the resource or belong to an allowed group.
                if (IsRestrictedById(rule, user))
                {
                    return false;
                }

                if (IsAllowedById(rule, user) || rule.OwnerId == userId)
                {
                    return true;
                }

                // Group and role restrictions come only after user allows and ownership. Example:
                // a user in allowed group g1 and restricted role r1 is denied here, but the same
                // user listed in AllowedUserIds would already have passed above.
                if (IsRestrictedByGroup(rule, user, companyId) || IsRestrictedByRole(rule, user, companyId))
                {
                    return false;
                }

                if (IsAllowedByGroup(rule, user, companyId) || IsAllowedByRole(rule, user, companyId) || IsAllowedByPermission(rule, user, companyId))
                {
                    return true;
                }

                break;
            case ApplicationAccessDefaultBehaviour.Deny:
                // Under Deny, an empty rule closes the resource; the steps after this repeat the
                // Allow branch.
                if (rule.IsResourceAccessEmpty())
                {
                    return false;
                }

                if (IsRestrictedById(rule, user))
                {
                    return false;
                }

                if (IsAllowedById(rule, user) || rule.OwnerId == userId)
                {
                    return true;
                }

                if (IsRestrictedByGroup(rule, user, companyId) || IsRestrictedByRole(rule, user, companyId))
                {
                    return false;
                }

                if (IsAllowedByGroup(rule, user, companyId) || IsAllowedByRole(rule, user, companyId) || IsAllowedByPermission(rule, user, companyId))
                {
                    return true;
                }

                break;
            case ApplicationAccessDefaultBehaviour.OwnerRules:
                // Denies at once only when the access lists and the owner are both empty; an owner
                // alone is enough to continue.
                if (rule.IsResourceAccessEmpty() && rule.IsOwnerEmpty())
                {
                    return false;
                }

                // When an owner is set, the repository decides whether this user sits inside the
                // owner's structure. A match grants access before any restriction is checked, so
                // here it outranks even an explicit user restriction.
                if (!rule.IsOwnerEmpty() && _userRepository.IncludeUserInsideStructure(companyId, userId,
                        rule.OwnerId, true))
                {
                    return true;
                }

                if (IsRestrictedById(rule, user))
                {
                    return false;
                }

                if (IsAllowedById(rule, user) || rule.OwnerId == userId)
                {
                    return true;
                }

                if (IsRestrictedByGroup(rule, user, companyId) || IsRestrictedByRole(rule, user, companyId))
                {
                    return false;
                }

                if (IsAllowedByGroup(rule, user, companyId) || IsAllowedByRole(rule, user, companyId) || IsAllowedByPermission(rule, user, companyId))
                {
                    return true;
                }

                break;
            case ApplicationAccessDefaultBehaviour.MarkedNegativeOrPositiveRules:
                throw new NotImplementedException();
            case ApplicationAccessDefaultBehaviour.OwnerOnly:
                // Every list is ignored here; only an exact match with the owner id passes.
                if (userId == rule.OwnerId)
                {
                    return true;
                }

                break;
            case ApplicationAccessDefaultBehaviour.JustRules:
            default:
                // For JustRules and any behaviour not listed above, an empty rule denies, and
                // ownership alone grants nothing because OwnerId is not compared in this branch.
                if (rule.IsResourceAccessEmpty())
                {
                    return false;
                }

                if (IsRestrictedById(rule, user))
                {
                    return false;
                }

                if (IsAllowedById(rule, user))
                {
                    return true;
                }

                if (IsRestrictedByGroup(rule, user, companyId) || IsRestrictedByRole(rule, user, companyId))
                {
                    return false;
                }

                if (IsAllowedByGroup(rule, user, companyId) || IsAllowedByRole(rule, user, companyId) || IsAllowedByPermission(rule, user, companyId))
                {
                    return true;
                }

                break;
        }

        // Reached when a branch found no match, so every unmatched path ends in a denial.
        return false;
    }

    private bool IsAllowedByPermission(ApplicationAccessRule rule, ApplicationUser user, Guid companyId)
    {
        // Returns early so that the user's permissions are not loaded when the rule lists none.
        if (rule.AllowedPermissions.Count == 0)
        {
            return false;
        }

        var userPermissions = user.GetUserPermissions(companyId.ToString(), _cache);

        // One shared permission is enough: a rule listing read and edit, checked against a user
        // holding only edit, returns true.
        return rule.AllowedPermissions.Intersect(userPermissions).Any();
    }

    private bool IsAllowedByRole(ApplicationAccessRule rule, ApplicationUser user, Guid companyId)
    {
        // An empty list returns early and skips the role lookup; the restriction check below does
        // the same.
        if (rule.AllowedRoleIds.Count == 0)
        {
            return false;
        }

        var userRoleIds = user.GetUserRoleIds(companyId, false);

        return rule.AllowedRoleIds.Intersect(userRoleIds).Any();
    }

    private bool IsRestrictedByRole(ApplicationAccessRule rule, ApplicationUser user, Guid companyId)
    {
        if (rule.RestrictedRoleIds.Count == 0)
        {
            return false;
        }

        var userRoleIds = user.GetUserRoleIds(companyId, false);

        return rule.RestrictedRoleIds.Intersect(userRoleIds).Any();
    }

    private bool IsAllowedByGroup(ApplicationAccessRule rule, ApplicationUser user, Guid companyId)
    {
        // As with roles, an empty list returns early before the user's groups for this company are
        // fetched.
        if (rule.AllowedGroupIds.Count == 0)
        {
            return false;
        }

        var userGroupIds = user.GetUserGroupIds(companyId);
        return rule.AllowedGroupIds.Intersect(userGroupIds).Any();
    }

    private bool IsRestrictedByGroup(ApplicationAccessRule rule, ApplicationUser user, Guid companyId)
    {
        if (rule.RestrictedGroupIds.Count == 0)
        {
            return false;
        }

        var userGroupIds = user.GetUserGroupIds(companyId);

        return rule.RestrictedGroupIds.Intersect(userGroupIds).Any();
    }

    private bool IsAllowedById(ApplicationAccessRule rule, ApplicationUser user)
    {
        // Matching is by the user's Id alone; the count guard only skips the lookup on an empty
        // list, and the restriction check below works the same way.
        return rule.AllowedUserIds.Count != 0 && rule.AllowedUserIds.Contains(user.Id);
    }

    private bool IsRestrictedById(ApplicationAccessRule rule, ApplicationUser user)
    {
        return rule.RestrictedUserIds.Count != 0 && rule.RestrictedUserIds.Contains(user.Id);
    }
}
