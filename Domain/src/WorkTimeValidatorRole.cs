/*
 * Holds a role id set by the constructor and maps it to the table named in the Table attribute.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Domain.Abstractions;

namespace Domain;

[Table("WorkTimeConfigurationOvertimeApplicationRoles")]
public class WorkTimeValidatorRole : BaseEntity
{
    public WorkTimeValidatorRole(int roleId) {
        RoleId = roleId;
    }
    public int RoleId { get; set; }
}
