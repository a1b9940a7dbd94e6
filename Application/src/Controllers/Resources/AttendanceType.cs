/*
 * Six attendance kinds, including before and after work, absences and private exit.
 */
namespace Application.Controllers.Resources
{
    public enum AttendanceType
    {
        Present,
        AfterWork,
        PlannedAbsent,
        Absent,
        BeforeWork,
        PrivateExit
    }
}
