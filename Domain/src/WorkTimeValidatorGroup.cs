/*
 * Holds a group id set by the constructor and maps it to the table named in the Table attribute.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Domain.Abstractions;

namespace Domain;

[Table("WorkTimeConfigurationOvertimeApplicationGroups")]
public class WorkTimeValidatorGroup : BaseEntity
{
    public WorkTimeValidatorGroup(int groupId) {
        GroupId = groupId;
    }
    public int GroupId { get; set; }
}
