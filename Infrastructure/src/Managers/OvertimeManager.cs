/*
 * Computes per-day overtime for the users of a company, stores it and serves it to month views and
 * balance reads. The private Calculate is the core: for each permitted user and day it loads the
 * month's OvertimeSummary and rebuilds that day's Overtime from the schedule, entrance/exit
 * records and accepted applications. At the first day of a settlement period it carries the
 * earlier balance forward, then saves and reloads the overtime and user-application caches. The
 * month view, history and total reads take overtime data from those caches, so they see a
 * calculation only after that reload. OvertimeCollect rows link collection applications to the
 * overtimes they draw from, and RemoveOldReferences drops them once an application is cancelled or
 * rejected.
 */
using System.Globalization;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Overtimes;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Application.Core.Solid.NightHours;
using Application.CaApplication.Overtimes.Commands.ValidateOvertimeApplications;
using Application.CaApplication.Overtimes.Queries;
using Application.DomainExtensions;
using Domain;
using Domain.Abstractions;
using Domain.Enums;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Infrastructure.Managers;

internal sealed class OvertimeManager : IOvertimeManager
{
    private IAppDbContext _context;
    private IUserRepository _userRepository;
    private ILogger<OvertimeManager> _logger;
    private ICacheManager _cacheManager;
    private ICalendarDayService _calendarDayService;
    /// <summary>
    /// A user cache separate from _userRepository.UserCache. Only the month view reads it; every
    /// other method goes through the repository's cache.
    /// </summary>
    private ICache _userCache;
    private INightHoursManager _nightHoursManager;
    private readonly ISender _sender;
    private readonly IMemoryCache _memoryCache;
    private readonly ErpSystemSettings _erpSystemSettings;

    public OvertimeManager(IAppDbContext context, IUserRepository userRepository, ILogger<OvertimeManager> logger, ICacheManager cacheManager, ICalendarDayService calendarDayService, ICache userCache, INightHoursManager nightHoursManager, ISender sender, IOptions<ErpSystemSettings> erpSystemSettings, IMemoryCache memoryCache)
    {
        _context = context;
        _userRepository = userRepository;
        _logger = logger;
        _cacheManager = cacheManager;
        _calendarDayService = calendarDayService;
        _userCache = userCache;
        _nightHoursManager = nightHoursManager;
        _sender = sender;
        // The settings are read once, here, and passed to every translation, description and
        // tooltip call.
        _erpSystemSettings = erpSystemSettings.Value;
        _memoryCache = memoryCache;
    }

    /// <summary>
    /// Gives callers the same overtime cache that this class reloads after each calculation.
    /// </summary>
    public ICacheService<OvertimeSummary, OvertimeSummaryCacheModel> GetCache()
    {
        return _cacheManager.OvertimeCache;
    }

    /// <summary>
    /// The result is kept in the memory cache for 60 minutes per company, so a changed
    /// configuration can take up to an hour to show here. A company with no configuration row gets
    /// the enum's default value.
    /// </summary>
    public async Task<OvertimeCalculationType> GetCalculationType(Guid companyId)
    {
        // The factory runs only on a cache miss. On a hit no database query is made.
        return await _memoryCache.GetOrCreateAsync(Constants.CacheKeys.OvertimeCalculationType(companyId), async entry =>
        {
            entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(60);
            return (await _context.CompanyOvertimeConfigurations.FirstOrDefaultAsync(x => x.CompanyId == companyId))?.CalculationType ?? default;
        });
    }

    /// <summary>
    /// Hands validation to a MediatR command. SeedAsync calls this before seeding, so applications
    /// are validated before any overtime is recalculated.
    /// </summary>
    public async Task ValidateReceivedApplications(DateTime startFrom, Guid companyId)
    {
        var request = new ValidateOvertimeApplicationsCommand
        {
            CompanyId = companyId,
            StartFrom = startFrom
        };

        await _sender.Send(request);
    }

    /// <summary>
    /// Builds the calendar for one month. Each day cell comes from the cached summary, and the
    /// header holds the month's totals, received and transferred amounts, balances from the
    /// overtime-balance queries and the collect flags. Hour values in the cache are milliseconds.
    /// The query balances are hours, hence FromHours further down.
    /// </summary>
    public async Task<CalendarMonth<GetOvertimeMonthViewMonthParams, GetOvertimeMonthViewDayParams>> GetOvertimesMonthView(int year, int month, string userId, Guid companyId, string language = "pl")
    {
        var searchDateFrom = new DateTime(year, month, 1);
        var maxSearchDateFrom = DateTime.Today.GetFirstDayOfMonth();
        // Future months are capped at the first day of the current month, so the schedule,
        // night-hour and balance lookups below never ask for a month after this one. The day cells
        // and the summary still use the requested month.
        var dateFromParam = searchDateFrom > maxSearchDateFrom ? maxSearchDateFrom : searchDateFrom;
        var calendar = CalendarManager.BuildCalendarMonth<GetOvertimeMonthViewMonthParams, GetOvertimeMonthViewDayParams>(year, month);
        var user = _userCache.Find(userId);

        var overtimeConfig = await TryGetOvertimeConfig(companyId);

        var userDetails = _userRepository.GetUserDetails(userId, companyId);

        // Walks every day the calendar shows, including shadow days from the neighbouring months.
        // Each day is looked up in its own month's summary.
        foreach (var day in calendar.StartDate.ToDateTime().EachDay(calendar.EndDate.ToDateTime()))
        {
            var overtimeData = GetOvertimeBalance(day, userId, companyId, language);

            var balance = overtimeData.CellValue;

            // An empty cell value means the day has nothing to show, so only the date is set.
            if (string.IsNullOrWhiteSpace(balance))
            {
                calendar.SetDayValue(day, new GetOvertimeMonthViewDayParams
                {
                    Date = day.ToUnixTimestamp()
                });
            }
            else
            {
                calendar.SetDayValue(day, new GetOvertimeMonthViewDayParams
                {
                    Balance = balance,
                    BackgroundColor = overtimeData.CellColor,
                    Date = day.ToUnixTimestamp(),
                    Gradient = overtimeData.CellGradient,
                    Tooltip = overtimeData.Overtime.GetTooltip(language, _erpSystemSettings, true, null, null, overtimeData.OvertimeReceived != overtimeData.OvertimeLeft),
                    OvertimeReceived = overtimeData.OvertimeReceived,
                    OvertimeLeft = overtimeData.OvertimeLeft,
                    Received = overtimeData.Overtime.Received()
                });
            }
        }

        var scheduleInformation = GetScheduleDescription(user.Id, companyId, dateFromParam);
        var summary = FindSummary(year, month, user.Id, companyId);

        var totalFromWorkDays = 0d;
        var totalNightsFromWorkDays = 0d;
        var totalFromHoliday = 0d;
        var totalNightFromHoliday = 0d;
        var totalDays = 0d;
        var totalNightFromDays = 0d;
        var receivedFromWorkDays = 0d;
        var receivedFromHoliday = 0d;
        var receivedDays = 0d;

        var workedHoursToTransfer = 0d;
        var holidayHoursToTransfer = 0d;
        var daysToTransfer = 0d;

        // The totals are summed over a list that holds only the month's summary.
        var allSummaries = new List<OvertimeSummaryCacheModel>
        {
            summary
        };
        foreach (var s in allSummaries)
        {
            var total = s.GetTotal();
            totalFromWorkDays += total.TotalFromWorkDays;
            totalNightsFromWorkDays += total.TotalNightsFromWorkDays;
            totalFromHoliday += total.TotalFromHoliday;
            totalNightFromHoliday += total.TotalNightFromHoliday;
            totalDays += total.TotalDays;
            totalNightFromDays += total.TotalNightFromDays;
            receivedFromWorkDays += total.ReceivedFromWorkDays;
            receivedFromHoliday += total.ReceivedFromHoliday;
            receivedDays += total.ReceivedDays;
            workedHoursToTransfer += s.WorkedHoursToTransfer;
            holidayHoursToTransfer += s.HolidayHoursToTransfer;
            daysToTransfer += s.DaysToTransfer;
        }

        // For a month before the current one, received work-day hours are added back into the
        // total. For example, a 10 h total with 4 h received is shown as 14 h, and the work-day
        // balance below stays 10 h.
        if (summary.Date < DateTime.Today.GetFirstDayOfMonth())
        {
            totalFromWorkDays += receivedFromWorkDays;
        }

        var totalBalanceFromWorkedDays = totalFromWorkDays - receivedFromWorkDays;
        var totalBalanceFromHolidays = totalFromHoliday - receivedFromHoliday;
        var totalBalanceFromDays = totalDays - receivedDays;

        // The three queries share the capped month start formatted as yyyy-MM-dd. They differ only
        // in the balance type: work hours, holiday hours or full days.
        var userWorkTimeOvertimeBalance = await _sender.Send(new GetUserOvertimeBalanceQuery(user.Id, dateFromParam.ToString("yyyy-MM-dd"), GetUserOvertimeBalanceQueryType.WorkHour));
        var userHolidayHourOvertimeBalance = await _sender.Send(new GetUserOvertimeBalanceQuery(user.Id, dateFromParam.ToString("yyyy-MM-dd"), GetUserOvertimeBalanceQueryType.HolidayHour));
        var daysToCollect = await _sender.Send(new GetUserOvertimeBalanceQuery(user.Id, dateFromParam.ToString("yyyy-MM-dd"), GetUserOvertimeBalanceQueryType.FullDay));

        calendar.Data = new GetOvertimeMonthViewMonthParams
        {
            UserDetails = userDetails,

            ScheduleTotal = TimeSpan.FromMilliseconds(scheduleInformation.Item1).ToShortTime(),
            ScheduleTotalTitle = StaticTranslations.Translate(StaticTranslations.Keys.WorkingTimeStandard, _erpSystemSettings, language),

            TotalWorkHours = TimeSpan.FromMilliseconds(scheduleInformation.Item2).ToShortTime(),
            TotalWorkHoursTitle = StaticTranslations.Translate(StaticTranslations.Keys.HoursWorked, _erpSystemSettings, language),

            TotalNightHours = TimeSpan.FromMilliseconds(_nightHoursManager.GetTotalMonthHours(user.Id, dateFromParam, companyId)).ToShortTime(),

            NightHoursFromWorkedDays = TimeSpan.FromMilliseconds(totalNightsFromWorkDays).ToShortTime(),

            NightHoursFromHolidays = TimeSpan.FromMilliseconds(totalNightFromHoliday).ToShortTime(),

            NightHoursFromDays = TimeSpan.FromMilliseconds(totalNightFromDays).ToShortTime(),

            BalanceDaysToCollect = totalDays.ToString(CultureInfo.InvariantCulture),
            BalanceDaysToCollectTitle = StaticTranslations.Translate(StaticTranslations.Keys.BalanceDaysToCollect, _erpSystemSettings, language),

            BalanceOvertimeFromWorkedDays = TimeSpan.FromMilliseconds(totalFromWorkDays).ToShortTime(),
            BalanceOvertimeFromWorkedDaysTitle = StaticTranslations.Translate(StaticTranslations.Keys.OvertimeFromWorkedDays, _erpSystemSettings, language),

            BalanceOvertimeFromHolidays = TimeSpan.FromMilliseconds(totalFromHoliday).ToShortTime(),
            BalanceOvertimeFromHolidaysTitle = StaticTranslations.Translate(StaticTranslations.Keys.BalanceOvertimeFromHolidays, _erpSystemSettings, language),

            ReceivedDays = receivedDays.ToString(CultureInfo.InvariantCulture),
            ReceivedDaysTitle = StaticTranslations.Translate(StaticTranslations.Keys.ReceivedDays, _erpSystemSettings, language),

            ReceivedOvertimeFromWorkedDays = TimeSpan.FromMilliseconds(receivedFromWorkDays).ToShortTime(),
            ReceivedOvertimeFromWorkedDaysTitle = StaticTranslations.Translate(StaticTranslations.Keys.ReceivedOvertimeFromWorkedDays, _erpSystemSettings, language),

            ReceivedOvertimeFromHolidays = TimeSpan.FromMilliseconds(receivedFromHoliday).ToShortTime(),
            ReceivedOvertimeFromHolidaysTitle = StaticTranslations.Translate(StaticTranslations.Keys.ReceivedOvertimeFromHolidays, _erpSystemSettings, language),

            DaysTransferred = summary.DaysTransferredHistory != 0
                ? (summary.DaysTransferredHistory - receivedDays).ToString(CultureInfo.InvariantCulture)
                : "0",

            WorkedHoursTransferred = summary.WorkedHoursTransferredHistory != 0
                ? TimeSpan.FromMilliseconds(summary.WorkedHoursTransferredHistory - receivedFromWorkDays).ToShortTime()
                : "00:00",

            HolidayHoursTransferred = summary.HolidayHoursTransferredHistory != 0
                ? TimeSpan.FromMilliseconds(summary.HolidayHoursTransferredHistory - receivedFromHoliday).ToShortTime()
                : "00:00",

            ToTransferDays = daysToTransfer.ToString(CultureInfo.InvariantCulture),
            ToTransferDaysTitle = StaticTranslations.Translate(StaticTranslations.Keys.ToTransferDays, _erpSystemSettings, language),

            ToTransferOvertimeFromWorkedDays = TimeSpan.FromMilliseconds(workedHoursToTransfer).ToShortTime(),
            ToTransferOvertimeFromWorkedDaysTitle = StaticTranslations.Translate(StaticTranslations.Keys.WorkedHoursToTransfer, _erpSystemSettings, language),

            ToTransferOvertimeFromHolidays = TimeSpan.FromMilliseconds(holidayHoursToTransfer).ToShortTime(),
            ToTransferOvertimeFromHolidaysTitle = StaticTranslations.Translate(StaticTranslations.Keys.HolidayHoursToTransfer, _erpSystemSettings, language),

            WeekendHourBalance = TimeSpan.FromHours(userHolidayHourOvertimeBalance.Balance).ToShortTime(),
            WeekendHourBalanceTitle = StaticTranslations.Translate(StaticTranslations.Keys.BalanceOvertimeFromHolidays, _erpSystemSettings, language),

            DaysToCollect = daysToCollect.Balance,
            DaysToCollectTitle = StaticTranslations.Translate(StaticTranslations.Keys.BalanceDaysToCollect, _erpSystemSettings, language),

            OvertimeToCollectByWorker = TimeSpan.FromHours(userWorkTimeOvertimeBalance.Balance).ToShortTime(),
            OvertimeToCollectByWorkerTitle = StaticTranslations.Translate(StaticTranslations.Keys.OvertimeFromWorkedDays, _erpSystemSettings, language),
            CollectDaysApplicationId = overtimeConfig?.DayCollectApplicationId,
            CollectHoursApplicationId = overtimeConfig?.HourCollectApplicationId,
            CollectHolidayHoursApplicationId = overtimeConfig?.HolidayHourCollectApplicationId
        };
        // Each collect option needs a configured application definition and a positive balance of
        // its kind. CanCollect is true when any of the three is.
        calendar.Data.CanCollectDays = calendar.Data.CollectDaysApplicationId != null && totalBalanceFromDays > 0;
        calendar.Data.CanCollectHoursFromHolidays = calendar.Data.CollectHolidayHoursApplicationId != null && totalBalanceFromHolidays > 0;
        calendar.Data.CanCollectHoursFromWorkDays = calendar.Data.CollectHoursApplicationId != null && totalBalanceFromWorkedDays > 0;
        calendar.Data.CanCollect = calendar.Data.CanCollectDays || calendar.Data.CanCollectHoursFromHolidays || calendar.Data.CanCollectHoursFromWorkDays;

        // Weeks whose days are all shadow days belong wholly to a neighbouring month and are
        // dropped.
        calendar.Weeks = calendar.Weeks.Where(week => !week.Days.TrueForAll(day => day.Shadow)).ToList();

        return calendar;
    }

    /// <summary>
    /// Users with the admin view role get every cached summary of the company. Everyone else gets
    /// only the summaries of users in the structure built for them.
    /// </summary>
    public List<OvertimeSummaryCacheModel> GetOvertimes(string userId, Guid companyId)
    {
        const string role = AuthRoles.CanSettlementsOvertimeAdminView;
        var user = _userRepository.UserCache.Find(userId);

        var isAdmin = user.InRole(companyId, _userRepository.UserCache, role, false);

        var summaries = _cacheManager.OvertimeCache.GetCache().Where(o => o.CompanyId == companyId);
        if (isAdmin)
        {
            return summaries.ToList();
        }

        // The boolean flags passed here and to GetUserIds decide which related users the structure
        // includes. The filter below keeps only summaries whose UserId is in that list.
        var structure = _userRepository.BuildUserStructure(companyId, user, true, true, true, false);
        var structureIds = structure.GetUserIds(true, true);

        return summaries.Where(o => structureIds.Contains(o.UserId)).ToList();
    }

    public DateTime GetStartPeriodDate(Guid companyId, string userId, CompanyOvertimeConfiguration configuration)
    {
        // The period length comes from the user's HR element chosen by the configuration. The
        // overload then finds the start of the period that contains today.
        var length = _userRepository.UserCache.Find(userId).GetHrElementLength(companyId, configuration.TypeOfBillingPeriodElementId, configuration.TypeOfBillingPeriodParentId);
        return GetStartPeriodDate(userId, companyId, length, DateTime.Today, out _);
    }

    public async Task<CompanyOvertimeConfiguration> TryGetOvertimeConfig(Guid companyId)
    {
        return await _context.CompanyOvertimeConfigurations.FirstOrDefaultAsync(configuration => configuration.CompanyId == companyId);
    }

    /// <summary>
    /// Never returns null: a month with no cached summary yields a new empty cache model dated to
    /// the first of that month.
    /// </summary>
    public OvertimeSummaryCacheModel FindSummary(int year, int month, string userId, Guid companyId)
    {
        var date = new DateTime(year, month, 1);
        return GetOvertimeSummary(companyId, date, userId);
    }

    /// <summary>
    /// Recalculates one day for one user; it goes through the same path as a full run, limited to
    /// that day.
    /// </summary>
    public async Task CalculateDay(DateTime day, string userId, Guid companyId)
    {
        await Calculate(day, companyId, userId);
    }

    /// <summary>
    /// Fills one day's Overtime. HoursWorked gets the application balance, the collected days
    /// converted by the daily norm and every entrance/exit span; night hours are capped by the
    /// running surplus. Past days then go into work-day overtime when the day has a schedule.
    /// Otherwise they go into holiday hours and overtime days. The first day of the summary month
    /// also takes the balances carried from before.
    /// </summary>
    private void CalculateHoursAndDays(CalendarDay schedule, bool allowExitDuringBreak, Overtime overtime, Guid companyId, CompanyOvertimeConfiguration config, double dailyNorm, OvertimeSummary summary, NightHoursConfigurationCacheModel nightHoursConfig)
    {
        // Entrance/exit records for the day, ordered by entrance, so the night-hour cap below sees
        // the spans in time order.
        var entranceExits = _cacheManager.WorkTimeCache.GetCache().Where(c => c.Date == overtime.Date && c.UserId == overtime.UserId && c.CompanyId == companyId).OrderBy(c => c.Entrance).ToList();

        if (allowExitDuringBreak && schedule != null)
        {
            // Users who may leave during a break get temporary break hours built from their actual
            // exits before the balance is computed.
            schedule.CreateTempBreakHours(entranceExits, overtime.Date, overtime.UserId);
        }

        var balanceFromApplicationsProvider = GetBalanceFromApplications(overtime, companyId, config);
        // A day with no schedule counts as zero scheduled time.
        var scheduleWithoutBreak = schedule == null ? TimeSpan.Zero : TimeSpan.FromTicks(schedule.ScheduleWorkHoursTicks);
        overtime.HoursWorked += balanceFromApplicationsProvider.GetBalance(schedule, scheduleWithoutBreak, entranceExits);

        overtime.HoursCollected += balanceFromApplicationsProvider.HoursCollected;
        overtime.DaysCollected += balanceFromApplicationsProvider.DaysCollected;
        overtime.HolidayHoursCollected += balanceFromApplicationsProvider.HolidayHoursCollected;

        if (overtime.DaysCollected > 0)
        {
            // Each collected day counts as a full daily norm of worked time. With an 8 h norm, one
            // day adds 28,800,000 ms.
            overtime.HoursWorked += overtime.DaysCollected * dailyNorm.HoursToMilliseconds();
        }

        var totalNightHours = 0d;
        foreach (var entry in entranceExits)
        {
            // A record missing its entrance or exit adds nothing.
            overtime.HoursWorked += (entry.Exit - entry.Entrance)?.TotalMilliseconds ?? 0;

            // Diff is read after each span is added, so night hours only count while the day has a
            // surplus. They never exceed what is left of it after earlier spans' night hours.
            var diff = overtime.Diff();
            if (diff > 0 && nightHoursConfig != null && entry.Entrance != null && entry.Exit != null)
            {
                var night = NightHours.Calculate(entry.Entrance.Value, entry.Exit.Value, nightHoursConfig.Start, nightHoursConfig.End);
                var remainingDiff = TimeSpan.FromMilliseconds(diff - totalNightHours);
                if (remainingDiff < night)
                {
                    night = remainingDiff;
                }

                totalNightHours += night.TotalMilliseconds;
            }
        }

        // Today and future days keep their worked and collected hours but get no overtime split,
        // because the day is not finished.
        if (overtime.Date >= DateTime.Today)
        {
            return;
        }

        // The first day of the summary month carries the earlier balances. Hour balances are
        // stored in hours and converted to milliseconds. Days are converted with the daily norm.
        if (overtime.Date == summary.Date)
        {
            if (summary.LastBalanceFromWorkDays != 0)
            {
                var workedHoursToTransfer = TimeSpan.FromHours(summary.LastBalanceFromWorkDays).TotalMilliseconds;
                overtime.AddOvertimeFromWorkDays(workedHoursToTransfer, 0);
            }

            if (summary.LastBalanceFromHolidays != 0)
            {
                var holidayHoursToTransfer = TimeSpan.FromHours(summary.LastBalanceFromHolidays).TotalMilliseconds;
                overtime.AddOvertimeFromHolidays(holidayHoursToTransfer, 0);
            }

            if (summary.LastBalanceDays != 0)
            {
                overtime.AddOvertimeDays(summary.LastBalanceDays, dailyNorm.HoursToMilliseconds(), 0);
            }
        }

        // No difference between worked and scheduled time means no overtime of any kind.
        var diffTicksTotal = overtime.Diff();
        if (diffTicksTotal == 0)
        {
            return;
        }

        var overtimeTolerance = config?.OvertimeTolerance;
        var overtimeToleranceInMilliseconds = TimeSpan.FromMinutes(overtimeTolerance ?? 0).TotalMilliseconds;

        // A positive surplus below the tolerance is dropped. With 15 min tolerance (900,000 ms), a
        // 10 min surplus is ignored and a 20 min surplus is recorded in full. A negative
        // difference is never dropped here.
        if (diffTicksTotal > 0 && diffTicksTotal < overtimeToleranceInMilliseconds)
        {
            return;
        }

        // A day with a schedule records its difference, with night hours, as overtime from work
        // days.
        if (overtime.Schedule > 0)
        {
            overtime.AddOvertimeFromWorkDays(diffTicksTotal, totalNightHours);
        }
        else
        {
            var dailyNormInMilliseconds = dailyNorm.HoursToMilliseconds();
            // On a day without a schedule, time above the daily norm becomes holiday hours and the
            // norm itself counts as one overtime day. With an 8 h norm, 10 h worked and 3 h of
            // night, that is 2 h of holiday hours with 2 h of night. The day gets the 8 h norm and
            // the remaining 1 h of night.
            if (diffTicksTotal > dailyNormInMilliseconds)
            {
                var diffWithoutDailyNorm = diffTicksTotal - dailyNormInMilliseconds;
                var holidayHours = totalNightHours;
                var overtimeDays = 0d;
                if (holidayHours > diffWithoutDailyNorm)
                {
                    overtimeDays = holidayHours - diffWithoutDailyNorm;
                    holidayHours = diffWithoutDailyNorm;
                }

                overtime.AddOvertimeFromHolidays(diffWithoutDailyNorm, holidayHours);
                overtime.AddOvertimeDays(1, dailyNormInMilliseconds, overtimeDays);
            }
            else
            {
                // At or below the norm, the whole difference and all night hours go to a single
                // overtime day.
                overtime.AddOvertimeDays(1, diffTicksTotal, totalNightHours);
            }
        }
    }

    /// <summary>
    /// Copies the schedule's work and break time into the overtime in milliseconds. A missing
    /// schedule zeroes both, which makes CalculateHoursAndDays treat the day as having no schedule.
    /// </summary>
    private async Task<CalendarDay> SetSchedule(Overtime overtime, Guid companyId)
    {
        var schedule = await _calendarDayService.Get(overtime.Date, overtime.UserId, companyId);
        if (schedule != null)
        {
            overtime.Schedule = TimeSpan.FromTicks(schedule.ScheduleWorkHoursTicks).TotalMilliseconds;
            overtime.Break = TimeSpan.FromTicks(schedule.ScheduleBreakWorkHoursTicks).TotalMilliseconds;
        }
        else
        {
            overtime.Schedule = 0;
            overtime.Break = 0;
        }

        return schedule;
    }

    /// <summary>
    /// The earliest cached summary month of the user, or null when the user has none;
    /// GetStartPeriodDate counts its periods from this date.
    /// </summary>
    private DateTime? GetMinPeriodDate(string userId, Guid companyId)
    {
        var dates = _cacheManager.OvertimeCache.GetCache().Where(c => c.UserId == userId && c.CompanyId == companyId).Select(c => c.Date).ToList();
        if (dates.Count == 0)
        {
            return null;
        }

        // ReSharper disable once PossibleMultipleEnumeration
        return dates.Min();
    }

    /// <summary>
    /// The last day of the period containing the date. A three-month period starting on the first
    /// of month 7 ends on the last day of month 9.
    /// </summary>
    private DateTime GetEndPeriodDate(string userId, Guid companyId, PeriodClosureLength length, DateTime date)
    {
        var startPeriod = GetStartPeriodDate(userId, companyId, length, date, out var monthsToAdd);
        return startPeriod.AddMonths(monthsToAdd).AddDays(-1);
    }

    /// <summary>
    /// Periods are counted forward from the user's first summary, or from the month of periodDate
    /// when there is none. Steps of the period length run until the start passes the check date,
    /// then it steps back one. Starting at month 1 with three-month periods and today in month 8:
    /// 1, 4, 7, 10, then back to 7. The check date is today, or periodDate when
    /// returnDateForFirstOpenedPeriod is false.
    /// </summary>
    public DateTime GetStartPeriodDate(string userId, Guid companyId, PeriodClosureLength length, DateTime periodDate, out int monthsToAdd, bool returnDateForFirstOpenedPeriod = true)
    {
        var dateFrom = GetMinPeriodDate(userId, companyId) ?? periodDate.GetFirstDayOfMonth();
        monthsToAdd = length switch
        {
            PeriodClosureLength.M1 => 1,
            PeriodClosureLength.M2 => 2,
            PeriodClosureLength.M3 => 3,
            PeriodClosureLength.M4 => 4,
            PeriodClosureLength.M5 => 5,
            PeriodClosureLength.M6 => 6,
            PeriodClosureLength.M7 => 7,
            PeriodClosureLength.M8 => 8,
            PeriodClosureLength.M9 => 9,
            PeriodClosureLength.M10 => 10,
            PeriodClosureLength.M11 => 11,
            PeriodClosureLength.M12 => 12,
            _ => throw new ArgumentOutOfRangeException(nameof(length), length, null)
        };
        // If the first summary is already after the check date, the loop never runs and the result
        // is one period before that summary.
        var dateToCheck = returnDateForFirstOpenedPeriod ? DateTime.Today : periodDate;
        while (dateFrom <= dateToCheck)
        {
            dateFrom = dateFrom.AddMonths(monthsToAdd);
        }

        dateFrom = dateFrom.AddMonths(monthsToAdd * -1);

        return dateFrom;
    }

    /// <summary>
    /// A summary is in an open period when its month starts on or after the start of the period
    /// found for it.
    /// </summary>
    private bool IsOpenedPeriod(OvertimeSummary summary, PeriodClosureLength length, out DateTime startPeriod, bool returnDateForFirstOpenedPeriod = true)
    {
        return IsOpenedPeriod(summary.Date, summary.UserId, summary.CompanyId, length, out startPeriod, returnDateForFirstOpenedPeriod);
    }

    private bool IsOpenedPeriod(DateTime summaryDate, string summaryUserId, Guid companyId, PeriodClosureLength length, out DateTime startPeriod, bool returnDateForFirstOpenedPeriod = true)
    {
        startPeriod = GetStartPeriodDate(summaryUserId, companyId, length, summaryDate, out _, returnDateForFirstOpenedPeriod);
        return summaryDate >= startPeriod;
    }

    /// <summary>
    /// Recalculates the given users between two dates; neither recalculation nor deletion is
    /// forced.
    /// </summary>
    public async Task Calculate(DateTime startDate, DateTime endDate, Guid companyId, List<string> userIds)
    {
        await Calculate(companyId, startDate, endDate, userIds);
    }

    /// <summary>
    /// Recalculates every user of the company from startDate. The end is the end of the current
    /// period.
    /// </summary>
    public async Task Calculate(DateTime startDate, Guid companyId, bool recalculateAll = false,
        bool removeBeforeSave = false)
    {
        await Calculate(companyId, startDate, null, null, recalculateAll, removeBeforeSave);
    }

    private async Task Calculate(DateTime day, Guid companyId, string userId)
    {
        await Calculate(companyId, day, day, new List<string> { userId });
    }

    /// <summary>
    /// The main calculation. The steps run in order: filter users, load their summaries with
    /// overtimes, destinations and collects, then recompute each day. After that it saves, reloads
    /// rows stamped from now on, drops links of cancelled or rejected applications, and with
    /// recalculateAll links future collect applications too. Any exception is logged and swallowed,
    /// so callers cannot tell that the run failed.
    /// </summary>
    private async Task Calculate(Guid companyId, DateTime startDate, DateTime? endDate = null,
        List<string> userIds = null, bool recalculateAll = false, bool removeBeforeSave = false)
    {
        try
        {
            var config = await TryGetOvertimeConfig(companyId);
            // With no configuration, or when the manager collects applications, nothing is
            // calculated automatically.
            if (config == null || config.CalculationType == OvertimeCalculationType.ManagerCollectsApplications)
            {
                return;
            }

            // Without an explicit list every company user is taken. After the permission filter,
            // userIds is rebuilt from the remaining users, so the summary query below always
            // filters by it.
            var users = userIds == null ? _userRepository.UserCache.GetUsersByCompany(companyId, false) : _userRepository.UserCache.Users.Where(c => userIds.Contains(c.Id)).ToList();
            users = users.Where(x => UserAutoOvertimePermission(x, companyId)).ToList();
            userIds = users.Select(x => x.Id).ToList();

            var addedSummaries = new List<OvertimeSummary>();

            startDate = startDate.Date;
            // Split query so the two include chains on Overtimes are loaded in separate statements
            // rather than one wide join.
            var summaries = await _context.OvertimeSummaries.Include(c => c.Overtimes).ThenInclude(c => c.Destinations).Include(c => c.Overtimes).ThenInclude(c => c.Collected).Where(c => c.CompanyId == companyId).Where(c => userIds == null || userIds.Contains(c.UserId)).AsSplitQuery().ToListAsync();

            var nightHoursConfiguration =
                _cacheManager.NightHoursConfigurationCache.GetCache().FirstOrDefault(c => c.CompanyId == companyId);
            // One timestamp for the whole run. Summaries stamped with it are the ones the cache
            // reload below picks up.
            var now = DateTime.Now;

            //Calculate hours worked
            foreach (var user in users)
            {
                if (!UserAutoOvertimePermission(user, companyId))
                {
                    continue;
                }

                // The latest summary month of the user up to today, or the first of the start
                // month when there is none. A closed period that starts after it is still treated
                // as open below.
                var maxSummaryDate = summaries.Where(x => x.UserId == user.Id && x.CompanyId == companyId)
                    .Where(x => x.Date <= DateTime.Today).Select(x => x.Date)
                    .DefaultIfEmpty(startDate.GetFirstDayOfMonth()).Max();

                var allowExitDuringBreak = user.InRole(companyId, _userRepository.UserCache, AuthRoles.CanCalendarWorkTimeAllowExitDuringBreak, true);

                var dailyNorm = await _userRepository.GetDailyNorm(user.Id, startDate, companyId);

                var length = user.GetHrElementLength(companyId, config.TypeOfBillingPeriodElementId, config.TypeOfBillingPeriodParentId);
                // Without an explicit end, the end of the period containing now is used.
                endDate ??= GetEndPeriodDate(user.Id, companyId, length, now);
                endDate = endDate.Value.Date;
                foreach (var day in startDate.EachDay(endDate.Value))
                {
                    // Days before the configured start date are not calculated.
                    if (config.StartDate != null && config.StartDate > day)
                    {
                        continue;
                    }

                    var firstDayOfMonth = day.GetFirstDayOfMonth().Date;
                    var summary = summaries.FirstOrDefault(s => s.UserId == user.Id && s.Date == firstDayOfMonth);
                    // A missing month gets a new summary. It is added to the working list, so
                    // later days of the same month reuse it, and to addedSummaries for insertion
                    // at save.
                    if (summary == null)
                    {
                        var departmentId = user.GetDepartmentId(companyId);

                        summary = new OvertimeSummary(companyId, day, user.Id, departmentId);
                        addedSummaries.Add(summary);
                        summaries.Add(summary);
                    }

                    if (!recalculateAll && summary.IsClosed())
                    {
                        continue;
                    }

                    var overtime = summary.TryFindOvertime(day);
                    if (overtime == null)
                    {
                        overtime = new Overtime(user.Id, day, companyId);
                        summary.Overtimes.Add(overtime);
                    }

                    // With recalculateAll, the period is judged relative to the summary's own
                    // month rather than today.
                    var openedPeriod = IsOpenedPeriod(summary, length, out var startPeriod, !recalculateAll);
                    if (!openedPeriod && startPeriod > maxSummaryDate)
                    {
                        // The period start is moved back by (int)(length + 1) months at a time
                        // until it is at or before the day's month. The period then counts as
                        // open.
                        while (startPeriod > day.GetFirstDayOfMonth())
                        {
                            startPeriod = startPeriod.AddMonths((int)(length + 1) * -1);
                        }

                        openedPeriod = true;
                    }

                    if (!recalculateAll && summary.Closed())
                    {
                        continue;
                    }

                    // The old contribution of the day is taken out of the summary and the day is
                    // cleared before recalculating. Adding the new values back afterwards keeps
                    // the summary totals from counting the day twice.
                    summary.RemoveHoursFromOvertime(overtime, recalculateAll);
                    overtime.ClearHours(recalculateAll);

                    var schedule = await SetSchedule(overtime, companyId);
                    CalculateHoursAndDays(schedule, allowExitDuringBreak, overtime, companyId, config, dailyNorm, summary, nightHoursConfiguration);
                    summary.AddHoursFromOvertime(overtime, recalculateAll);

                    // On the first day of an open period the latest earlier summary is carried
                    // into this one. It happens once per summary unless recalculateAll resets it.
                    if (openedPeriod && startPeriod == day)
                    {
                        if (recalculateAll || !summary.IsTransferred)
                        {
                            summary.ClearTransferred();
                            summary.IsTransferred = true;
                            var summaryToTransfer = summaries.Where(o => o.UserId == user.Id)
                                .Where(s => s.Date < summary.Date).MaxBy(c => c.Date);
                            if (summaryToTransfer != null)
                            {
                                // Collection applications up to the day before are linked to the
                                // earlier summary's overtimes first, so the transfer sees what has
                                // already been used.
                                await CalculateReferencesBetweenUserApplicationAndOvertimes(companyId, config,
                                    user.Id,
                                    summaryToTransfer, summaries, day.AddDays(-1));
                                summary.TransferFrom(summaryToTransfer);
                            }
                        }
                    }

                    // Existing summaries are stamped so the LastUpdate reload after saving picks
                    // them up.
                    if (summary.Id > 0)
                    {
                        summary.LastUpdate = now;
                    }
                }
            }

            // Deletion runs after the calculation and before the new summaries are added and
            // saved.
            if (removeBeforeSave)
            {
                await DeleteAllOvertimes(companyId, userIds);
            }

            if (addedSummaries.Count > 0)
            {
                await _context.OvertimeSummaries.AddRangeAsync(addedSummaries);
            }

            await _context.SaveChangesAsync();
            // Only summaries and applications changed during this run are reloaded into the
            // caches.
            await _cacheManager.OvertimeCache.LoadByCondition(c => c.LastUpdate >= now, _context, true);
            await _cacheManager.UserApplicationCache.LoadByCondition(a => a.LastModified >= now, _context, true);

            await RemoveOldReferences(companyId);
            if (recalculateAll)
            {
                await RecalculateDaysForFutureUserApplications(companyId);
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e.ToString());
        }
    }

    /// <summary>
    /// Finds cancelled or rejected applications in the cache that still hold collect links and
    /// deletes those links. It stamps the application and the summaries of both ends of each link
    /// so that the reloads below refresh them.
    /// </summary>
    private async Task RemoveOldReferences(Guid companyId)
    {
        var oldCollects = _cacheManager.UserApplicationCache.GetCache()
            .Where(c => c.Status is ApplicationStatus.Anulowany or ApplicationStatus.Odrzucony)
            .Where(c => c.Overtimes.Any())
            .Select(c =>
                new
                {
                    c.Id,
                    Overtimes = c.Overtimes.Select(o => new { o.Id, o.DestinationId, o.SourceId }).ToList()
                })
            .ToList();

        if (oldCollects.Count == 0)
        {
            return;
        }

        var now = DateTime.Now;
        var reloadAll = false;
        var idsToRemove = new List<int>();
        foreach (var oldCollect in oldCollects)
        {
            foreach (var overtime in oldCollect.Overtimes)
            {
                idsToRemove.Add(overtime.Id);

                UpdateLastUpdateFieldUserApplication(oldCollect.Id, now);

                // When the summary of an overtime cannot be found, the whole overtime cache is
                // reloaded instead of only the stamped rows.
                if (!UpdateLastUpdateField(overtime.SourceId, companyId, now))
                {
                    reloadAll = true;
                }

                if (!UpdateLastUpdateField(overtime.DestinationId, companyId, now))
                {
                    reloadAll = true;
                }
            }
        }

        if (idsToRemove.Count > 0)
        {
            // The links are deleted by collect Id; the summaries and overtimes they point to stay.
            var collects = await _context.OvertimeCollects.Where(c => idsToRemove.Contains(c.Id)).ToListAsync();
            _context.RemoveRange(collects);
        }

        await _context.SaveChangesAsync();
        await _cacheManager.UserApplicationCache.LoadByCondition(a => a.LastModified >= now, _context, true);

        if (reloadAll)
        {
            await _cacheManager.OvertimeCache.Load(_context, true);
        }
        else
        {
            await _cacheManager.OvertimeCache.LoadByCondition(o => o.LastUpdate >= now, _context, true);
        }
    }

    /// <summary>
    /// Marks only LastModified as changed. An entity already tracked under the same key is updated
    /// in place, because attaching a second instance with that key makes Entity Framework throw.
    /// </summary>
    private void UpdateLastUpdateFieldUserApplication(int userApplicationId, DateTime date)
    {
        var userApplication = new UserApplication { Id = userApplicationId, LastModified = date };

        var ownerFromCache = _context.Set<UserApplication>().Local.FirstOrDefault(c => c.Id == userApplicationId);
        if (ownerFromCache == null)
        {
            _context.UserApplications.Attach(userApplication).Property(x => x.LastModified).IsModified = true;
        }
        else
        {
            ownerFromCache.LastModified = date;
            _context.Entry(ownerFromCache).Property(x => x.LastModified).IsModified = true;
        }
    }

    /// <summary>
    /// Returns false when the overtime's summary is not in the cache. The error is logged rather
    /// than thrown.
    /// </summary>
    private bool UpdateLastUpdateField(int overtimeId, Guid companyId, DateTime date)
    {
        try
        {
            var summaryId = GetSummaryId(overtimeId, companyId);
            UpdateLastUpdateField(summaryId, date);
        }
        catch (Exception e)
        {
            _logger.LogError(e.ToString());
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same pattern as the application version: attach a stub with only LastUpdate modified, or
    /// update the tracked instance.
    /// </summary>
    private void UpdateLastUpdateField(int summaryId, DateTime date)
    {
        var summary = new OvertimeSummary { Id = summaryId, LastUpdate = date };

        var ownerFromCache = _context.Set<OvertimeSummary>().Local.FirstOrDefault(c => c.Id == summaryId);
        if (ownerFromCache == null)
        {
            _context.OvertimeSummaries.Attach(summary).Property(x => x.LastUpdate).IsModified = true;
        }
        else
        {
            ownerFromCache.LastUpdate = date;
            _context.Entry(ownerFromCache).Property(x => x.LastUpdate).IsModified = true;
        }
    }

    /// <summary>
    /// Searches the company's cached summaries, highest Id first, for the one holding the overtime.
    /// Throws when none does.
    /// </summary>
    private int GetSummaryId(int overtimeId, Guid companyId)
    {
        // ReSharper disable once PossibleMultipleEnumeration
        var summaries = _cacheManager.OvertimeCache.GetCache().Where(s => s.CompanyId == companyId).OrderByDescending(c => c.Id).ToList();
        foreach (var summary in summaries)
        {
            if (summary.Overtimes.Any(o => o.Id == overtimeId))
            {
                return summary.Id;
            }
        }

        throw new Exception("Invalid overtimeId");
    }

    /// <summary>
    /// Loads a month's summary with its overtimes and collects. Destinations are not included,
    /// unlike the summaries loaded in Calculate.
    /// </summary>
    private async Task<OvertimeSummary> GetSummaryFromDb(Guid companyId, string userId, DateTime date)
    {
        var firstDay = date.GetFirstDayOfMonth();
        return await _context.OvertimeSummaries.Include(x => x.Overtimes).ThenInclude(x => x.Collected).Where(c => c.CompanyId == companyId && c.UserId == userId && c.Date == firstDay).FirstOrDefaultAsync();
    }

    /// <summary>
    /// Cache lookup by the month's first day; null when the month has no summary.
    /// </summary>
    private OvertimeSummaryCacheModel GetSummary(Guid companyId, string userId, DateTime date)
    {
        return _cacheManager.OvertimeCache.GetCache().FirstOrDefault(c => c.CompanyId == companyId && c.UserId == userId && c.Date == date.GetFirstDayOfMonth());
    }

    /// <summary>
    /// Full recalculation for the listed users from the configured start date. Throws when the
    /// configuration, its start date or the user list is missing. Their overtime data is deleted
    /// first, and Calculate runs with recalculateAll and removeBeforeSave.
    /// </summary>
    public async Task RecalculateForUsers(List<string> userIds, Guid companyId)
    {
        var configuration = await TryGetOvertimeConfig(companyId);
        if (configuration == null)
        {
            throw new Exception("Overtime config not found");
        }

        if (configuration.StartDate == null)
        {
            throw new Exception("Overtime config start date not found");
        }

        if (userIds.Count == 0)
        {
            throw new Exception("No users to recalculate");
        }

        await DeleteAllOvertimes(companyId, userIds);
        await Calculate(companyId, configuration.StartDate.Value, null, userIds, true, true);
    }

    /// <summary>
    /// Applications are validated before the overtimes are seeded.
    /// </summary>
    public async Task<bool> SeedAsync(Guid companyId, DateTime startDate, bool remove)
    {
        await ValidateReceivedApplications(startDate, companyId);

        return await SeedOvertimes(companyId, startDate, remove);
    }

    /// <summary>
    /// A null or empty list means every user of the company. Collect links are removed first, then
    /// overtimes, then summaries, all saved together. For a user list only those users' cache
    /// entries are reloaded; otherwise both caches are loaded whole.
    /// </summary>
    public async Task DeleteAllOvertimes(Guid companyId, IList<string> userIds = null)
    {
        userIds ??= new List<string>();
        var collects = _context.OvertimeCollects.Where(x => x.Source.CompanyId == companyId);
        if (userIds.Any())
        {
            collects = collects.Where(x => userIds.Contains(x.UserApplication.OwnerId));
        }

        var collectEntities = await collects.ToListAsync();
        _context.OvertimeCollects.RemoveRange(collectEntities);

        var overtimes = _context.Overtimes.Where(x => x.CompanyId == companyId);
        if (userIds.Any())
        {
            overtimes = overtimes.Where(x => userIds.Contains(x.UserId));
        }

        var overtimeEntities = await overtimes.ToListAsync();
        _context.Overtimes.RemoveRange(overtimeEntities);

        var summaries = _context.OvertimeSummaries.Where(x => x.CompanyId == companyId);
        if (userIds.Any())
        {
            summaries = summaries.Where(x => userIds.Contains(x.UserId));
        }

        var summariesEntities = await summaries.ToListAsync();
        _context.OvertimeSummaries.RemoveRange(summariesEntities);

        await _context.SaveChangesAsync();
        if (userIds.Any())
        {
            await _cacheManager.OvertimeCache.LoadByCondition(x => userIds.Contains(x.UserId),
                c => userIds.Contains(c.UserId), _context, true);
            await _cacheManager.UserApplicationCache.LoadByCondition(x => userIds.Contains(x.OwnerId),
                _context, true);
        }
        else
        {
            await _cacheManager.OvertimeCache.Load(_context, false);
            await _cacheManager.UserApplicationCache.Load(_context, false);
        }
    }

    /// <summary>
    /// Returns false only when the deletion throws. Failures inside Calculate are logged there and
    /// never reach this catch.
    /// </summary>
    private async Task<bool> SeedOvertimes(Guid companyId, DateTime startDate, bool remove)
    {
        try
        {
            if (remove)
            {
                await DeleteAllOvertimes(companyId);
            }

            await Calculate(startDate, companyId, true, remove);
        }
        catch (Exception e)
        {
            _logger.LogError(e.ToString());
            return false;
        }

        return true;
    }

    /// <summary>
    /// Links accepted collect applications that start on or after the last day of the current month
    /// and have no links yet. Each distinct start date and owner pair is recalculated for that one
    /// day.
    /// </summary>
    public async Task RecalculateDaysForFutureUserApplications(Guid companyId)
    {
        var companyConfig = await TryGetOvertimeConfig(companyId);
        if (companyConfig == null)
        {
            return;
        }

        var definitionIds = new List<int>();
        if (companyConfig.DayCollectApplicationId != null)
        {
            definitionIds.Add(companyConfig.DayCollectApplicationId.Value);
        }

        if (companyConfig.HourCollectApplicationId != null)
        {
            definitionIds.Add(companyConfig.HourCollectApplicationId.Value);
        }

        if (companyConfig.HolidayHourCollectApplicationId != null)
        {
            definitionIds.Add(companyConfig.HolidayHourCollectApplicationId.Value);
        }

        if (definitionIds.Count == 0)
        {
            return;
        }

        // The cut-off comes from DateTime.Now, so any time of day it carries is part of the
        // comparison.
        var date = DateTime.Now.GetLastDayOfMonth();
        var ownerIds = _cacheManager.UserApplicationCache.GetCache()
            .Where(c => c.CompanyId == companyId)
            .Where(c => definitionIds.Contains(c.ApplicationId))
            .Where(c => c.Overtimes.Count == 0)
            .Where(c => c.StartDate >= date)
            .RemoveNotAccepted()
            .Select(x => new
            {
                x.StartDate,
                x.OwnerId
            })
            .Distinct()
            .ToList();

        foreach (var a in ownerIds)
        {
            await Calculate(a.StartDate, companyId, a.OwnerId);
        }
    }

    /// <summary>
    /// Links the user's unlinked accepted collect applications up to maxDate to overtimes of the
    /// given summary, oldest application first. Each application finds or creates the summary and
    /// overtime of its start date as the destination. It then takes what it needs from the source
    /// overtimes in date order, one OvertimeCollect per overtime used.
    /// </summary>
    private async Task CalculateReferencesBetweenUserApplicationAndOvertimes(Guid companyId,
        CompanyOvertimeConfiguration configuration, string userId, OvertimeSummary overtimeSummary,
        List<OvertimeSummary> allSummaries, DateTime maxDate)
    {
        var definitionIds = new List<int>();
        if (configuration.DayCollectApplicationId != null)
        {
            definitionIds.Add(configuration.DayCollectApplicationId.Value);
        }

        if (configuration.HourCollectApplicationId != null)
        {
            definitionIds.Add(configuration.HourCollectApplicationId.Value);
        }

        if (configuration.HolidayHourCollectApplicationId != null)
        {
            definitionIds.Add(configuration.HolidayHourCollectApplicationId.Value);
        }

        if (definitionIds.Count == 0)
        {
            return;
        }

        var userApplications = _cacheManager.UserApplicationCache.GetCache().Where(c => c.CompanyId == companyId)
            .Where(c => definitionIds.Contains(c.ApplicationId))
            .Where(c => c.Overtimes.Count == 0)
            .Where(c => c.OwnerId == userId)
            .Where(c => c.StartDate <= maxDate)
            .RemoveNotAccepted()
            .ToList();

        if (userApplications.Count == 0)
        {
            return;
        }

        var user = _userRepository.UserCache.Find(userId);
        foreach (var ua in userApplications.Where(ua => ua.OwnerId == userId).OrderBy(ua => ua.StartDate))
        {
            // The stamp comes after the run's timestamp, so the application reload after saving
            // includes this application.
            UpdateLastUpdateFieldUserApplication(ua.Id, DateTime.Now);

            // The in-memory list is checked before the database, so a summary created earlier in
            // the same run is reused instead of duplicated.
            var destinationSummary = allSummaries.FirstOrDefault(x => x.UserId == userId && x.Date == ua.StartDate.GetFirstDayOfMonth()) ?? await GetSummaryFromDb(companyId, userId, ua.StartDate);
            if (destinationSummary == null)
            {
                var departmentId = user.GetDepartmentId(companyId);
                destinationSummary = new OvertimeSummary(companyId, ua.StartDate, ua.OwnerId, departmentId);
                await _context.OvertimeSummaries.AddAsync(destinationSummary);
                allSummaries.Add(destinationSummary);
            }

            var destinationOvertime = destinationSummary.Overtimes.FirstOrDefault(x => x.Date == ua.StartDate);
            if (destinationOvertime == null)
            {
                destinationOvertime = new Overtime(ua.OwnerId, ua.StartDate, companyId)
                {
                    SummaryId = destinationSummary.Id
                };
                destinationSummary.Overtimes.Add(destinationOvertime);
            }

            var workTimeMilliseconds = ua.GetWorkTime()?.TotalMilliseconds ?? 0;
            // Inclusive day count: an application starting and ending on the same day gives 1.
            var numberOfDays = (ua.EndDate - ua.StartDate).TotalDays + 1;
            foreach (var overtime in overtimeSummary.Overtimes.OrderBy(o => o.Date))
            {
                var collect = new OvertimeCollect(ua.Id) { Source = overtime, Destination = destinationOvertime };

                // Day applications take one day from each overtime that still has open days, until
                // the requested days are used up.
                if (ua.ApplicationId == configuration.DayCollectApplicationId)
                {
                    if (numberOfDays <= 0)
                    {
                        break;
                    }

                    if (!overtime.HasOpenedDays())
                    {
                        continue;
                    }

                    collect.DaysCollected++;
                    numberOfDays--;
                }
                else if (ua.ApplicationId == configuration.HourCollectApplicationId)
                {
                    if (workTimeMilliseconds <= 0)
                    {
                        break;
                    }

                    if (!overtime.HasOpenedWorkHours())
                    {
                        continue;
                    }

                    // Hour applications take the smaller of the overtime's free balance and what
                    // remains. Needing 5 h from overtimes with 2 h and 4 h free gives 2 h, then 3
                    // h.
                    var overtimeWorkedHoursFree = overtime.GetFreeWorkHoursBalance();
                    if (overtimeWorkedHoursFree >= workTimeMilliseconds)
                    {
                        collect.WorkHoursCollected = workTimeMilliseconds;
                        workTimeMilliseconds = 0;
                    }
                    else
                    {
                        collect.WorkHoursCollected = overtimeWorkedHoursFree;
                        workTimeMilliseconds -= overtimeWorkedHoursFree;
                    }
                }
                else if (ua.ApplicationId == configuration.HolidayHourCollectApplicationId)
                {
                    if (workTimeMilliseconds <= 0)
                    {
                        break;
                    }

                    if (!overtime.HasOpenedHolidayHours())
                    {
                        continue;
                    }

                    var overtimeHolidayHoursFree = overtime.GetFreeHolidayHours();
                    if (overtimeHolidayHoursFree >= workTimeMilliseconds)
                    {
                        collect.HolidayHoursCollected = workTimeMilliseconds;
                        workTimeMilliseconds = 0;
                    }
                    else
                    {
                        collect.HolidayHoursCollected = overtimeHolidayHoursFree;
                        workTimeMilliseconds -= overtimeHolidayHoursFree;
                    }
                }

                // The cache copy of the application gets the link at once, so later reads of the
                // cache in this run see it as linked.
                ua.Overtimes.Add(new OvertimeCollectCacheModel
                {
                    Id = collect.Id,
                    SourceId = collect.SourceId,
                    DestinationId = collect.DestinationId,
                    DaysCollected = collect.DaysCollected,
                    WorkHoursCollected = collect.WorkHoursCollected,
                    HolidayHoursCollected = collect.HolidayHoursCollected,
                    UserApplicationId = ua.Id,
                    SourceDay = overtime.Date,
                    DestinationDay = destinationOvertime.Date
                });
                // Adding the collect to the source overtime is what makes it saved with the
                // summaries.
                overtime.Collected.Add(collect);

                _logger.LogInformation("Overtime collected. From {Source} to {Destination}", collect.Source.Date,
                    collect.Destination.Date);
            }
        }
    }

    /// <summary>
    /// Sums the accepted applications of the day whose definition conflicts with work time. Collect
    /// applications count as collected days or hours; the rest add a time span to the balance. A
    /// missing configuration is replaced by a new one for the company.
    /// </summary>
    private BalanceFromApplications GetBalanceFromApplications(Overtime overtime, Guid companyId,
        CompanyOvertimeConfiguration config)
    {
        if (config == null)
        {
            config = new CompanyOvertimeConfiguration(companyId);
        }

        var definitions = _cacheManager.ApplicationCache.GetCache().GetByCompanyId(companyId).Select(x => new
        {
            x.Id,
            x.WorkTimeConflict,
            x.Name,
            x.DontIncludeOvertime
        }).ToList();

        var definitionWithWorkTimeConflict =
            definitions.Where(c => c.WorkTimeConflict).Select(c => c.Id).ToList();
        // A collect application is only counted when its definition also has WorkTimeConflict set.
        var userApplications = _cacheManager.UserApplicationCache.GetCache().RemoveNotAccepted()
            .Where(application => application.OwnerId == overtime.UserId)
            .Where(application => definitionWithWorkTimeConflict.Contains(application.ApplicationId))
            .GetBetweenDates<UserApplicationCacheModel>(overtime.Date, overtime.Date)
            .ToList();
        var balance = new BalanceFromApplications();
        foreach (var application in userApplications)
        {
            var definition = definitions.FirstOrDefault(x => x.Id == application.ApplicationId);
            if (application.ApplicationId == config.DayCollectApplicationId)
            {
                balance.DaysCollected++;
                continue;
            }

            if (application.ApplicationId == config.HourCollectApplicationId)
            {
                if (application.HasTime())
                {
                    var workTime = application.GetWorkTime() ?? TimeSpan.Zero;
                    balance.HoursCollected += workTime.TotalMilliseconds;
                }

                continue;
            }

            if (application.ApplicationId == config.HolidayHourCollectApplicationId)
            {
                if (application.HasTime())
                {
                    var workTime = application.GetWorkTime() ?? TimeSpan.Zero;
                    balance.HolidayHoursCollected += workTime.TotalMilliseconds;
                }

                continue;
            }

            var dontIncludeOvertime = definition?.DontIncludeOvertime ?? false;
            // An application without times is taken to cover the schedule plus the break from its
            // start. With an 8 h schedule and 30 min break that is 8.5 h.
            if (!application.HasTime())
            {
                var defaultTimeValue = TimeSpan.FromMilliseconds(overtime.Schedule + overtime.Break);
                balance.AddBalance(application.StartDate, application.StartDate.Add(defaultTimeValue),
                    defaultTimeValue, dontIncludeOvertime);
                continue;
            }

            var workTimeCollected = application.GetWorkTime() ?? TimeSpan.Zero;
            balance.AddBalance(application.StartTime!.Value, application.EndTime!.Value, workTimeCollected,
                dontIncludeOvertime);
        }

        return balance;
    }

    /// <summary>
    /// Returns the scheduled and worked milliseconds of the month. Both are 0 when the month has no
    /// cached summary.
    /// </summary>
    private (double, double) GetScheduleDescription(string userId, Guid companyId, DateTime month)
    {
        var summary = GetSummary(companyId, userId, month);
        var schedule = summary?.Schedule ?? 0;
        var workTime = summary?.GetWorkedHours() ?? 0;
        return (schedule, workTime);
    }

    /// <summary>
    /// Keeps a running balance over all of the user's summaries up to the month, starting from
    /// zero. It records the balance only for days inside the month. Each overtime adds its work-day
    /// hours, holiday hours and days, then subtracts what was collected from it.
    /// </summary>
    public Dictionary<DateTime, UserOvertimeBalance> GetUserHistoryBalanceForMonth(int year, int month, string userId,
        Guid companyId)
    {
        var day = new DateTime(year, month, 1);
        var summaries = _cacheManager.OvertimeCache.GetCache().Where(o => o.UserId == userId && o.CompanyId == companyId)
            .Where(o => o.Date <= day)
            .Select(o => new { o.Id, o.Date, o.Overtimes })
            .OrderBy(c => c.Date)
            .ToList();

        var overtimesPreviousMonths = new Dictionary<DateTime, UserOvertimeBalance>();
        var firstDayOfMonth = day.GetFirstDayOfMonth();
        var lastDayOfMonth = day.GetLastDayOfMonth();
        var lastBalance = new UserOvertimeBalance();
        foreach (var summary in summaries)
        {
            foreach (var overtime in summary.Overtimes.OrderBy(c => c.Date))
            {
                // The cached summaries run only up to the requested month, so this stops at days
                // later in that month's summary.
                if (overtime.Date > lastDayOfMonth)
                {
                    break;
                }

                lastBalance.HoursFromBusinessDays += overtime.GetOvertimeFromWorkedDays();
                lastBalance.HoursFromHolidays += overtime.GetOvertimeFromHolidays();
                lastBalance.DaysFromHolidays += overtime.GetOvertimeDays();

                lastBalance.HoursFromBusinessDays -= overtime.HoursCollected;
                lastBalance.HoursFromHolidays -= overtime.HolidayHoursCollected;
                lastBalance.DaysFromHolidays -= overtime.DaysCollected;

                if (overtime.Date >= firstDayOfMonth)
                {
                    // UserOvertimeBalance is a struct, so each key keeps a copy of lastBalance and
                    // every day shows its running balance.
                    overtimesPreviousMonths.Add(overtime.Date.Date, lastBalance);
                }
            }

            // A negative days balance is reset to zero at the end of each month, so it is not
            // carried into the next. Hour balances are carried as they are.
            if (lastBalance.DaysFromHolidays < 0)
            {
                lastBalance.DaysFromHolidays = 0;
            }

            if (summary.Date > lastDayOfMonth)
            {
                break;
            }
        }

        return overtimesPreviousMonths;
    }

    public OvertimeTotalBalance GetTotalBalance(string userId, Guid companyId)
    {
        return GetTotalBalance(DateTime.Today, userId, companyId);
    }

    /// <summary>
    /// Balances are totals minus received, taken from the month of the given day. A month with no
    /// summary gives the totals of an empty model.
    /// </summary>
    private OvertimeTotalBalance GetTotalBalance(DateTime day, string userId, Guid companyId)
    {
        var summary = FindSummary(day.Year, day.Month, userId, companyId);
        var overtimeTotalBalance = new OvertimeTotalBalance
        {
            Summary = summary
        };
        var total = summary.GetTotal();

        overtimeTotalBalance.OvertimeToCollectByWorker = total.TotalFromWorkDays - total.ReceivedFromWorkDays;
        overtimeTotalBalance.WeekendHourBalance = total.TotalFromHoliday - total.ReceivedFromHoliday;
        overtimeTotalBalance.DaysToCollect = total.TotalDays - total.ReceivedDays;
        overtimeTotalBalance.Total = total;
        return overtimeTotalBalance;
    }

    /// <summary>
    /// Tuple items 1, 2, 4 and 5 of the description become the cell value, colour, received and
    /// left amounts. Item 3 is not used.
    /// </summary>
    private GetOvertimeBalanceResult GetOvertimeBalance(DateTime day, string userId, Guid companyId,
        string language)
    {
        day = day.Date;
        var overtime = GetOvertimeSummary(companyId, day, userId).FindOvertime(day);
        var data = overtime.GetDescription(language, _erpSystemSettings);

        return new GetOvertimeBalanceResult
        {
            Overtime = overtime,
            CellValue = data.Item1,
            CellColor = data.Item2,
            OvertimeReceived = data.Item4,
            OvertimeLeft = data.Item5
        };
    }

    /// <summary>
    /// Falls back to a new empty model for the month. The model is not added to the cache.
    /// </summary>
    private OvertimeSummaryCacheModel GetOvertimeSummary(Guid companyId, DateTime date, string userId)
    {
        var firstDayOfMonth = date.GetFirstDayOfMonth().Date;
        return _cacheManager.OvertimeCache.GetCache()
            .FirstOrDefault(c => c.Date == firstDayOfMonth && c.UserId == userId && c.CompanyId == companyId) ?? new OvertimeSummaryCacheModel(companyId, date, userId);
    }

    /// <summary>
    /// Users without this role are skipped by the automatic calculation.
    /// </summary>
    private bool UserAutoOvertimePermission(ApplicationUser user, Guid companyId)
    {
        const string role = AuthRoles.CanCalendarWorkTimeOvertimeAutoCalculate;

        return user.InRole(companyId, _userRepository.UserCache, role, true);
    }
}
