/*
 * Report access scopes, Default at 0 through Group at 5.
 */
namespace Domain.Enums;

public enum ReportAccessRoleType
{
    Default,
    DefaultPlusUsersFromMyDepartment,
    DefaultPlusUsersFromMyDepartmentAndAllWorkersOnTheSameLevel,
    AllUsers,
    Creator,
    Group,
}
