using Application.Core.Solid.HrComponent;
using Domain.ApplicationModel;

namespace Application.Core.Helpers;

public static class ApplicationUserHelpers
{
    /// <summary>
    /// Whether one of the user's roles is among the component's access roles; with a parent id,
    /// only roles given for that parent attribute count.
    /// </summary>
    public static bool HasPermissionsToTheAttributeValue(this IEnumerable<ApplicationRoleShort> userRoles, HrComponentCacheModel component, int? parentId = null)
    {
        var roleIds = userRoles.Select(r => r.Id).ToHashSet();
        return component.GetRoles().Any(r => roleIds.Contains(r.ApplicationRoleId) && (parentId == null || r.ParentId == parentId));
    }
}
