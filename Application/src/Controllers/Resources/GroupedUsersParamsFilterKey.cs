/*
 * Filter keys for grouped users parameters; Empty is zero, so it is the default value.
 */
namespace Application.Controllers.Resources
{
    public enum GroupedUsersParamsFilterKey
    {
        Empty,
        Calendar,
        Table,
        WorkTimeReport,
        Payslip,
        PayrollCard,
        RegionUp,
        RegionDown
    }
}
