/*
 * Report sources from None at 0 to NewsViewClickRates at 14. The Predefined variants take values 8
 * through 13.
 */
namespace Domain.Enums;

public enum ReportOrigin
{
    None,
    Custom,
    AttendanceList,
    WorkTimeSchedule,
    Delegation,
    WorkTimeAllocation,
    VacationPlan,
    NewsEngagement,
    Predefined,
    PredefinedGridControl,
    PredefinedDxPivotGridControl,
    PredefinedDxTreeListControl,
    PredefinedDxChartControl,
    PredefinedGcPivotGridControl,
    NewsViewClickRates
}
