/*
 * Rounding kinds with explicit values, Entrance 0 through Rap 3.
 */
namespace Domain.Enums;

public enum ScheduleRoundingType
{
    Entrance = 0,
    Exit = 1,
    Rounding = 2,
    Rap = 3,
}
