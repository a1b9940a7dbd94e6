/*
 * Compares two work-scheme DTOs by their thirteen billing-period, norm, limit and alert settings
 * and ignores every other member, so schemes with the same rules count as equal in sets,
 * dictionaries or Distinct. GetHashCode mixes exactly the fields Equals compares, which keeps
 * equal objects hashing alike; a field added to one method must be added to the other.
 */
using Application.Core.Models.Dto;

namespace Application.DomainExtensions;

/// <summary>
/// Two work schemes are equal when every setting of theirs is.
/// </summary>
public sealed class WorkSchemeDtoEqualityComparer : IEqualityComparer<WorkSchemeDto>
{
    public bool Equals(WorkSchemeDto x, WorkSchemeDto y)
    {
        // The same reference, including both being null, is equal before any field is read.
        if (ReferenceEquals(x, y))
            return true;
        // Exactly one null is unequal, so the field reads below never see null.
        if (x is null || y is null)
            return false;

        return x.BillingPeriod == y.BillingPeriod
               && x.BillingPeriodStartDate.Equals(y.BillingPeriodStartDate)
               && x.DailyLimit == y.DailyLimit
               && x.DailyNorm == y.DailyNorm
               && x.WeeklyLimit == y.WeeklyLimit
               && x.WeeklyNorm == y.WeeklyNorm
               && x.OvertimeYearLimit == y.OvertimeYearLimit
               && x.DontAllowChangeScheduleOverLimit == y.DontAllowChangeScheduleOverLimit
               && x.BlockSchedulingOverNormInBillingPeriod == y.BlockSchedulingOverNormInBillingPeriod
               && x.DisableFreeDaysNotPlannedAlert == y.DisableFreeDaysNotPlannedAlert
               && x.DisableSameDayWorkAlert == y.DisableSameDayWorkAlert
               && x.DisableDailyRestInterruptedAlert == y.DisableDailyRestInterruptedAlert
               && x.DisableWeeklyNormExceededAlert == y.DisableWeeklyNormExceededAlert;
    }

    /// <summary>
    /// Unlike Equals, a null argument here throws on the first field access.
    /// </summary>
    public int GetHashCode(WorkSchemeDto obj)
    {
        var hash = new HashCode();
        hash.Add(obj.BillingPeriod);
        hash.Add(obj.BillingPeriodStartDate);
        hash.Add(obj.DailyLimit);
        hash.Add(obj.DailyNorm);
        hash.Add(obj.WeeklyLimit);
        hash.Add(obj.WeeklyNorm);
        hash.Add(obj.OvertimeYearLimit);
        hash.Add(obj.DontAllowChangeScheduleOverLimit);
        hash.Add(obj.BlockSchedulingOverNormInBillingPeriod);
        hash.Add(obj.DisableFreeDaysNotPlannedAlert);
        hash.Add(obj.DisableSameDayWorkAlert);
        hash.Add(obj.DisableDailyRestInterruptedAlert);
        hash.Add(obj.DisableWeeklyNormExceededAlert);
        return hash.ToHashCode();
    }
}
