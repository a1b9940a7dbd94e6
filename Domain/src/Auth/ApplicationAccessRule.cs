/*
 * Describes an application's access rule as immutable data: a default behaviour, sets of allowed
 * and restricted user, role and group ids, and an owner id. The emptiness checks tell callers
 * whether any grants, restrictions or owner are set.
 */
using System.Collections.Immutable;
using Domain.Abstractions;

namespace Domain.Auth;

public sealed record ApplicationAccessRule : IAccessCheckable
{
    /// <summary>
    /// A new rule is Locked unless the creator sets another behaviour.
    /// </summary>
    public ApplicationAccessDefaultBehaviour DefaultBehaviour { get; init; } = ApplicationAccessDefaultBehaviour.Locked;

    /// <summary>
    /// Each set starts empty, so a rule built without it counts as having no entries of that kind.
    /// </summary>
    public IImmutableSet<string> AllowedUserIds { get; init; } = ImmutableHashSet.Create<string>();

    public IImmutableSet<int> AllowedRoleIds { get; init; } = ImmutableHashSet.Create<int>();

    public IImmutableSet<int> AllowedGroupIds { get; init; } = ImmutableHashSet.Create<int>();

    public IImmutableSet<string> AllowedPermissions { get; init; } = ImmutableHashSet.Create<string>();

    public IImmutableSet<string> RestrictedUserIds { get; init; } = ImmutableHashSet.Create<string>();

    public IImmutableSet<int> RestrictedRoleIds { get; init; } = ImmutableHashSet.Create<int>();

    public IImmutableSet<int> RestrictedGroupIds { get; init; } = ImmutableHashSet.Create<int>();

    public string OwnerId { get; init; }

    /// <summary>
    /// Ignores accessType and returns this same rule for every access type.
    /// </summary>
    public ApplicationAccessRule GetResourceAccess(string? accessType = null)
    {
        return this;
    }

    /// <summary>
    /// Checks only the user, role and group allow-sets; AllowedPermissions is not consulted.
    /// </summary>
    public bool IsPrivilegesEmpty()
    {
        return (AllowedUserIds.Count == 0)
            && (AllowedRoleIds.Count == 0)
            && (AllowedGroupIds.Count == 0);
    }

    public bool IsRestrictionsEmpty()
    {
        return (RestrictedUserIds.Count == 0)
            && (RestrictedRoleIds.Count == 0)
            && (RestrictedGroupIds.Count == 0);
    }

    /// <summary>
    /// True only with neither grants nor restrictions; one restricted role id makes it false.
    /// </summary>
    public bool IsResourceAccessEmpty()
    {
        return IsPrivilegesEmpty() && IsRestrictionsEmpty();
    }

    /// <summary>
    /// A null or an empty owner id both count as having no owner.
    /// </summary>
    public bool IsOwnerEmpty()
    {
        return string.IsNullOrEmpty(OwnerId);
    }
}
