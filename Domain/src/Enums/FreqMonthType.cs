/*
 * Monthly frequency kinds: DayOfMonth 0, DayOfWeek 1.
 */
namespace Domain.Enums;

public enum FreqMonthType
{
    DayOfMonth,
    DayOfWeek
}
