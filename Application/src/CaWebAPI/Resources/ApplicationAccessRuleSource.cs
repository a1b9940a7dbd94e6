using System.Collections.Generic;
using Domain.Auth;

namespace Application.CaWebAPI.Resources;

/// <summary>
/// Represents the source configuration for an application access rule.
/// </summary>
/// <remarks>This record encapsulates the settings that determine access behavior for an application,
/// including the default access behaviour, as well as allowed and restricted sets of users, roles, and groups.
/// It is typically used to define or update the access rules that control which identities are permitted or denied
/// access to the application.</remarks>
public record ApplicationAccessRuleSource
{
    /// <summary>
    /// Gets the default access behaviour to apply when no specific rule matches a given entity.
    /// </summary>
    public ApplicationAccessDefaultBehaviour DefaultBehaviour { get; init; }
    /// <summary>
    /// Gets the collection of user IDs that are explicitly allowed to access the application.
    /// </summary>
    public ICollection<string> AllowedUserIds { get; init; } = new List<string>();
    /// <summary>
    /// Gets the collection of role IDs that are allowed to be assigned to the application.
    /// </summary>
    public ICollection<int> AllowedRoleIds { get; init; } = new List<int>();
    /// <summary>
    /// Gets the collection of identifiers for groups that are allowed to access or are associated with the application.
    /// </summary>
    public ICollection<int> AllowedGroupIds { get; init; } = new List<int>();
    /// <summary>
    /// Gets the collection of user IDs that are explicitly restricted from accessing the application.
    /// </summary>
    public ICollection<string> RestrictedUserIds { get; init; } = new List<string>();
    /// <summary>
    /// Gets the collection of role IDs that are restricted from accessing the application.
    /// </summary>
    public ICollection<int> RestrictedRoleIds { get; init; } = new List<int>();
    /// <summary>
    /// Gets the collection of group identifiers that are restricted from accessing the application.
    /// </summary>
    public ICollection<int> RestrictedGroupIds { get; init; } = new List<int>();
}
