/*
 * Pivot grid summary kinds, Sum at 0 through Max at 4.
 */
namespace Domain.Enums;

public enum DxPivotGridSummaryType
{
    Sum,
    Count,
    Average,
    Min,
    Max
}
