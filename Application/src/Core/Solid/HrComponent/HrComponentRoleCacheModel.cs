/*
 * An immutable role link for a cached HR component. The role id, parent id and source are set once
 * in the constructor and are read-only after that.
 */
using Domain.ApplicationModel;

namespace Application.Core.Solid.HrComponent;

public class HrComponentRoleCacheModel
{
    public int ApplicationRoleId { get; }
    public int ParentId { get; }
    public ApplicationRoleHrComponentModelSource Source { get; }

    public HrComponentRoleCacheModel(int roleId, int parentId, ApplicationRoleHrComponentModelSource src)
    {
        ApplicationRoleId = roleId;
        ParentId = parentId;
        Source = src;
    }
}
