/*
 * Filters for listing grouped users by region, group ids and roles. Both list filters default to
 * empty collections rather than null.
 */
using System.Collections.Generic;

namespace Application.Controllers.Resources;

public class GetGroupedUsersParams
{
    public bool AllUsers { get; set; }

    public GroupedUsersParamsFilterKey Region { get; set; }

    /// <summary>
    /// Skip disabled users
    /// </summary>
    public bool SkipDisabled { get; set; }
    public List<int> FilterGroupIds { get; set; } = [];
    public ICollection<string> FilterByUserRoles { get; set; } = [];
}
