/*
 * Holds a user's assignment to a pattern period and compares it with WorkTimePeriodicPattern and
 * WorkTimeDayPattern records. It offers equality checks that return false at the first differing
 * field, a date overlap test and a precedence test. Precedence is decided by Priority, then by the
 * later creation time, then by the higher InstanceId.
 */
using Domain;
using System;

namespace Application.Core.Models;

/// <summary>
/// Represents short model of <see cref="PatternPeriodApplicationUser"/>
/// </summary>
public class PatternPeriodApplicationUserShortModel
{
    public int Offset { get; set; }
    public string UserId { get; set; }
    public int? InstanceId { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public DateTime CreatedDate { get; set; }
    public int Priority { get; set; }
    public DateTime? GlobalStartDate { get; set; }
    public DateTime? GlobalEndDate { get; set; }
    public int? ErpId { get; set; }

    /// <summary>
    /// mapOffset converts src.Offset into this model's offset numbering before comparing. A null
    /// GlobalStartDate or GlobalEndDate is compared as the default DateTime.
    /// </summary>
    public bool EqualsFewDaysPattern(WorkTimePeriodicPattern src, Func<int, int> mapOffset)
    {
        if (Priority != src.Priority)
        {
            return false;
        }
        if (EndDate != src.PatternFinishDate)
        {
            return false;
        }
        if (StartDate != src.PatternStartDate)
        {
            return false;
        }
        if (GlobalStartDate.GetValueOrDefault() != src.GlobalPatternStartDate)
        {
            return false;
        }
        if (GlobalEndDate.GetValueOrDefault() != src.GlobalPatternFinishDate)
        {
            return false;
        }
        // CreatedTime is converted with ToDateTime and must equal CreatedDate exactly.
        if (CreatedDate != src.CreatedTime.ToDateTime())
        {
            return false;
        }
        if (Offset != mapOffset(src.Offset))
        {
            return false;
        }
        // ErpId is matched against the pattern's PatternId, so a null ErpId never equals a
        // PatternId that is set.
        if (ErpId != src.PatternId)
        {
            return false;
        }
        return true;
    }

    public bool EqualsOneDayPattern(WorkTimeDayPattern src)
    {
        // Only an Offset of 0 can match a one-day pattern. No offset mapping or global dates are
        // used in this comparison.
        if (Offset != 0)
        {
            return false;
        }
        if (Priority != src.Priority)
        {
            return false;
        }
        if (EndDate != src.PatternFinishDate)
        {
            return false;
        }
        if (StartDate != src.PatternStartDate)
        {
            return false;
        }
        if (CreatedDate != src.CreatedTime.ToDateTime())
        {
            return false;
        }
        if (ErpId != src.PatternId)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks if period is inside some mentioned range of dates start-inclusive-end-exclusive
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <returns></returns>
    public bool IsInsideRange(DateTime start, DateTime end)
    {
        // A null EndDate is treated as open-ended through DateTime.MaxValue. A period whose
        // EndDate equals start is outside: with StartDate 5, EndDate 10 and a range from 10 to 12,
        // the test 10 < 10 is false.
        return start < (EndDate ?? DateTime.MaxValue) && end > StartDate;
    }

    /// <summary>
    /// Check pattern priority against <see cref="WorkTimeDayPattern"/>
    /// </summary>
    /// <param name="dayPattern"></param>
    /// <returns></returns>
    public bool IsMoreImportantThan(WorkTimeDayPattern dayPattern)
    {
        var createdTime = dayPattern.CreatedTime.ToDateTime();

        // A higher Priority wins, and at equal Priority the later-created pattern wins.
        if (Priority > dayPattern.Priority || (Priority == dayPattern.Priority && CreatedDate > createdTime))
        {
            return true;
        }

        if (Priority == dayPattern.Priority && CreatedDate == createdTime)
        {
            // A full tie goes to the higher InstanceId. If either InstanceId is null, the lifted
            // comparison is false, so this side does not win.
            return InstanceId > dayPattern.InstanceId;
        }

        return false;
    }

    /// <summary>
    /// Check pattern priority against <see cref="WorkTimePeriodicPattern"/>
    /// </summary>
    /// <param name="periodicPattern"></param>
    /// <returns></returns>
    public bool IsMoreImportantThan(WorkTimePeriodicPattern periodicPattern)
    {
        var createdTime = periodicPattern.CreatedTime.ToDateTime();

        // Uses the same precedence order as the WorkTimeDayPattern overload.
        if (Priority > periodicPattern.Priority || (Priority == periodicPattern.Priority && CreatedDate > createdTime))
        {
            return true;
        }

        if (Priority == periodicPattern.Priority && CreatedDate == createdTime)
        {
            return InstanceId > periodicPattern.InstanceId;
        }

        return false;
    }
}
