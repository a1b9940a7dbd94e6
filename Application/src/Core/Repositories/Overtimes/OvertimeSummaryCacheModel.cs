/*
 * Holds one user's monthly overtime summary with its per-day OvertimeCacheModel entries, and sums
 * those entries into an OvertimeSummaryCacheModelTotal. The per-unit counters are inherited from
 * OvertimeUnit and exposed again through IOvertimeDxModel by explicit members that forward to the
 * base, so both views share one set of values. Day entries are looked up by exact date, and a
 * missing day can be created on demand without being stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain;
using Domain.Abstractions;
using Domain.Helpers;

namespace Application.Core.Repositories.Overtimes;

/// <summary>
/// Accumulator filled by GetTotal; every field starts at zero, so a summary with no overtimes
/// yields all zeros.
/// </summary>
public class OvertimeSummaryCacheModelTotal
{
    public double TotalFromWorkDays { get; set; } = 0;
    public double TotalNightsFromWorkDays { get; set; } = 0;
    public double TotalFromHoliday { get; set; } = 0;
    public double TotalNightFromHoliday { get; set; } = 0;
    public double TotalDays { get; set; } = 0;
    public double TotalNightFromDays { get; set; } = 0;

    public double ReceivedFromWorkDays { get; set; } = 0;
    public double ReceivedFromHoliday { get; set; } = 0;
    public double ReceivedDays { get; set; } = 0;

    public override string ToString()
    {
        // All values except TotalDays and ReceivedDays are printed as TimeSpans read as
        // milliseconds; those two print as plain numbers.
        return $"TotalFromWorkDays: {TimeSpan.FromMilliseconds(TotalFromWorkDays)}, ReceivedFromWorkDays: {TimeSpan.FromMilliseconds(ReceivedFromWorkDays)}, TotalNightsFromWorkDays: {TimeSpan.FromMilliseconds(TotalNightsFromWorkDays)}, ReceivedFromHoliday: {TimeSpan.FromMilliseconds(ReceivedFromHoliday)}, TotalNightFromHoliday: {TimeSpan.FromMilliseconds(TotalNightFromHoliday)}, ReceivedDays: {ReceivedDays}, TotalDays: {TotalDays}, TotalNightFromDays: {TimeSpan.FromMilliseconds(TotalNightFromDays)}";
    }
}
public class OvertimeSummaryCacheModel : OvertimeUnit, IOvertimeDxModel, IUser
{
    public Guid CompanyId { get; set; }
    public int? GroupId { get; set; }
    public string GroupName { get; set; }
    public string UserId { get; set; }
    public string DisplayName { get; set; }

    public double DxTotalFromWorkdaysMilliseconds { get; set; }
    public double DxTotalFromHolidaysMilliseconds { get; set; }
    public double DxTotalDays { get; set; }
    public double DxCollectedDays { get; set; }
    public double DxToTransferDays { get; set; }
    public double DxTransferredDays { get; set; }
    public double OvertimeFromWorkedDays { get; set; }
    public double OvertimeFromHolidays { get; set; }

    public double DaysToCollect { get; set; }
    public double LastBalance { get; set; }
    public double SummaryBalance { get; set; }

    public ICollection<OvertimeCacheModel> Overtimes { get; set; }

    public OvertimeSummaryCacheModel()
    {
        Overtimes = new List<OvertimeCacheModel>();
    }

    /// <summary>
    /// Date stores the result of GetFirstDayOfMonth with its time part dropped by .Date; Overtimes
    /// starts empty through the parameterless constructor.
    /// </summary>
    public OvertimeSummaryCacheModel(Guid companyId, DateTime date, string userId)
        : this()
    {
        CompanyId = companyId;
        Date = date.GetFirstDayOfMonth().Date;
        UserId = userId;
    }

    /// <summary>
    /// Sums HoursWorked for entries dated today or earlier. Today is the local date at midnight, so
    /// an entry stamped later today compares greater and is left out, as are entries on future
    /// days.
    /// </summary>
    public double GetWorkedHours()
    {
        double result = 0;
        DateTime today = DateTime.Today;
        foreach (OvertimeCacheModel overtime in Overtimes)
        {
            if (overtime.Date <= today)
                result += overtime.HoursWorked;
        }

        return result;
    }

    /// <summary>
    /// A single pass adds each entry's computed overtime and night parts to the matching totals;
    /// the received values come straight from the collected properties.
    /// </summary>
    public OvertimeSummaryCacheModelTotal GetTotal()
    {
        OvertimeSummaryCacheModelTotal result = new();

        foreach (OvertimeCacheModel overtime in Overtimes)
        {
            result.TotalFromWorkDays += overtime.GetOvertimeFromWorkedDays();
            result.TotalFromHoliday += overtime.GetOvertimeFromHolidays();
            result.TotalDays += overtime.GetOvertimeDays();
            result.ReceivedFromWorkDays += overtime.HoursCollected;
            result.ReceivedFromHoliday += overtime.HolidayHoursCollected;
            result.ReceivedDays += overtime.DaysCollected;
            result.TotalNightsFromWorkDays += overtime.GetNightOvertimeFromWorkedDays();
            result.TotalNightFromHoliday += overtime.GetNightOvertimeFromHolidays();
            result.TotalNightFromDays += overtime.GetOvertimeFromDays();
        }

        return result;
    }

    /// <summary>
    /// Matches on exact DateTime equality, so day must carry the same time part as the stored Date.
    /// If nothing matches and createIfEmpty is true, a new entry for this user and company is
    /// returned but not added to Overtimes, so the caller must add it to keep it. If createIfEmpty
    /// is false, the result is null.
    /// </summary>
    public OvertimeCacheModel? FindOvertime(DateTime day, bool createIfEmpty = true)
    {
        OvertimeCacheModel? overtimeDay = Overtimes.FirstOrDefault(o => o.Date == day);
        if (overtimeDay == null)
        {
            if (!createIfEmpty)
                return null;
            overtimeDay = new OvertimeCacheModel(UserId, day, CompanyId);
        }

        return overtimeDay;
    }

    /// <summary>
    /// These explicit IOvertimeDxModel members read and write the inherited OvertimeUnit
    /// properties, so a value set through the interface lands in the same storage.
    /// </summary>
    int IOvertimeDxModel.Id
    {
        get => base.Id;
        set => base.Id = value;
    }

    double IOvertimeDxModel.Schedule
    {
        get => base.Schedule;
        set => base.Schedule = value;
    }

    double IOvertimeDxModel.HoursWorked
    {
        get => base.HoursWorked;
        set => base.HoursWorked = value;
    }

    double IOvertimeDxModel.HoursCollected
    {
        get => base.HoursCollected;
        set => base.HoursCollected = value;
    }

    double IOvertimeDxModel.WorkedHoursToTransfer
    {
        get => base.WorkedHoursToTransfer;
        set => base.WorkedHoursToTransfer = value;
    }

    double IOvertimeDxModel.WorkedHoursTransferred
    {
        get => base.WorkedHoursTransferred;
        set => base.WorkedHoursTransferred = value;
    }

    double IOvertimeDxModel.HolidayHoursCollected
    {
        get => base.HolidayHoursCollected;
        set => base.HolidayHoursCollected = value;
    }

    double IOvertimeDxModel.HolidayHoursToTransfer
    {
        get => base.HolidayHoursToTransfer;
        set => base.HolidayHoursToTransfer = value;
    }

    double IOvertimeDxModel.HolidayHoursTransferred
    {
        get => base.HolidayHoursTransferred;
        set => base.HolidayHoursTransferred = value;
    }

    double IOvertimeDxModel.DaysCollected
    {
        get => base.DaysCollected;
        set => base.DaysCollected = value;
    }

    double IOvertimeDxModel.DaysToTransfer
    {
        get => base.DaysToTransfer;
        set => base.DaysToTransfer = value;
    }

    double IOvertimeDxModel.DaysTransferred
    {
        get => base.DaysTransferred;
        set => base.DaysTransferred = value;
    }
}
