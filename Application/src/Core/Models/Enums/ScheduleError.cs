/*
 * Kinds of schedule rule breaches: rest periods, workdays, obligatory days off, and daily and
 * weekly norms.
 */
namespace Application.Core.Models.Enums;

public enum ScheduleError
{
    WeeklyRest,
    DailyRest,
    Workday,
    NumberOfObligatoryDaysOff,
    MaxDailyWorkNorm,
    MaxWeeklyWorkNorm
}
