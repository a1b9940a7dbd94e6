/*
 * Links one forward-edit option to one application role; the int constructor sets only the role id
 * and leaves the option link unset.
 */
namespace Domain;

public class ScheduleOptionForwardRole
{
    public ScheduleOptionForward ScheduleOptionForward { get; set; } = null!;
    public int ScheduleOptionForwardId { get; set; }
    public ApplicationRole ApplicationRole { get; set; } = null!;
    public int ApplicationRoleId { get; set; }

    public ScheduleOptionForwardRole()
    {
    }

    public ScheduleOptionForwardRole(int roleId)
    {
        ApplicationRoleId = roleId;
    }
}
