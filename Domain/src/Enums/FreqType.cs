/*
 * Frequency units: Day 0, Week 1, Month 2, Year 3.
 */
namespace Domain.Enums;

public enum FreqType
{
    Day,
    Week,
    Month,
    Year
}
