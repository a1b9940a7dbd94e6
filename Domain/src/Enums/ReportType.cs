/*
 * Report kinds, None at 0 through Predefined at 3.
 */
namespace Domain.Enums;

public enum ReportType
{
    None,
    DxPivotGrid,
    DxTable,
    Predefined
}
