/*
 * Builds per-user export models of scheduled work hours for one company and date range.
 * GetWorkHoursToExportAsync loads calendar days that have a schedule event name, optionally
 * filtered by synchronization status, and groups them by user. It skips users not found in the
 * cache, users disabled for the company and, when required, users without an ERP id. For each
 * remaining user, BuildWorkHourModels merges days with an identical schedule into one entry that
 * lists their dates, using CalendarDayKey to decide which days match.
 */
using Application.Abstractions;
using Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization;
using Application.Core.Container;
using Domain;
using Domain.CalendarDays;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Services;

internal sealed class ExportSchedulesService : IExportSchedulesService
{
    private readonly IAppDbContext _context;
    private readonly ICache _cache;

    public ExportSchedulesService(IAppDbContext context, ICache cache)
    {
        _context = context;
        _cache = cache;
    }

    public async Task<List<UserWorkHoursModel>> GetWorkHoursToExportAsync(
        Guid companyId,
        DateOnly startDate,
        DateOnly endDate,
        bool requireErpId,
        ErpSynchronizationStatus? synchronizationStatus = null,
        CancellationToken cancellationToken = default)
    {
        // Both bounds are inclusive, and both are converted to midnight DateTime values so they
        // can be compared with the stored dates.
        var calendarDaysQuery = _context.CalendarDays.Where(x => x.CompanyId == companyId
            && x.ScheduleEventName != null
            && x.Day.Date >= startDate.ToDateTime(TimeOnly.MinValue)
            && x.Day.Date <= endDate.ToDateTime(TimeOnly.MinValue));

        if (synchronizationStatus.HasValue)
        {
            calendarDaysQuery = calendarDaysQuery.Where(x => x.SynchronizationStatus == synchronizationStatus.Value);
        }

        // The days are grouped by user id, and all of each user's days are loaded together.
        var calendarDays = await calendarDaysQuery
            .GroupBy(x => x.UserId)
            .ToListAsync(cancellationToken);

        var hours = new List<UserWorkHoursModel>();
        foreach (var calendarDay in calendarDays)
        {
            var user = _cache.FindUser(calendarDay.Key);

            // A user with matching days is still dropped if the cache has no entry for them or
            // they are disabled in this company.
            if (user is not null && !user.Disabled(companyId))
            {
                var erpId = user.GetErpId(companyId);

                // When requireErpId is false, users are kept and exported with a null ErpId.
                if (!requireErpId || erpId is not null)
                {
                    var hoursModel = BuildWorkHourModels(calendarDay);
                    if (hoursModel.Length > 0)
                    {
                        hours.Add(new UserWorkHoursModel()
                        {
                            UserId = calendarDay.Key,
                            ErpId = erpId,
                            Hours = hoursModel,
                            CalendarDays = calendarDay.ToList()
                        });
                    }
                }
            }
        }

        return hours;
    }

    /// <summary>
    /// Example: if Mon and Tue both have event "Shift", day name "Early", 08:00–16:00 and the same
    /// break ticks, they produce one model named "Shift - Early" with Dates [Mon, Tue]. When the
    /// day name equals the event name, the model is named "Shift" alone.
    /// </summary>
    private static WorkHourSyncModel[] BuildWorkHourModels(IEnumerable<CalendarDay> calendarDays)
    {
        // The holiday flag treats Sundays the same as holidays. Each group's Key comes from its
        // first day, so that day's parsed Breaks list is the one exported.
        var hoursModel = calendarDays
            .GroupBy(x => new CalendarDayKey
            {
                ScheduleEventName = x.ScheduleEventName,
                ScheduleDayName = x.ScheduleDayName,
                StartTime = x.ScheduleStart?.TimeOfDay,
                Endtime = x.ScheduleEnd?.TimeOfDay,
                ScheduleBreakListTicks = x.ScheduleBreakListTicks,
                Breaks = x.GetListOfBreaks(),
                IsHoliday = x.ScheduleIsHoliday || x.ScheduleIsSunday,
                ScheduleOnlyWorkTime = x.ScheduleOnlyWorkTime
            }, x => x.Day.Date)
            .Select(x => new WorkHourSyncModel()
            {
                Name = x.Key.ScheduleEventName
                         + (x.Key.ScheduleEventName == x.Key.ScheduleDayName ? "" : " - " + x.Key.ScheduleDayName),
                StartTime = x.Key.StartTime,
                EndTime = x.Key.Endtime,
                Breaks = [.. x.Key.Breaks.Select(t => new WorkHourBreak(t.StartTime, t.EndTime, t.WorkTime))],
                OnlyWorkTime = x.Key.ScheduleOnlyWorkTime,
                IsHoliday = x.Key.IsHoliday,
                Dates = [.. x]
            }).ToArray();

        return hoursModel;
    }

    /// <summary>
    /// Equals and GetHashCode replace the record's generated versions so that Breaks is left out.
    /// Breaks is a List, and Lists compare by reference, so including it would put every day in its
    /// own group. ScheduleBreakListTicks stands in for the breaks when comparing.
    /// </summary>
    private sealed record CalendarDayKey
    {
        public string ScheduleEventName { get; init; }
        public string ScheduleDayName { get; init; }
        public TimeSpan? StartTime { get; init; }
        public TimeSpan? Endtime { get; init; }
        public string ScheduleBreakListTicks { get; init; }
        public bool IsHoliday { get; init; }
        public bool ScheduleOnlyWorkTime { get; init; }
        public List<BreakEntry> Breaks { get; init; }

        public bool Equals(CalendarDayKey other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return ScheduleEventName == other.ScheduleEventName
                   && ScheduleDayName == other.ScheduleDayName
                   && StartTime == other.StartTime
                   && Endtime == other.Endtime
                   && ScheduleBreakListTicks == other.ScheduleBreakListTicks
                   && IsHoliday == other.IsHoliday
                   && ScheduleOnlyWorkTime == other.ScheduleOnlyWorkTime;
        }

        /// <summary>
        /// The hash uses the same seven fields as Equals, so keys that are equal always land in the
        /// same group.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(
            ScheduleEventName,
            ScheduleDayName,
            StartTime,
            Endtime,
            ScheduleBreakListTicks,
            IsHoliday,
            ScheduleOnlyWorkTime);
    }
}
