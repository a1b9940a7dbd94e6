using System.ComponentModel.DataAnnotations.Schema;

namespace Domain.WorkTimes;

/// <summary>
/// Roles mailed about missed breaks; Order sets their sequence.
/// </summary>
public class WorkTimeConfigurationBreakReminderMailRole
{
    public int Id { get; set; }
    public int ConfigurationId { get; set; }
    public WorkTimeConfiguration Configuration { get; set; } = null!;
    public int RoleId { get; set; }
    public ApplicationRole Role { get; set; } = null!;
    public int Order { get; set; }
}
