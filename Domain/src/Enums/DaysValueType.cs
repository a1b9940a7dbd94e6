/*
 * Day value units: Days 0, Week 1, Month 2.
 */
namespace Domain.Enums;

public enum DaysValueType
{
    Days,
    Week,
    Month
}
