using Domain.Common;
using Domain.Enums;

namespace Application.Core.Models.Dto;

/// <summary>
/// A user's work scheme as the form shows it: norms and limits as "HH:mm" text.
/// </summary>
public class WorkSchemeDto
{
    public BillingPeriod BillingPeriod { get; set; }
    public UnixTimestamp BillingPeriodStartDate { get; set; }
    public string DailyLimit { get; set; }
    public string DailyNorm { get; set; }
    public string WeeklyLimit { get; set; }
    public string WeeklyNorm { get; set; }
    public short? OvertimeYearLimit { get; set; }
    public bool DontAllowChangeScheduleOverLimit { get; set; }
    public bool BlockSchedulingOverNormInBillingPeriod { get; set; }
    public bool DisableFreeDaysNotPlannedAlert { get; set; }
    public bool DisableSameDayWorkAlert { get; set; }
    public bool DisableDailyRestInterruptedAlert { get; set; }
    public bool DisableWeeklyNormExceededAlert { get; set; }
}
