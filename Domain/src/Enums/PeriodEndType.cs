/*
 * Period end kinds: None is 0, Date 1, AfterOccurrences 2.
 */
namespace Domain.Enums;

public enum PeriodEndType
{
    None=0,
    Date,
    AfterOccurrences
}
