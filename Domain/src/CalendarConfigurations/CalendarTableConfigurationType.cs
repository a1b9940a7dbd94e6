/*
 * Kinds of calendar table configuration, numbered 0 to 20 with no gaps or repeats, one number per
 * member.
 */
namespace Domain.CalendarConfigurations;

/// <summary>
/// Explicit numbers keep stored settings stable; append new types at the end.
/// </summary>
public enum CalendarTableConfigurationType
{
    /// <summary>
    /// None is 0, so a default-initialized value reads as None.
    /// </summary>
    None=0,
    WorkTimeSum=1,
    ScheduleSum=2,
    ScheduleSumMinusSelectedColumns=3,
    ScheduleSumMinusSelectedApplications=4,
    SelectedColumnsSum=5,
    SelectedApplicationsSum=6,
    ApplicationsWhichHasWorkTimeConflicted=7,
    ApplicationsWhichHasNoWorkTimeConflicted=8,
    AllApplications=9,
    WorkTimeSumRemoteWork=10,
    Overtime=11,
    SelectedColumnsSubtraction=12,
    OvertimeFromWorkDays=13,
    NightHoursFromSchedule =14,
    WorkingTimeNorm=15,
    WorkingTimeNormCurrentMonth=16,
    OvertimeBalance = 17,
    MonthlyPlan = 18,
    WorkTimeNotNegative = 19,
    /// <summary>
    /// Borders holds the highest number, so the next appended type takes 21.
    /// </summary>
    Borders = 20,
}
