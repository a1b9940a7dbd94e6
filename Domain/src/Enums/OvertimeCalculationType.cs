/*
 * Overtime calculation modes, with Default at 0 and DbCalculation at 10.
 */
namespace Domain.Enums;

public enum OvertimeCalculationType
{
    Default,
    UserApplications,
    Disabled,
    OnTheFly,
    ManagerCollectsApplications,
    DayHourHoliday,
    Percent,
    Accumulated,
    BalanceBased,
    Monthly,
    DbCalculation,
}
