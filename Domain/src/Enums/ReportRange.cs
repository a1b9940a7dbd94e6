/*
 * Report ranges: Custom 0, Month 1, Quarter 2, Year 3.
 */
namespace Domain.Enums;

public enum ReportRange
{
    Custom,
    Month,
    Quarter,
    Year
}
