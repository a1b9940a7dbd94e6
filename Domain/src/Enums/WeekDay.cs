/*
 * Days from Sunday 0 to Saturday 6, matching System.DayOfWeek numbering.
 */
namespace Domain.Enums;

public enum WeekDay
{
    Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday
}
