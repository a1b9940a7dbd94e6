
/*
 * Summarizes overtime for one date range. Callers fill the stored amounts, and the totals are
 * recomputed from them on every read.
 */
namespace Application.Core.Models;

public class UserApplicationOvertimePeriodBrief
{
    public required DateOnly Start { get; set; }
    public required DateOnly End { get; set; }
    public bool? ActualBillingPeriod { get; init; }
    public int DaysFromUserApplication { get; set; }
    public TimeSpan TimeFromUserApplication { get; set; }
    public TimeSpan TimeFromHolidayUserApplication { get; set; }
    public TimeSpan TimeFromHolidayUserApplicationLocked { get; set; }
    public int DaysCollectedFromUserApplication { get; set; }
    public TimeSpan TimeCollectedFromUserApplication { get; set; }
    public TimeSpan TimeCollectedFromHolidayUserApplication { get; set; }
    public TimeSpan TimePayedFromUserApplication { get; set; }
    public TimeSpan TimePayedFromHolidayUserApplication { get; set; }
    /// <summary>
    /// Locked holiday time is taken out of what the owner may collect. For example, 8h regular, 4h
    /// holiday and 1h locked give 11h.
    /// </summary>
    public TimeSpan TotalTimeToCollectByOwner =>
        TimeFromUserApplication +
        TimeFromHolidayUserApplication -
        TimeFromHolidayUserApplicationLocked;

    public TimeSpan TotalTimeToCollectByManager =>
        TimeFromUserApplicationToCollectByManager +
        HolidayTimeFromUserApplicationToCollectByManager;
    
    /// <summary>
    /// Adds the locked time back, so with the same numbers the time to pay is 12h.
    /// </summary>
    public TimeSpan TotalTimeToPay =>
        TotalTimeToCollectByOwner +
        TimeFromHolidayUserApplicationLocked;

    public TimeSpan TotalTimePayed =>
        TimePayedFromUserApplication +
        TimePayedFromHolidayUserApplication;

    public TimeSpan TimeFromUserApplicationToCollectByManager { get; set; }
    public TimeSpan HolidayTimeFromUserApplicationToCollectByManager { get; set; }
    /// <summary>
    /// Sums open, collected and paid regular time. The holiday total below does the same for
    /// holiday time.
    /// </summary>
    public TimeSpan TotalTimeFromUserApplication =>
        TimeFromUserApplication +
        TimeCollectedFromUserApplication +
        TimePayedFromUserApplication;

    public TimeSpan TotalTimeFromHolidayUserApplication =>
        TimeFromHolidayUserApplication +
        TimeCollectedFromHolidayUserApplication +
        TimePayedFromHolidayUserApplication;

    public int TotalDaysFromUserApplications =>
        DaysFromUserApplication +
        DaysCollectedFromUserApplication;
}

public class UserApplicationOvertimePeriodBriefWithStats : UserApplicationOvertimePeriodBrief
{
    public TimeSpan TotalWorkedTime { get; set; }
    public TimeSpan TotalScheduledTime { get; set; }
    /// <summary>
    /// Positive when worked time exceeds scheduled time and negative when it falls short. For
    /// example, 170h worked against 160h scheduled gives 10h.
    /// </summary>
    public TimeSpan TotalBalance => TotalWorkedTime - TotalScheduledTime;
}
