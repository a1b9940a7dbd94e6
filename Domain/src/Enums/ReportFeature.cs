/*
 * Report features, None at 0 through Sum at 4.
 */
namespace Domain.Enums;

public enum ReportFeature
{
    None,
    DxPieChart,
    DxChart,
    Column,
    Sum,
}
