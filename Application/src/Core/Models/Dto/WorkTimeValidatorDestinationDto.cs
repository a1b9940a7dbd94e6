namespace Application.Core.Models.Dto;

/// <summary>
/// Who validates requests created from work times: the roles and groups a work-time validator
/// configuration is limited to, and where the request goes.
/// </summary>
public class WorkTimeValidatorDestinationDto
{
    public List<int>? RoleIds { get; set; }
    public List<int>? GroupIds { get; set; }
    public ValidatorDestination ValidatorDestination { get; set; }
    public int ValidatorDestinationSLA { get; set; }
    public int ValidatorDestinationSlaAudit { get; set; }

    /// <summary>
    /// The configuration limits anyone only once it names a role or a group.
    /// </summary>
    public bool ConfigurationEnabled() => RoleIds is { Count: > 0 } || GroupIds is { Count: > 0 };

    /// <summary>
    /// A user falls under the configuration by any one of its roles or groups.
    /// </summary>
    public bool HasAccess(IEnumerable<int> roleIds, IEnumerable<int> groupIds) =>
        (RoleIds != null && roleIds.Any(RoleIds.Contains)) || (GroupIds != null && groupIds.Any(GroupIds.Contains));
}
