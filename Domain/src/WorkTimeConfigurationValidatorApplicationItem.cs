/*
 * Two small entities, each holding a single id (a role id or a group id) that the constructor
 * sets.
 */
using Domain.Abstractions;

namespace Domain;

public class WorkTimeConfigurationValidatorApplicationRole : BaseEntity
{
    public WorkTimeConfigurationValidatorApplicationRole(int roleId) {
        RoleId = roleId;
    }
    public int RoleId { get; set; }
}

public class WorkTimeConfigurationValidatorApplicationGroup : BaseEntity
{
    public WorkTimeConfigurationValidatorApplicationGroup(int groupId) {
        GroupId = groupId;
    }
    public int GroupId { get; set; }
}
