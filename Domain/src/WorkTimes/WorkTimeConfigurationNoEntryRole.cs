/*
 * Joins a work time configuration to a role. Order sets the role's position among that
 * configuration's roles.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain.WorkTimes;

public class WorkTimeConfigurationNoEntryRole
{
    public int ConfigurationId { get; set; }
    public WorkTimeConfiguration Configuration { get; set; } = null!;
    public int RoleId { get; set; }
    public ApplicationRole Role { get; set; } = null!;
    public int Order { get; set; }
}
