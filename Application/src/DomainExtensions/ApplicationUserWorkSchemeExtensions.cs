/*
 * Copies an edited work scheme from the request DTO onto the stored user work scheme. The billing
 * start date goes through GetFirstDayOfMonth, and the time limits and norms are turned into minute
 * counts.
 */
using Application.Controllers.Resources;
using Application.Core.Models.Dto;
using Domain;
using Domain.Helpers;

namespace Application.DomainExtensions;

public static class ApplicationUserWorkSchemeExtensions
{
    public static void Update(this ApplicationUserWorkScheme userWorkScheme, WorkSchemeDto dto)
    {
        userWorkScheme.BillingPeriod = dto.BillingPeriod;
        userWorkScheme.BillingPeriodStartDate = dto.BillingPeriodStartDate.ToDateTime().GetFirstDayOfMonth();
        // Each limit or norm is stored as a 16-bit minute count. Convert.ToInt16 throws
        // OverflowException when TimeToMinutes yields more than 32767 minutes.
        userWorkScheme.DailyLimit = Convert.ToInt16(dto.DailyLimit.TimeToMinutes());
        userWorkScheme.DailyNorm = Convert.ToInt16(dto.DailyNorm.TimeToMinutes());
        userWorkScheme.WeeklyLimit = Convert.ToInt16(dto.WeeklyLimit.TimeToMinutes());
        userWorkScheme.WeeklyNorm = Convert.ToInt16(dto.WeeklyNorm.TimeToMinutes());
        // A missing yearly overtime limit is stored as 0.
        userWorkScheme.OvertimeYearLimit = dto.OvertimeYearLimit ?? 0;
        // The DTO carries the negated flag, so it is inverted here.
        userWorkScheme.AllowChangeScheduleOverLimit = !dto.DontAllowChangeScheduleOverLimit;
        userWorkScheme.BlockSchedulingOverNormInBillingPeriod = dto.BlockSchedulingOverNormInBillingPeriod;
        userWorkScheme.DisableSameDayWorkAlert = dto.DisableSameDayWorkAlert;
        userWorkScheme.DisableDailyRestInterruptedAlert = dto.DisableDailyRestInterruptedAlert;
        userWorkScheme.DisableFreeDaysNotPlannedAlert = dto.DisableFreeDaysNotPlannedAlert;
        userWorkScheme.DisableWeeklyNormExceededAlert = dto.DisableWeeklyNormExceededAlert;
    }
}
