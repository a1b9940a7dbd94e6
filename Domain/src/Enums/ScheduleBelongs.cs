/*
 * Schedule membership kinds, Zero at 0 through WorkSchedule at 7.
 */
namespace Domain.Enums;

public enum ScheduleBelongs
{
    Zero,
    Partly,
    Full,
    NotWorkTime,
    WorkTime,
    Attribution,
    Absence,
    WorkSchedule,
}
