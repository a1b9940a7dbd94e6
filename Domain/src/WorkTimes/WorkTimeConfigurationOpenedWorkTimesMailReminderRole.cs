/*
 * Joins a work time configuration to a role for opened-work-time mail reminders. Order sets the
 * role's position in that list.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain.WorkTimes;

public class WorkTimeConfigurationOpenedWorkTimesMailReminderRole
{
    public int ConfigurationId { get; set; }
    public WorkTimeConfiguration Configuration { get; set; } = null!;
    public int RoleId { get; set; }
    public ApplicationRole Role { get; set; } = null!;
    public int Order { get; set; }
}
