/*
 * Predefined application kinds, SzW at 0 through R2OnCall100 at 8.
 */
namespace Domain.Enums;

public enum PredefinedApplicationType
{
    SzW,
    D50,
    D100,
    Uw,
    VacationApplication,
    HolidayLeave,
    R2Arduous,
    R2OnCall50,
    R2OnCall100,
}
