/*
 * Aggregates one user's overtime days for a period in a company. TransferFrom moves another
 * summary's to-transfer and transferred amounts, minus what that summary collected, onto this
 * summary's first day, and then clears the source's to-transfer values. Closed reports whether any
 * transfer history exists.
 */
using Domain.Abstractions;
using Domain.Helpers;
using Domain.Overtimes;

namespace Domain;

public class OvertimeSummary : OvertimeUnit, IOvertimeSummary<Overtime>, IUser
{
    public Guid CompanyId { get; set; }
    public Company Company { get; set; }
    public int? GroupId { get; set; }
    public Group Group { get; set; }
    public string UserId { get; set; }
    public ApplicationUser User { get; set; }
    public double LastBalanceFromWorkDays { get; set; }
    public double LastBalanceFromHolidays { get; set; }
    public double LastBalanceDays { get; set; }
    public DateTime LastUpdate { get; set; }
    public ICollection<Overtime> Overtimes { get; set; }
    public bool IsTransferred { get; set; } = false;

    public OvertimeSummary()
    {
        Overtimes = [];
        LastUpdate = DateTime.Now;
    }

    /// <summary>
    /// Date is GetFirstDayOfMonth of the given date, cut to midnight; departmentId is stored as
    /// GroupId.
    /// </summary>
    public OvertimeSummary(Guid companyId, DateTime date, string userId, int? departmentId) : this()
    {
        CompanyId = companyId;
        Date = date.GetFirstDayOfMonth().Date;
        UserId = userId;
        GroupId = departmentId;
    }
    public string? GetDepartmentName() { return Group?.Name; }

    /// <summary>
    /// RemoveHoursFromOvertime and AddHoursFromOvertime bracket the edits, so they see the day's
    /// old and new transferred values respectively. Example: a source with DaysToTransfer 2,
    /// DaysTransferred 1 and DaysCollected 1 raises DaysTransferred by 2 + 1 − 1 = 2.
    /// </summary>
    public void TransferFrom(OvertimeSummary summary)
    {
        var sourceDay = this.FindFirstDayOvertime();
        RemoveHoursFromOvertime(sourceDay, true);

        sourceDay.DaysTransferred += summary.DaysToTransfer;
        sourceDay.WorkedHoursTransferred += summary.WorkedHoursToTransfer;
        sourceDay.HolidayHoursTransferred += summary.HolidayHoursToTransfer;
        sourceDay.HolidayHoursTotalTransferred += summary.HolidayHoursTotalToTransfer;

        sourceDay.DaysTransferred += summary.DaysTransferred;
        sourceDay.WorkedHoursTransferred += summary.WorkedHoursTransferred;
        sourceDay.HolidayHoursTransferred += summary.HolidayHoursTransferred;
        sourceDay.HolidayHoursTotalTransferred += summary.HolidayHoursTotalTransferred;

        sourceDay.WorkedHoursTransferred -= summary.HoursCollected;
        sourceDay.HolidayHoursTransferred -= summary.HolidayHoursCollected;
        sourceDay.DaysTransferred -= summary.DaysCollected;

        AddHoursFromOvertime(sourceDay, true);

        summary.ClearToTransfer();
        foreach (var sourceOvertime in summary.Overtimes)
        {
            sourceOvertime.ClearToTransfer();
        }
    }

    /// <summary>
    /// Example: 14:30 on a given day matches the entry dated that day's midnight; no match gives
    /// null.
    /// </summary>
    public Overtime? TryFindOvertime(DateTime day)
    {
        day = day.Date;
        return Overtimes.FirstOrDefault(c => c.Date == day);
    }

    /// <summary>
    /// Closed when any of the three transfer histories is positive.
    /// </summary>
    public bool Closed() { return WorkedHoursTransferredHistory > 0 || HolidayHoursTransferredHistory > 0 || DaysTransferredHistory > 0; }
}
