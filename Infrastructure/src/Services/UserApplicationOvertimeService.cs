/*
 * Keeps track of overtime balances built from accepted overtime applications and of the time and
 * days later paid off or collected from them. An accepted application becomes one balance record,
 * with its hours split into ordinary and holiday (night or past-norm) parts, after checks against
 * the owner's work scheme and calendar schedule. Pay-off and collect methods load the tracked
 * balances of the current billing period, ordered work-day first and then oldest, and change them
 * in place. New collect applications are added to the same context, and one unit-of-work save
 * writes everything. Report methods read without tracking and group balances and collects per
 * owner, billing period and month.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Application.Abstractions;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Exceptions;
using Application.Core.Helpers;
using Application.Core.Models;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Overtimes;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Application.Core.Solid.NightHours;
using CsvHelper;
using CsvHelper.Configuration;
using DevExtreme.AspNet.Data;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.UserApplications;
using lanreRex.Translate;
using MediatR;
using System.DirectoryServices.AccountManagement;
using System.Linq.Expressions;
using System.Net;
using Application.Core.Repositories.Calendar;
using Application.Core.Container;
using Application.CaDomain;
using Application.DomainExtensions;
using Application.Signalr;
using Domain.Overtimes;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Caching.Memory;
using Application.Core.Errors;

namespace Infrastructure.Services;

/// <summary>
/// All writes go through the shared context and are committed by unitOfWork.CompleteAsync, so
/// balances loaded with tracking in one method must be changed before that method's single save.
/// </summary>
internal sealed class UserApplicationOvertimeService : IUserApplicationOvertimeService
{
    /// <summary>
    /// Reports query this context with AsNoTracking, while pay-off and collect methods query with
    /// tracking so that changes made to balances in memory are written on the next save.
    /// </summary>
    private readonly IAppDbContext context;
    /// <summary>
    /// CompleteAsync commits the pending context changes. Some overloads also take an application
    /// id or a time together with a cache type.
    /// </summary>
    private readonly IUnitOfWork unitOfWork;
    private readonly ICalendarDayService calendarDayService;
    private readonly IApplicationUserRepository applicationUserRepository;
    private readonly IUserApplicationRepository userApplicationRepository;
    private readonly IUserRepository userRepository;
    private readonly IOvertimeManager overtimeManager;
    /// <summary>
    /// Supplies the company night-hours configuration used by the summary report.
    /// </summary>
    private readonly INightHoursManager nightHoursManager;

    /// <summary>
    /// Source of the company user list for the all-users report and of single users for the summary
    /// report.
    /// </summary>
    private readonly ICache cache;
    /// <summary>
    /// Receives progress messages while the all-users report walks through users.
    /// </summary>
    private readonly IAppHubService hubService;
    /// <summary>
    /// Its UserId decides whether progress is pushed and who receives it.
    /// </summary>
    private readonly ICurrentUserService currentUserService;

    private readonly IWorkTimeRepository workTimeRepository;
    
    /// <summary>
    /// Cached per-company night-hours settings read by CalculateHolidayTime. A missing company
    /// entry falls back to the default model.
    /// </summary>
    private readonly ICacheService<Company, NightHoursConfigurationCacheModel> nightHoursConfigurationCache;
    
    private readonly ILogger<UserApplicationOvertimeService> logger;

    /// <summary>
    /// Public failure text, shared by the time and day collect paths when another collect
    /// application already covers the requested time.
    /// </summary>
    public const string SomeOvertimeCollectApplicationExistInRequestedTimeRange =
        "Some overtime collect application exist in requested time range";

    /// <summary>
    /// Failure text used whenever no billing period can be worked out for the user.
    /// </summary>
    public const string UserDoesNotContainWorkSchemeData = "User does not contain work scheme data";
    /// <summary>
    /// Failure text for a collect whose start falls outside the billing period that contains today.
    /// </summary>
    public const string CannotCollectOvertimeOutsideActualBillingPeriod = "Cannot collect overtime outside actual billing period";
    /// <summary>
    /// Failure text for a request larger than the owner or manager balance available in the current
    /// period.
    /// </summary>
    public const string TheBalanceIsTooSmallToCollectThisAmountForOvertime = "The balance is too small to collect this amount for overtime";

    /// <summary>
    /// Only stores the injected dependencies. None of them is checked for null here.
    /// </summary>
    public UserApplicationOvertimeService(IAppDbContext context, IUnitOfWork unitOfWork, ICalendarDayService calendarDayService,
        IApplicationUserRepository applicationUserRepository, IUserApplicationRepository userApplicationRepository,
        IUserRepository userRepository, IOvertimeManager overtimeManager, INightHoursManager nightHoursManager,
        ICache cache, IAppHubService hubService, ICurrentUserService currentUserService, IWorkTimeRepository workTimeRepository,
        ICacheService<Company, NightHoursConfigurationCacheModel> nightHoursConfigurationCache, ILogger<UserApplicationOvertimeService> logger)
    {
        this.context = context;
        this.unitOfWork = unitOfWork;
        this.calendarDayService = calendarDayService;
        this.applicationUserRepository = applicationUserRepository;
        this.userApplicationRepository = userApplicationRepository;
        this.userRepository = userRepository;
        this.overtimeManager = overtimeManager;
        this.nightHoursManager = nightHoursManager;
        this.cache = cache;
        this.hubService = hubService;
        this.currentUserService = currentUserService;
        this.workTimeRepository = workTimeRepository;
        this.nightHoursConfigurationCache = nightHoursConfigurationCache;
        this.logger = logger;
    }

    /// <summary>
    /// The same schedule checks as CreateBalanceAsync, but nothing is written. A failure carries a
    /// message and status, and exceptions are turned into failed results.
    /// </summary>
    public async Task<Result> ValidateBalanceCreationAsync(Guid companyId, string ownerId, DateTime startTime, DateTime endTime,
        CancellationToken cancellationToken = default)
    {
        // Any exception, including one from the repository or the database, is turned into a
        // failed Result that has only the exception message and no status code.
        try
        {
            // The work scheme is looked up for the request's start date. Without it no schedule
            // rules apply, so the request is rejected before any calendar lookup.
            var workScheme = applicationUserRepository.GetWorkScheme(companyId, ownerId, DateOnly.FromDateTime(startTime));
            if (workScheme == null)
            {
                return Result.Failure("Użytkownik nie posiada skonfigurowanego schematu czasu pracy", HttpStatusCode.BadRequest);
            }

            // The previous day is loaded as well, because a shift that started yesterday can still
            // be running at the request's start.
            var previousDateSchedule = await calendarDayService.Get(startTime.AddDays(-1), ownerId, companyId);
            var schedule = await calendarDayService.Get(startTime, ownerId, companyId);

            // Matched only by owner and calendar start date, not by company or status, so any
            // existing balance for that owner on that date counts.
            var dayOvertimeBalanceExists = await context.UserApplicationOvertimeBalances
                .AnyAsync(x => x.UserApplication.StartDate.Date == startTime.Date && x.UserApplication.OwnerId == ownerId,
                    cancellationToken);

            // The previous day's schedule ending after the start means a shift running past
            // midnight overlaps the request.
            if (previousDateSchedule?.ScheduleEnd > startTime)
            {
                return Result.Failure("Godziny na wniosku nie mogą nachodzić na godziny harmonogramu", HttpStatusCode.BadRequest);
            }

            // Example of the overlap test below: schedule 08:00–16:00 and request 16:00–18:00 only
            // touch, so they pass; a request of 15:00–17:00 is rejected.
            var isDayOff = false;
            // A missing schedule counts as a day off, and only one accepted overtime request is
            // allowed on such a day.
            if (schedule == null || schedule.ScheduleIsHoliday || schedule.ScheduleIsSunday || schedule.ScheduleIsDayOff)
            {
                isDayOff = true;
            }
            else if (schedule.ScheduleStart != null &&
                     schedule.ScheduleEnd != null &&
                     schedule.ScheduleStart < endTime &&
                     startTime < schedule.ScheduleEnd)
            {
                return Result.Failure("Godziny na wniosku nie mogą nachodzić na godziny harmonogramu", HttpStatusCode.BadRequest);
            }

            // On a scheduled work day several balances may exist for one date, so an existing
            // balance matters only when the day counts as a day off.
            if (dayOvertimeBalanceExists && isDayOff)
            {
                return Result.Failure("Wniosek o nadgodziny został zaakceptowany już tego dnia. (W przypadku dni wolnych można utworzyć tylko jeden wniosek o nadgodziny)", HttpStatusCode.BadRequest);
            }

            // Nothing is written on success; CreateBalanceAsync repeats these checks when the
            // balance is actually created.
            return Result.Success();
        }
        catch (Exception e)
        {
            // The failure carries no HttpStatusCode, unlike the rule failures above.
            return Result.Failure(e.Message);
        }
    }

    /// <summary>
    /// Creates a single balance record for an accepted overtime application and saves it. A day off
    /// or missing schedule gives 1 day with the split holiday/workday time. A holiday or Sunday
    /// gives 1 day with all time as holiday. A work day gives 0 days, and its hours must not
    /// overlap the schedule.
    /// </summary>
    public async Task<Result> CreateBalanceAsync(UserApplication application, CancellationToken cancellationToken = default)
    {
        // Failures from the rules below come back with BadRequest. Exceptions, including errors on
        // save, become failures that have only a message.
        try
        {
            var companyId = application.CompanyId;

            // HasTime guarantees that StartTime and EndTime have values, which the null-forgiving
            // reads below depend on.
            if (!application.HasTime())
            {
                return Result.Failure("Wniosek nie zawiera danych o czasie trwania nadgodzin", HttpStatusCode.BadRequest);
            }

            var applicationStartTime = application.StartTime!.Value;
            var applicationEndTime = application.EndTime!.Value;
            // The total comes from GetWorkTime(true), while holidayTime below is computed from the
            // raw start and end times.
            var timeFromApplication = application.GetWorkTime(true)!.Value;
            
            // The scheme is looked up by the start date, so an overtime running past midnight uses
            // the scheme of the day it began.
            var workScheme = applicationUserRepository.GetWorkScheme(companyId, application.OwnerId, DateOnly.FromDateTime(applicationStartTime));
            if (workScheme == null)
            {
                return Result.Failure("Użytkownik nie posiada skonfigurowanego schematu czasu pracy", HttpStatusCode.BadRequest);
            }
            
            var previousDateSchedule = await calendarDayService.Get(applicationStartTime.AddDays(-1), application.OwnerId, companyId);
            var schedule = await calendarDayService.Get(applicationStartTime, application.OwnerId, companyId);

            // Holiday time is capped at EndTime minus StartTime, so it never exceeds the span of
            // the request.
            var holidayTime = CalculateHolidayTime(workScheme, applicationStartTime, applicationEndTime, companyId);
            // Example: 10h requested with 3h of holiday time leaves 7h of ordinary time.
            var toCollectTime = timeFromApplication - holidayTime;

            // Same lookup as in ValidateBalanceCreationAsync: any balance of this owner whose
            // application starts on the same calendar date.
            var dayBeforeOvertimeBalanceExists = await context.UserApplicationOvertimeBalances
                .AnyAsync(x => x.UserApplication.StartDate.Date == applicationStartTime.Date && x.UserApplication.OwnerId == application.OwnerId,
                    cancellationToken);

            // A previous-day shift still running at the start means overlap. This check comes
            // before the branch on today's schedule, so it also applies on days off.
            if (previousDateSchedule?.ScheduleEnd > applicationStartTime)
            {
                return Result.Failure("Godziny na wniosku nie mogą nachodzić na godziny harmonogramu", HttpStatusCode.BadRequest);
            }
            
            // The daily norm is stored on the balance together with the split times.
            var dailyNorm = workScheme.DailyNorm.ToTimeSpan();
            UserApplicationOvertimeBalance newOvertimeBalance;
            
            // A missing calendar entry is handled exactly like ScheduleIsDayOff below. Both grant
            // one day and use the same argument order.
            if (schedule == null)
            {
                // On a day off the argument order is swapped compared with the work-day branch, so
                // the holiday part and the remaining part go into the opposite positions.
                newOvertimeBalance = UserApplicationOvertimeBalance.Create(application.Id, 1, holidayTime, toCollectTime, true, dailyNorm);
            }
            else if (schedule.ScheduleIsHoliday || schedule.ScheduleIsSunday)
            {
                // On a holiday or Sunday the whole time goes into the fourth argument and the
                // third is zero. Example: 10h with 3h holiday time gives zero and 10h.
                newOvertimeBalance = UserApplicationOvertimeBalance.Create(application.Id, 1, TimeSpan.Zero, toCollectTime + holidayTime, false, dailyNorm);
            }
            else if (schedule.ScheduleIsDayOff)
            {
                // Same call as the missing-schedule branch, so a day off and an unscheduled day
                // give identical balances.
                newOvertimeBalance = UserApplicationOvertimeBalance.Create(application.Id, 1, holidayTime, toCollectTime, true, dailyNorm);
            }
            else
            {
                // Half-open overlap test between the scheduled hours and the requested hours. It
                // is skipped when either schedule bound is missing.
                if (schedule.ScheduleStart != null && 
                    schedule.ScheduleEnd != null && 
                    schedule.ScheduleStart < applicationEndTime &&
                    applicationStartTime < schedule.ScheduleEnd) 
                {               
                    return Result.Failure("Godziny na wniosku nie mogą nachodzić na godziny harmonogramu", HttpStatusCode.BadRequest);
                }
                // On a work day no day is granted: ordinary time goes third and holiday time
                // fourth, with the flag false.
                newOvertimeBalance = UserApplicationOvertimeBalance.Create(application.Id, 0, toCollectTime, holidayTime, false, dailyNorm);
            }
            
            // Only day-granting balances (days off, holidays) are limited to one per date; several
            // work-day balances on the same date are allowed.
            if (dayBeforeOvertimeBalanceExists && newOvertimeBalance.DaysFromUserApplication == 1)
            {
                return Result.Failure("Wniosek o nadgodziny został zaakceptowany już tego dnia. (W przypadku dni wolnych można zaakceptować tylko jeden wniosek o nadgodziny)", HttpStatusCode.BadRequest);
            }
            
            // Nothing has been written before this line, so every earlier failure leaves the
            // database unchanged.
            context.UserApplicationOvertimeBalances.Add(newOvertimeBalance);
            
            // Saved immediately, so each call in the batch method below commits on its own and one
            // failure does not undo earlier balances.
            await unitOfWork.CompleteAsync(application.Id, CacheType.UserApplicationCache);
            return Result.Success();
        }
        catch (Exception e)
        {
            return Result.Failure(e.Message);
        }
    }

    /// <summary>
    /// Builds balances for accepted overtime applications from the last year that have no balance
    /// yet, counting only those in the owner's current billing period. Per-application failures are
    /// gathered, but the call still reports success.
    /// </summary>
    public async Task<Result> CalculateBalanceForActualBillingPeriodAsync(Guid companyId, DateOnly today,
        CancellationToken cancellationToken = default)
    {
        // Starts as an empty failure that collects per-application errors. Its Succeeded flag is
        // overwritten at the end.
        var failedResult = Result.Failure(Array.Empty<string>());
        
        // The first configuration of the company with the overtime switch on supplies the id of
        // the overtime application type.
        var overtimeConfig = await context.WorkTimeConfigurations
            .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.OvertimeApplicationSwitch, cancellationToken: cancellationToken);
        // Either no enabled configuration or no selected application type: nothing can be matched,
        // so this is a real failure.
        if (overtimeConfig?.OvertimeApplicationId is null)
        {
            failedResult.AddError("No overtime application selected", HttpStatusCode.BadRequest);
            return failedResult;
        }
        
        // Applications that started more than one year before today are never looked at, even if
        // they lack a balance.
        var previousYearDate = today.AddYears(-1).ToDateTime();

        // Loaded without tracking. CreateBalanceAsync only reads each application and adds a new
        // balance by its id. Filtering on a missing ApplicationOvertimeBalance keeps already
        // processed applications out.
        var overtimeApplications = await context.UserApplications
            .AsNoTracking()
            .Where(x => x.CompanyId == companyId && 
                        x.ApplicationOvertimeBalance == null && 
                        x.ApplicationId == overtimeConfig.OvertimeApplicationId.Value &&
                        x.Status == ApplicationStatus.Zaakceptowany &&
                        x.StartDate >= previousYearDate)
            .ToListAsync(cancellationToken);

        // A null value stores an owner for whom no billing period could be worked out, so those
        // applications are skipped.
        var actualBillingPeriods = new Dictionary<string, (DateOnly, DateOnly)?>();
        foreach (var overtimeApplication in overtimeApplications)
        {
            // The billing period is cached per owner. The argument is evaluated on every pass,
            // even when the owner is already cached.
            var actualBillingPeriod = actualBillingPeriods.GetOrAdd(overtimeApplication.OwnerId,
                applicationUserRepository.CalculateBillingPeriodDates(companyId, overtimeApplication.OwnerId, today));
        
            if (actualBillingPeriod is null)
            {
                continue;
            }

            var (actualStartDate, actualEndDate) = actualBillingPeriod.Value;
            // Only the start date is compared. An application that starts on the period's last day
            // is included even if it ends after the period.
            var applicationStartDate = DateOnly.FromDateTime(overtimeApplication.StartDate);
            // The period end is exclusive.
            if (applicationStartDate >= actualStartDate && applicationStartDate < actualEndDate)
            {
                // Awaited one at a time. Each call runs its own schedule checks and save, and a
                // rejected application only adds its errors here.
                var balanceResult = await CreateBalanceAsync(overtimeApplication, cancellationToken);
                if (balanceResult.Failed)
                {
                    failedResult.AddErrors(balanceResult.Errors);
                }
            }
        }
        
        // The errors gathered in the loop stay on the returned result alongside Succeeded = true.
        failedResult.Succeeded = true;
        return failedResult;
    }

    /// <summary>
    /// Selects balances whose application starts within the inclusive date range and collects whose
    /// collecting application starts in it. One brief per owner who has at least one balance;
    /// owners with only collects get no entry.
    /// </summary>
    public async Task<Dictionary<string, UserApplicationOvertimePeriodBrief>> GetOvertimeBetweenDatesReport(Guid companyId, DateOnly startDate,
        DateOnly endDate, IEnumerable<string> userIds = null, CancellationToken cancellationToken = default)
    {
        var balancesQuery = context.UserApplicationOvertimeBalances
            .AsNoTracking()
            .Include(x => x.UserApplication)
            .Where(x => x.UserApplication.CompanyId == companyId && x.UserApplication.StartDate >= startDate.ToDateTime() && x.UserApplication.StartDate <= endDate.ToDateTime());
        
        var collectsQuery = context.UserApplicationOvertimeCollects
            .AsNoTracking()
            .Include(x => x.CollectingUserApplication)
            .Where(x => x.CollectingUserApplication.CompanyId == companyId && x.CollectingUserApplication.StartDate >= startDate.ToDateTime() && x.CollectingUserApplication.StartDate <= endDate.ToDateTime());

        // A null filter keeps all users, while an empty sequence matches nobody and yields an
        // empty dictionary.
        if (userIds != null)
        {
            balancesQuery = balancesQuery.Where(x => userIds.Contains(x.UserApplication.OwnerId));
            collectsQuery = collectsQuery.Where(x => userIds.Contains(x.CollectingUserApplication.OwnerId));
        }

        // Collects are read in full before grouping the balances, and every owner's CreateBrief
        // receives the complete list for all selected users.
        var collects = await collectsQuery
            .ToListAsync(cancellationToken);

        // Keys are owner ids. Each group is turned into its brief with the requested bounds.
        return await balancesQuery
            .GroupBy(x => x.UserApplication.OwnerId)
            .ToDictionaryAsync(x => x.Key, 
                x => x.CreateBrief(startDate, endDate, collects), cancellationToken);
    }

    /// <summary>
    /// Like the basic report, but balances carry their collects and collecting applications, and
    /// collects are grouped per owner before being handed to each brief.
    /// </summary>
    public async Task<Dictionary<string, UserApplicationOvertimePeriodBriefExtended>> GetOvertimeBetweenDatesExtendedReport(Guid companyId, DateOnly startDate,
        DateOnly endDate, IEnumerable<string> userIds = null, CancellationToken cancellationToken = default)
    {
        var balancesQuery = context.UserApplicationOvertimeBalances
            .AsNoTracking()
            .Include(x => x.UserApplication)
            .Include(x => x.Collects).ThenInclude(x => x.CollectingUserApplication)
            .Where(x => x.UserApplication.CompanyId == companyId && x.UserApplication.StartDate >= startDate.ToDateTime() && x.UserApplication.StartDate <= endDate.ToDateTime());
        
        var collectsQuery = context.UserApplicationOvertimeCollects
            .AsNoTracking()
            .Include(x => x.CollectingUserApplication)
            .Include(x => x.UserApplicationOvertimeBalance).ThenInclude(x => x.UserApplication)
            .Where(x => x.CollectingUserApplication.CompanyId == companyId && x.CollectingUserApplication.StartDate >= startDate.ToDateTime() && x.CollectingUserApplication.StartDate <= endDate.ToDateTime());

        if (userIds != null)
        {
            balancesQuery = balancesQuery.Where(x => userIds.Contains(x.UserApplication.OwnerId));
            collectsQuery = collectsQuery.Where(x => userIds.Contains(x.CollectingUserApplication.OwnerId));
        }

        // Grouped by the collecting owner. An owner without collects gets an empty list through
        // GetValueOrDefault below.
        var collects = await collectsQuery
            .GroupBy(x => x.CollectingUserApplication.OwnerId)
            .ToDictionaryAsync(x => x.Key, x => x.ToList(), cancellationToken);

        return await balancesQuery
            .GroupBy(x => x.UserApplication.OwnerId)
            .ToDictionaryAsync(x => x.Key, 
                x => x.CreateExtendedBrief(startDate, endDate, collects.GetValueOrDefault(x.Key, [])), cancellationToken);
    }
    
    /// <summary>
    /// Single-user variant with the same filters. It always returns a brief, built from empty lists
    /// when nothing matches.
    /// </summary>
    public async Task<UserApplicationOvertimePeriodBriefExtended> GetOvertimeBetweenDatesExtendedReport(Guid companyId, DateOnly startDate,
        DateOnly endDate, string userId, CancellationToken cancellationToken = default)
    {
        var collects = await context.UserApplicationOvertimeCollects
            .AsNoTracking()
            .Include(x => x.CollectingUserApplication)
            .Include(x => x.UserApplicationOvertimeBalance).ThenInclude(x => x.UserApplication)
            .Where(x => x.CollectingUserApplication.CompanyId == companyId && x.CollectingUserApplication.StartDate >= startDate.ToDateTime() && x.CollectingUserApplication.StartDate <= endDate.ToDateTime() && x.CollectingUserApplication.OwnerId == userId)
            .ToListAsync(cancellationToken);

        var balances = await context.UserApplicationOvertimeBalances
            .AsNoTracking()
            .Include(x => x.UserApplication)
            .Include(x => x.Collects).ThenInclude(x => x.CollectingUserApplication)
            .Where(x => x.UserApplication.CompanyId == companyId && x.UserApplication.StartDate >= startDate.ToDateTime() && x.UserApplication.StartDate <= endDate.ToDateTime() && x.UserApplication.OwnerId == userId)
            .ToListAsync(cancellationToken);

        // Both lists are already limited to this user, so no grouping is needed.
        return balances.CreateExtendedBrief(startDate, endDate, collects);
    }
    
    /// <summary>
    /// For each cached company user with billing periods in the range, builds one summary per
    /// billing period and one per calendar month, each with balances, collects and worked-time
    /// statistics. Progress is pushed over the hub as users are processed.
    /// </summary>
    public async Task<List<UserApplicationOvertimeMonthlyPeriodicalBriefNamed>> GetOvertimeBetweenDatesExtendedReportAllUsers(Guid companyId, DateOnly startDate,
        DateOnly endDate, List<string> userIdsToFilter = null, CancellationToken cancellationToken = default)
    {
        // Local date, used only for the containsToday flags of periods and months.
        var today = DateTime.Today;
        
        var collectsQuery = context.UserApplicationOvertimeCollects
            .AsNoTracking()
            .Include(x => x.CollectingUserApplication)
            .Include(x => x.UserApplicationOvertimeBalance).ThenInclude(x => x.UserApplication)
            .Where(x =>
                x.CollectingUserApplication.CompanyId == companyId &&
                x.CollectingUserApplication.StartDate >= startDate.ToDateTime() &&
                x.CollectingUserApplication.StartDate <= endDate.ToDateTime());
        
        var balancesQuery = context.UserApplicationOvertimeBalances
            .AsNoTracking()
            .Include(x => x.UserApplication)
            .Include(x => x.Collects).ThenInclude(x => x.CollectingUserApplication)
            .Where(x =>
                x.UserApplication.CompanyId == companyId &&
                x.UserApplication.StartDate >= startDate.ToDateTime() &&
                x.UserApplication.StartDate <= endDate.ToDateTime());



        // Unlike the two reports above, an empty filter list here means no filtering.
        if (userIdsToFilter != null && userIdsToFilter.Count > 0)
        {
            collectsQuery = collectsQuery
                .Where(x => userIdsToFilter.Contains(x.CollectingUserApplication.OwnerId));
            
            balancesQuery = balancesQuery
                .Where(x => userIdsToFilter.Contains(x.UserApplication.OwnerId));
        }
        
        // Both queries are run once and grouped by owner, so the per-user loop below works only in
        // memory apart from the stats and norm lookups.
        var collectsGroups = await collectsQuery
            .GroupBy(x => x.CollectingUserApplication.OwnerId)
            .ToDictionaryAsync(x => x.Key, x => x.ToList(), cancellationToken);

        var balancesGroups = await balancesQuery
            .GroupBy(x => x.UserApplication.OwnerId)
            .ToDictionaryAsync(x => x.Key, x => x.ToList(), cancellationToken);
        

        
        // The user list decides who appears in the result, so users with no balances still get a
        // brief if they have billing periods.
        var users = cache.GetUsersByCompany(companyId, false);
        
        if (userIdsToFilter?.Count > 0)
        {
            users = users
                .Where(x => userIdsToFilter.Contains(x.Id))
                .ToList();
        }

        // Progress is pushed only when a current user is known to receive it.
        var sendProgress = !string.IsNullOrEmpty(currentUserService.UserId);
        if (sendProgress)
        {
            // The first message reports zero of the total before any user is processed.
            await hubService.SendProgress(0, users.Count, "overtime-period-month-brief", currentUserService.UserId);
        }
        
        var result = new List<UserApplicationOvertimeMonthlyPeriodicalBriefNamed>(users.Count);
        
        // An index loop is used because the progress messages send index + 1.
        for (var index = 0; index < users.Count; index++)
        {
            var user = users[index];
            
            var balances = balancesGroups.GetValueOrDefault(user.Id, []);
            var collects = collectsGroups.GetValueOrDefault(user.Id, []);
            
            
            // One statistics query per user over the whole range. Periods and months below are
            // aggregated from it in memory.
            var timeStats = await workTimeRepository.GetUserBetweenDatesStats(companyId, user.Id, startDate, endDate);

            if (sendProgress)
            {
                // Progress is sent before the billing-period check, so users skipped below still
                // count as processed.
                await hubService.SendProgress(index + 1, users.Count, "overtime-period-month-brief", currentUserService.UserId);
            }

            // Each tuple is a period start and an exclusive end, as the AddDays(-1) below shows.
            var billingPeriods =
                applicationUserRepository.CalculateUserBillingPeriods(companyId, user.Id, startDate, endDate).ToArray();
            
            // Users without billing periods, meaning no work scheme, are left out of the result.
            if (billingPeriods.Length == 0)
            {
                continue;
            }

            var brief = new UserApplicationOvertimeMonthlyPeriodicalBriefNamed(user.Id, user.DisplayName);

            // minDate takes the first period's start and maxDate the last period's end, in the
            // order the repository returns the periods.
            DateOnly? minDate = null, maxDate = null;

            var normsStartDate = billingPeriods.Min(x => x.Item1);
            // Billing period ends are exclusive, so the last day covered is one day before the
            // end.
            var normsEndDate = billingPeriods.Max(x => x.Item2.AddDays(-1));
            // Norms are loaded once per user for every month the periods touch, then reused for
            // both the period and the monthly sums.
            var monthNorms = await GerMonthNormFromScheme(companyId, normsStartDate, normsEndDate, user);
            
            foreach (var billingPeriodsDates in billingPeriods)
            {
                minDate ??= billingPeriodsDates.Item1;
                
                maxDate = billingPeriodsDates.Item2;

                // Month norms are keyed by the first day of the month and added up for the months
                // starting within the period.
                var totalSchedule = monthNorms
                    .Where(x => x.Item1 >= billingPeriodsDates.Item1 && x.Item1 <= billingPeriodsDates.Item2)
                    .Aggregate(TimeSpan.Zero, (acc, val) => acc + val.Item2); 
                
                // Both bounds are inclusive here, so a balance starting exactly on a period end
                // date is matched by this period.
                var periodBalances = balances
                    .Where(x =>
                        x.UserApplication.StartDate >= billingPeriodsDates.Item1.ToDateTime() &&
                        x.UserApplication.StartDate <= billingPeriodsDates.Item2.ToDateTime());

                var periodCollects = collects
                    .Where(x =>
                        x.CollectingUserApplication.StartDate >= billingPeriodsDates.Item1.ToDateTime() &&
                        x.CollectingUserApplication.StartDate <= billingPeriodsDates.Item2.ToDateTime());

                // The with-expression copies the aggregated stats and replaces only the scheduled
                // time with the norm sum.
                var timeStat = timeStats.AggregateByDates(billingPeriodsDates.Item1, billingPeriodsDates.Item2) with
                {
                    TotalScheduledTime = totalSchedule
                };
                
                // Set on the period brief only when today's date lies between the period bounds,
                // both inclusive.
                var containsToday = today.ToDateOnly() >= billingPeriodsDates.Item1 && today.ToDateOnly() <= billingPeriodsDates.Item2;
                
                brief.Period.Add(
                    periodBalances.CreateBrief(billingPeriodsDates.Item1, billingPeriodsDates.Item2, periodCollects, timeStat, containsToday
                    ));
            }
            
            if (minDate != null)
            {
                // The monthly breakdown covers from the first period start to the day before the
                // last period end.
                var datesRange = minDate.Value.EachMonthRange(maxDate!.Value.AddDays(-1));

                foreach (var (monthDateFrom, monthDateTo) in datesRange)
                {
                    // When no norm starts on this month's first date, FirstOrDefault returns the
                    // default tuple of a default date and zero time.
                    var monthNorm = monthNorms.FirstOrDefault(x => x.Item1 == monthDateFrom);

                    // The month bounds come from EachMonthRange, and each month is filtered with
                    // both bounds inclusive.
                    var balancesForMonthlyPeriod = balances
                        .Where(x =>
                            x.UserApplication.StartDate >= monthDateFrom.ToDateTime() &&
                            x.UserApplication.StartDate <= monthDateTo.ToDateTime());

                    var collectsForMonthlyPeriod = collects
                        .Where(x =>
                            x.CollectingUserApplication.StartDate >= monthDateFrom.ToDateTime() &&
                            x.CollectingUserApplication.StartDate <= monthDateTo.ToDateTime());

                    // Without an override below, the scheduled time is the one aggregated from the
                    // worked-time statistics.
                    var timeStat = timeStats.AggregateByDates(monthDateFrom, monthDateTo);
                    
                    // A default tuple means no norm was found for that month; the scheduled time
                    // from the stats is then kept.
                    if (monthNorm.Item1 != default || monthNorm.Item2 != TimeSpan.Zero)
                    {
                        timeStat = timeStat with
                        {
                            TotalScheduledTime = monthNorm.Item2
                        };
                    }
                    
                    // Marks the month that contains today's local date.
                    var containsToday = today.ToDateOnly() >= monthDateFrom && today.ToDateOnly() <= monthDateTo;

                    brief.Monthly.Add(
                        balancesForMonthlyPeriod.CreateBrief(monthDateFrom, monthDateTo, collectsForMonthlyPeriod, timeStat, containsToday));
                }
            }
            // A user is added once, with every period and month built above.
            result.Add(brief);
        }
        
        return result;
    }

    /// <summary>
    /// Planned hours for each month from dateFrom to dateTo, keyed by that month's date.
    /// </summary>
    private async Task<List<(DateOnly, TimeSpan)>> GerMonthNormFromScheme(Guid companyId, DateOnly dateFrom, DateOnly dateTo, ApplicationUser user)
    {
        // Each entry pairs the date yielded by EachMonth with that month's planned hours.
        var result = new List<(DateOnly, TimeSpan)>();
        
        // One repository call per month, awaited one after another.
        foreach (var date in dateFrom.EachMonth(dateTo))
        {
            var workSchemeDetails = await applicationUserRepository.GetUserWorkSchemeInformation(companyId, user.Id, date.ToDateTime());
            // The planned hours arrive as ticks and are turned into a TimeSpan.
            result.Add((date, workSchemeDetails.PlannedHoursToWorkTicksFromMonth.TicksToTimeSpan()));
        }

        return result;
    }
    
    /// <summary>
    /// For each owner, adds up the raw EndTime minus StartTime of applications that have a balance
    /// and start within the inclusive date range. Owners without such applications are left out,
    /// and no holiday split or norm is applied.
    /// </summary>
    public async Task<List<UserApplicationOvertimeHours>> GetUsersOvertimesHoursAsync(Guid companyId, DateOnly startDate, DateOnly endDate, CancellationToken cancellationToken = default)
    {
        return await context.UserApplications
            .AsNoTracking()
            .Where(x => x.CompanyId == companyId && 
                        x.ApplicationOvertimeBalance != null && 
                        x.StartTime != null && x.EndTime != null &&
                        startDate.ToDateTime() <= x.StartDate && endDate.ToDateTime() >= x.StartDate)
            .GroupBy(x => x.OwnerId)
            .Select(x => new UserApplicationOvertimeHours(x.Key, x.Aggregate(TimeSpan.Zero, (acc, val) => acc + (val.EndTime!.Value - val.StartTime!.Value))))
            .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Returns null when either the requested or today's billing period cannot be worked out. The
    /// brief marks whether the date is in the current period.
    /// </summary>
    public async Task<UserApplicationOvertimePeriodBrief> GetBalancePeriodBriefForDateAsync(Guid companyId, string ownerId, DateTime date, CancellationToken cancellationToken = default)
    {
        // The time of day is dropped, so only the calendar date selects the period.
        var dateOnly = DateOnly.FromDateTime(date);
        
        var billingPeriodDates = applicationUserRepository.CalculateBillingPeriodDates(companyId, ownerId, dateOnly);
        // Today's period is computed only to compare it with the requested one. When it is
        // missing, the method also returns null.
        var actualPeriodDates = applicationUserRepository.CalculateBillingPeriodDates(companyId, ownerId, DateOnly.FromDateTime(DateTime.Today));
        
        if (billingPeriodDates is null || actualPeriodDates is null)
        {
            return null;
        }

        var (startDate, endDate) = billingPeriodDates.Value;
        
        // Read only for AlwaysAsOwner, which the brief uses.
        var overtimeConfiguration = await overtimeManager.TryGetOvertimeConfig(companyId);

        // Only applications that start on or after the period start and end before the exclusive
        // period end are counted, so an overtime that ends exactly at the period boundary is left
        // out.
        var overtimeBalances = await context.UserApplicationOvertimeBalances
            .AsNoTracking()
            .Include(x => x.Collects)
            .Where(x => x.UserApplication.StartDate >= startDate.ToDateTime() &&
                        x.UserApplication.EndDate < endDate.ToDateTime() &&
                        x.UserApplication.OwnerId == ownerId && 
                        x.UserApplication.CompanyId == companyId)
            .ToListAsync(cancellationToken);
        
        // Collects are filtered by their collecting application with the same bounds, independent
        // of which balance they draw from.
        var collects = await context.UserApplicationOvertimeCollects
            .AsNoTracking()
            .Where(x => x.CollectingUserApplication.StartDate >= startDate.ToDateTime() &&
                        x.CollectingUserApplication.EndDate < endDate.ToDateTime() &&
                        x.CollectingUserApplication.OwnerId == ownerId && 
                        x.CollectingUserApplication.CompanyId == companyId)
            .ToListAsync(cancellationToken);
        
        // The nullable tuples compare by value, so the brief is marked current only when both
        // period start and end match.
        return overtimeBalances.CreateBrief(startDate, endDate, collects, actualPeriodDates == billingPeriodDates,
            overtimeConfiguration.AlwaysAsOwner);
    }

    /// <summary>
    /// Pays the whole amount still payable in the period of the given date. PayOffOvertimeAsync
    /// works out the same period again and re-checks the amount.
    /// </summary>
    public async Task<Result> PayOffBillingPeriodAsync(Guid companyId, DateOnly date, string ownerId, bool skipLockedHolidayTime, CancellationToken cancellationToken = default)
    {
        var balance = await GetBalancePeriodBriefForDateAsync(companyId, ownerId, date.ToDateTime(), cancellationToken);
        return balance == null ? 
            Result.Failure(UserDoesNotContainWorkSchemeData, HttpStatusCode.BadRequest) : 
            await PayOffOvertimeAsync(companyId, date, balance.TotalTimeToPay, ownerId, skipLockedHolidayTime, cancellationToken);
    }

    /// <summary>
    /// Pays time from balances in the period for the given date, taking work-day balances (0 days)
    /// first and then the oldest. It stops when a balance reports the remaining amount as paid.
    /// </summary>
    public async Task<Result> PayOffOvertimeAsync(Guid companyId, DateOnly date, TimeSpan timeToPay, string ownerId, bool skipLockedHolidayTime, CancellationToken cancellationToken = default)
    {
        try
        {
            // The period is worked out from the given date, not from today, so past periods can be
            // paid off.
            var billingPeriodDates = applicationUserRepository.CalculateBillingPeriodDates(companyId, ownerId, date);
            if (billingPeriodDates is null)
            {
                return Result.Failure(UserDoesNotContainWorkSchemeData, HttpStatusCode.BadRequest);
            }

            var (startDate, endDate) = billingPeriodDates.Value;

            // Loaded with tracking so that the changes TryPayTimeFromUserApplication makes are
            // saved below. Sorting by DaysFromUserApplication puts balances with zero days first.
            var balances = await context.UserApplicationOvertimeBalances
                .Include(x => x.Collects)
                .Where(x => x.UserApplication.StartDate >= startDate.ToDateTime() &&
                            x.UserApplication.EndDate < endDate.ToDateTime() &&
                            x.UserApplication.OwnerId == ownerId &&
                            x.UserApplication.CompanyId == companyId)
                .OrderBy(x => x.DaysFromUserApplication)
                .ThenBy(x => x.UserApplication.StartDate)
                .ToListAsync(cancellationToken);

            // The whole amount must be available up front, so nothing is paid in part.
            if (balances.CreateBrief(startDate, endDate, []).TotalTimeToPay < timeToPay)
            {
                return Result.Failure("The balance is too small to pay this amount for overtime", HttpStatusCode.BadRequest);
            }
            
            foreach (var balance in balances)
            {
                // Example: 5h to pay, the first balance pays 3h and returns false, leaving 2h for
                // the next. The balance that can cover the rest returns true and the loop stops.
                if (balance.TryPayTimeFromUserApplication(timeToPay, skipLockedHolidayTime, out var timePayed, out var timePayedFromHoliday))
                {
                    break;
                }
                
                timeToPay -= timePayed + timePayedFromHoliday;
            }

            // All balances changed in the loop are saved together, or nothing is saved if an
            // exception occurs.
            await unitOfWork.CompleteAsync(cancellationToken);
            return Result.Success();
        }
        catch (Exception e)
        {
            // Logged before being turned into a failed result that has only the message.
            logger.LogError(e, e.Message);
            return Result.Failure(e.Message);
        }
    }

    /// <summary>
    /// Collects hours from the current period's balances into new hour or holiday-hour collect
    /// applications. The checks run in order: the range, the configuration, existing collects, the
    /// billing period, then the schedule and the available balance. CollectTimeAsync then splits
    /// the time, and the applications' times are set before one save.
    /// </summary>
    public async Task<Result> CollectOvertimeAsync(Guid companyId, ApplicationOvertimeCollectTimeDto collectModel, bool asOwner, CancellationToken cancellationToken = default)
    {
        try
        {
            // One timestamp serves both to pick today's billing period and as the save time.
            var now = DateTime.Now;
            
            var overtimeConfig = await overtimeManager.TryGetOvertimeConfig(companyId);

            // Equal start and end are rejected too, so a zero-length collect is not possible.
            if (collectModel.StartTime >= collectModel.EndTime)
            {
                return Result.Failure("startTime can't be greater than the endTime");
            }

            // All three application type ids are required, including the day collect id, because
            // the overlap check below compares against day collects as well.
            if (overtimeConfig is not { HourCollectApplicationId: not null, HolidayHourCollectApplicationId: not null, DayCollectApplicationId: not null })
            {
                return Result.Failure("Overtime configuration does not contain reference to hours collect application or holiday hours collect application", HttpStatusCode.BadRequest);
            }

            // Checks against the cached applications. Hour and holiday-hour collects conflict when
            // their times overlap; a day collect conflicts on the same date. Rejected and canceled
            // applications are ignored.
            if (userApplicationRepository.UserApplicationCache.GetCache()
                    .FirstOrDefault(OverlappingCollectOvertimeApplicationPredicate(companyId, collectModel, overtimeConfig)) != null)
            {
                return Result.Failure(SomeOvertimeCollectApplicationExistInRequestedTimeRange, HttpStatusCode.BadRequest);
            }

            var today = DateOnly.FromDateTime(now);
            // The period containing today is used, not the one containing the request.
            var billingPeriodDates = applicationUserRepository.CalculateBillingPeriodDates(companyId, collectModel.UserId, today);
            if (billingPeriodDates is null)
            {
                return Result.Failure(UserDoesNotContainWorkSchemeData, HttpStatusCode.BadRequest);
            }
            
            var (startDate, endDate) = billingPeriodDates.Value;

            // The start must be in the billing period that contains today; the period end is
            // exclusive.
            if (DateOnly.FromDateTime(collectModel.StartTime) < startDate || DateOnly.FromDateTime(collectModel.StartTime) >= endDate)
            {
                return Result.Failure(CannotCollectOvertimeOutsideActualBillingPeriod, HttpStatusCode.BadRequest);
            }

            // Both schedules are loaded so that a request inside last night's shift can be
            // assigned to that shift.
            var previousDateSchedule = await calendarDayService.Get(collectModel.StartTime.AddDays(-1), collectModel.UserId, companyId);
            var schedule = await calendarDayService.Get(collectModel.StartTime, collectModel.UserId, companyId);

            // Today's calendar entry must exist and have times, even when the request is later
            // matched to the previous day's shift.
            if (schedule is not { } || !schedule.HasTime())
            {
                return Result.Failure("Cannot collect overtime if the work is not scheduled", HttpStatusCode.BadRequest);
            }

            // A collect that falls entirely within the previous day's schedule, such as a night
            // shift going past midnight, belongs to that day's schedule; the collect application
            // dates are then moved back one day.
            var usePreviousSchedule = previousDateSchedule is
                {
                    ScheduleStart: not null, 
                    ScheduleEnd: not null
                } && 
                previousDateSchedule.ScheduleStart <= collectModel.StartTime &&
                previousDateSchedule.ScheduleEnd >= collectModel.EndTime;

            // The request must lie entirely within the schedule it is assigned to: today's
            // schedule normally, or the previous day's when usePreviousSchedule is set.
            if (schedule is { ScheduleStart: not null, ScheduleEnd: not null } &&
                !(schedule.ScheduleStart <= collectModel.StartTime && schedule.ScheduleEnd >= collectModel.EndTime) &&
                !usePreviousSchedule ||
                previousDateSchedule is { ScheduleStart: not null, ScheduleEnd: not null } && 
                !(previousDateSchedule.ScheduleStart <= collectModel.StartTime &&
                  previousDateSchedule.ScheduleEnd >= collectModel.EndTime) && 
                usePreviousSchedule)
            {
                // Example: with today's schedule 08:00–16:00, a request for 15:00–17:00 ends past
                // it and fails here. A request for 02:00–04:00 inside yesterday's 22:00–06:00
                // shift passes through the previous-schedule branch.
                return Result.Failure("Cannot collect overtime hours outside schedule", HttpStatusCode.BadRequest);
            }

            // Tracked and ordered the same way as in PayOffOvertimeAsync, so CollectTimeAsync uses
            // balances with zero days first and then the oldest.
            var balances = await context.UserApplicationOvertimeBalances
                .Include(x => x.Collects)
                .Where(x => x.UserApplication.StartDate >= startDate.ToDateTime() &&
                            x.UserApplication.EndDate < endDate.ToDateTime() &&
                            x.UserApplication.OwnerId == collectModel.UserId &&
                            x.UserApplication.CompanyId == companyId)
                .OrderBy(x => x.DaysFromUserApplication)
                .ThenBy(x => x.UserApplication.StartDate)
                .ToListAsync(cancellationToken);
            
            // An empty collect list is passed, so availability comes only from the balances' own
            // totals.
            var balancesAggregated = balances.CreateBrief(startDate, endDate, []);
            
            var alwaysAsOwner = overtimeConfig.AlwaysAsOwner;
            // Owner and manager balances differ because manager collection weighs time more
            // heavily, as in CollectTimeAsync.
            var availableToCollect = alwaysAsOwner || asOwner ? balancesAggregated.TotalTimeToCollectByOwner : balancesAggregated.TotalTimeToCollectByManager;
            // The raw requested length. Any manager weighting is applied later, inside
            // CollectTimeAsync.
            var totalTimeToCollectFromApplication = collectModel.EndTime - collectModel.StartTime;
            
            if (availableToCollect < totalTimeToCollectFromApplication)
            {
                return Result.Failure(TheBalanceIsTooSmallToCollectThisAmountForOvertime, HttpStatusCode.BadRequest);
            }

            // The scheme for the request's start date supplies the daily norm passed on as
            // workNorm.
            var workScheme = applicationUserRepository.GetWorkScheme(companyId, collectModel.UserId, DateOnly.FromDateTime(collectModel.StartTime));
            var dailyNorm = workScheme.DailyNorm.ToTimeSpan();

            // CollectTimeAsync creates the collect applications, adds them to the context and
            // changes the tracked balances. The returned times are already weighted.
            var balanceCollectResult = await CollectTimeAsync(companyId, balances, totalTimeToCollectFromApplication, alwaysAsOwner || asOwner, dailyNorm, collectModel, overtimeConfig);
            var workdayCollectApplication = balanceCollectResult.WorkdayCollectUserApplication;
            var holidayCollectApplication = balanceCollectResult.HolidayCollectUserApplication;

            // Workday time is placed first from StartTime and holiday time starts where it ends,
            // so the two applications together cover the requested range with no gaps between
            // them.
            if (workdayCollectApplication is not null)
            {
                // Example: a 10:00–14:00 request split into 3h of workday and 1h of holiday time
                // gives a workday application from 10:00 to 13:00.
                workdayCollectApplication.StartTime = collectModel.StartTime;
                workdayCollectApplication.EndTime = collectModel.StartTime + balanceCollectResult.TimeFromWorkDay;
                // With usePreviousSchedule the application date moves back a day to match the
                // shift it belongs to, while the times stay as requested.
                workdayCollectApplication.StartDate = !usePreviousSchedule ? workdayCollectApplication.StartDate : workdayCollectApplication.StartDate.AddDays(-1);
            }

            if (holidayCollectApplication is not null)
            {
                holidayCollectApplication.StartTime = workdayCollectApplication?.EndTime ?? collectModel.StartTime;
                // If there is no workday application, the null-conditional sum is null and the ??
                // fallback starts holiday time at the request start.
                holidayCollectApplication.EndTime = workdayCollectApplication?.EndTime + balanceCollectResult.TimeFromHoliday ?? collectModel.StartTime + balanceCollectResult.TimeFromHoliday;
                holidayCollectApplication.StartDate = !usePreviousSchedule ? holidayCollectApplication.StartDate : holidayCollectApplication.StartDate.AddDays(-1);
            }
            
            // One save writes the new applications, their collect records and the changed balances
            // together.
            await unitOfWork.CompleteAsync(now, CacheType.UserApplicationCache);
            return Result.Success();
        }
        catch (Exception e)
        {
            logger.LogError(e, e.Message);
            return Result.Failure(e.Message);
        }
    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, a cached application matches either as an hour or
    /// holiday-hour collect whose interval overlaps the request, or as a day collect on the
    /// request's start date. In both cases it must be the same company and owner, with a status
    /// other than Odrzucony and Anulowany.
    /// </summary>
    private static Func<UserApplicationCacheModel, bool> OverlappingCollectOvertimeApplicationPredicate(Guid companyId,
        ApplicationOvertimeCollectTimeDto collectModel, CompanyOvertimeConfiguration overtimeConfig)
    {
        return x => x.CompanyId == companyId &&
                    x.OwnerId == collectModel.UserId &&
                    ((x.ApplicationId == overtimeConfig.HourCollectApplicationId.Value ||
                      x.ApplicationId == overtimeConfig.HolidayHourCollectApplicationId.Value) &&
                     x.IntervalsOverlap(new Interval<DateTime>(collectModel.StartTime, collectModel.EndTime)) ||
                     x.ApplicationId == overtimeConfig.DayCollectApplicationId.Value &&
                     x.StartDate.Date == collectModel.StartTime.Date) &&
                    x.Status != ApplicationStatus.Odrzucony &&
                    x.Status != ApplicationStatus.Anulowany;
    }

    /// <summary>
    /// Splits the requested time over balances in the order given, adding collect records to at
    /// most one workday and one holiday collect application. Non-owner collection uses weights:
    /// workday time counts 1.5x and holiday time 2x. Example: 1h workday taken by a manager gives
    /// 1.5h of collected time.
    /// </summary>
    private async Task<UserApplicationBalanceCollectDistribution> CollectTimeAsync(Guid companyId, IEnumerable<UserApplicationOvertimeBalance> balances, TimeSpan timeToCollect, bool asOwner, TimeSpan workNorm, 
        ApplicationOvertimeCollectTimeDto collectModel, CompanyOvertimeConfiguration overtimeConfig)
    {
        // Holds the created applications and the weighted workday and holiday totals that the
        // caller uses to set times.
        var result = new UserApplicationBalanceCollectDistribution();
        
        var alwaysAsOwner = overtimeConfig.AlwaysAsOwner;
        
        // Each application is created lazily the first time a balance yields that kind of time and
        // is then shared by later balances.
        UserApplication workdayCollectApplication = null;
        UserApplication holidayCollectApplication = null;

        // Only balances that still hold time are used; a balance that reports full coverage stops
        // the loop.
        foreach (var balance in balances.Where(x => x.HasTimeToCollect()))
        {
            // The balance reports its workday, holiday and day parts through out parameters and
            // returns true when it could cover the whole remaining amount.
            var isCollected = balance.TryCollectTimeFromUserApplication(timeToCollect, alwaysAsOwner || asOwner, out var timeFromWorkDay, out var timeFromHoliday, out var timeFromDay);
            var takenDays = false;

            if (timeFromWorkDay > TimeSpan.Zero)
            {
                if (workdayCollectApplication is null)
                {
                    // The application is dated by the request's start date. The caller later moves
                    // it back one day when the previous day's shift applies.
                    workdayCollectApplication = await userApplicationRepository.Create(companyId, collectModel.UserId, overtimeConfig.HourCollectApplicationId!.Value,
                        collectModel.StartTime.Date, collectModel.StartTime.Date);
                    
                    context.UserApplications.Add(workdayCollectApplication);
                    result.WorkdayCollectUserApplication = workdayCollectApplication;
                }
                
                // A workday collect record linked to this balance carries only the workday part,
                // with zero holiday time.
                workdayCollectApplication.UserApplicationOvertimeCollects.Add(
                    UserApplicationOvertimeCollect.AsTime(balance.Id, workdayCollectApplication, timeFromWorkDay, TimeSpan.Zero, alwaysAsOwner || asOwner, timeFromDay));

                // The day part is recorded on the workday collect only; the holiday collect then
                // gets 0 days so the same day is not counted twice.
                if (timeFromDay > 0)
                {
                    takenDays = true;
                }
            }
            
            if (timeFromHoliday > TimeSpan.Zero)
            {
                if (holidayCollectApplication is null)
                {
                    holidayCollectApplication = await userApplicationRepository.Create(companyId, collectModel.UserId, overtimeConfig.HolidayHourCollectApplicationId!.Value,
                        collectModel.StartTime.Date, collectModel.StartTime.Date);
                    
                    context.UserApplications.Add(holidayCollectApplication);
                    result.HolidayCollectUserApplication = holidayCollectApplication;
                }
                
                // The holiday record gets the day count only when the workday record of the same
                // balance did not already take it.
                holidayCollectApplication.UserApplicationOvertimeCollects.Add(
                    UserApplicationOvertimeCollect.AsTime(balance.Id, holidayCollectApplication, TimeSpan.Zero, timeFromHoliday, alwaysAsOwner || asOwner, takenDays ? 0 : timeFromDay));
            }

            // The multipliers apply only when neither alwaysAsOwner nor asOwner is set, matching
            // the owner and manager balances checked by the caller.
            var realTimeFromWorkDay = alwaysAsOwner || asOwner ? timeFromWorkDay : timeFromWorkDay * 1.5;
            // Example: for a manager, a balance giving 2h of workday and 1h of holiday time counts
            // as 3h + 2h = 5h against the request.
            var realTimeFromHoliday = alwaysAsOwner || asOwner ? timeFromHoliday : timeFromHoliday * 2;
            
            result.TimeFromWorkDay += realTimeFromWorkDay;
            result.TimeFromHoliday += realTimeFromHoliday;
                    
            // The remaining amount shrinks by the weighted time, matching the owner or manager
            // balance the caller checked.
            timeToCollect -= realTimeFromWorkDay + realTimeFromHoliday;
            
            // A covering balance ends the loop, so later balances are not touched.
            if (isCollected)
            {
                break;
            }
        }

        // Time left over means the balances could not cover the request, so the new collect
        // applications are removed before saving.
        if (timeToCollect > TimeSpan.Zero)
        {       
            // This branch runs only inside timeToCollect > 0, so the condition here is never true.
            if (timeToCollect <= TimeSpan.FromMinutes(-1))
            {
                logger.LogWarning("Time to collect is less than 1 minute. Please report to LorroRa");
            }

            if (workdayCollectApplication is not null)
            {
                // Removing an application still in the Added state makes EF Core stop tracking it,
                // so it is not inserted on save.
                context.UserApplications.Remove(workdayCollectApplication);
            }
            if (holidayCollectApplication is not null)
            {
                context.UserApplications.Remove(holidayCollectApplication);
            }
        }
        
        // The returned distribution still names any applications removed above, together with
        // their accumulated times.
        return result;
    }


    /// <summary>
    /// Collects one whole overtime day on a scheduled work day by creating a day collect
    /// application and a day collect record on a single balance. The date must lie in the current
    /// billing period and no other collect may cover it.
    /// </summary>
    public async Task<Result> CollectOvertimeDayAsync(Guid companyId, ApplicationOvertimeCollectDayDto collectModel, bool asOwner, CancellationToken cancellationToken = default)
    {
        try
        {
            var now = DateTime.Now;
            // The collect date is turned into a DateTime so it can be compared with application
            // times and used for the new application.
            var collectDate = collectModel.Date.ToDateTime();
            
            var overtimeConfig = await overtimeManager.TryGetOvertimeConfig(companyId);
            if (overtimeConfig is not { HourCollectApplicationId: not null, HolidayHourCollectApplicationId: not null, DayCollectApplicationId: not null })
            {
                return Result.Failure("Overtime configuration does not contain reference to day collect application", HttpStatusCode.BadRequest);
            }
           
            // Hour and holiday-hour collects conflict when they overlap the whole day from
            // collectDate to the next midnight. Day collects conflict on the same date. Statuses
            // Odrzucony and Anulowany are ignored.
            if (userApplicationRepository.UserApplicationCache.GetCache()
                    .FirstOrDefault(x => x.CompanyId == companyId && 
                                         x.OwnerId == collectModel.UserId &&
                                         ((x.ApplicationId == overtimeConfig.HourCollectApplicationId.Value ||
                                           x.ApplicationId == overtimeConfig.HolidayHourCollectApplicationId.Value) && 
                                          x.StartTime < collectDate.AddDays(1) &&
                                          collectDate < x.EndTime ||
                                          x.ApplicationId == overtimeConfig.DayCollectApplicationId.Value && 
                                          x.StartDate.Date == collectDate) &&
                                         x.Status != ApplicationStatus.Odrzucony &&
                                         x.Status != ApplicationStatus.Anulowany) != null)
            {
                return Result.Failure(SomeOvertimeCollectApplicationExistInRequestedTimeRange, HttpStatusCode.BadRequest);
            }

            var today = DateOnly.FromDateTime(now);
            
            // The scheme is looked up for today, not for the collect date, since it only serves to
            // find the current billing period.
            var workScheme = applicationUserRepository.GetWorkScheme(companyId, collectModel.UserId, today);
            if (workScheme is null)
            {
                return Result.Failure(UserDoesNotContainWorkSchemeData, HttpStatusCode.BadRequest);
            }

            // The non-null value is assumed because a work scheme has been found.
            var (startDate, endDate) = applicationUserRepository.CalculateBillingPeriodDates(workScheme, today)!.Value;

            // Same exclusive period end as in the other collect path.
            if (collectModel.Date < startDate || collectModel.Date >= endDate)
            {
                return Result.Failure("Cannot collect overtime day outside actual billing period", HttpStatusCode.BadRequest);
            }
            
            var schedule = await calendarDayService.Get(collectDate, collectModel.UserId, companyId);
            
            // Days off and days without a calendar entry cannot be collected as a day.
            if (schedule == null || schedule.IsDayOff())
            {
                return Result.Failure("Cannot collect overtime if the work is not scheduled", HttpStatusCode.BadRequest);
            }
            
            // Loaded with tracking and in no particular order. Only their day counts and workday
            // time decide which balance is used.
            var balances = await context.UserApplicationOvertimeBalances
                .Include(x => x.Collects)
                .Where(x => x.UserApplication.StartDate >= startDate.ToDateTime() &&
                            x.UserApplication.EndDate < endDate.ToDateTime() &&
                            x.UserApplication.OwnerId == collectModel.UserId &&
                            x.UserApplication.CompanyId == companyId)
                .ToListAsync(cancellationToken);
            
            var balance = balances.CreateBrief(startDate, endDate, []);

            // The brief adds up the days left over all balances in the period, so zero means no
            // balance has a day to give.
            if (balance.DaysFromUserApplication == 0)
            {
                return Result.Failure("Balance does not have any overtime days to collect", HttpStatusCode.BadRequest);
            }
            
            // The day is taken from the balance with the most workday time among those that still
            // hold days.
            var balanceToCollect = balances.OrderByDescending(x => x.TimeFromUserApplication).First(x => x.DaysFromUserApplication > 0);
            
            // The new application is dated on the collect date for both start and end.
            var dayCollectApplication = await userApplicationRepository.Create(companyId, collectModel.UserId, overtimeConfig.DayCollectApplicationId!.Value,
                collectDate, collectDate);
            context.UserApplications.Add(dayCollectApplication);
            
            // CollectDay returns the day-off and holiday parts taken from the balance; they go
            // into the collect record below.
            var (dayOff, holiday) = balanceToCollect.CollectDay();
            
            var alwaysAsOwner = overtimeConfig.AlwaysAsOwner;
            // Added through the tracked balance's Collects, so the record is saved together with
            // the new application.
            balanceToCollect.Collects.Add(
                UserApplicationOvertimeCollect.AsDay(balanceToCollect.Id, dayCollectApplication, 1, dayOff, holiday, alwaysAsOwner || asOwner));

            // One save writes the application, the collect record and the changed balance.
            await unitOfWork.CompleteAsync(now, CacheType.UserApplicationCache);
            return Result.Success();
        }
        catch (Exception e)
        {
            logger.LogError(e, e.Message);
            return Result.Failure(e.Message);
        }
    }

    /// <summary>
    /// Summaries per user and billing period for the last 13 months. With onlySettled it returns
    /// periods with no remaining balance, otherwise those with some left.
    /// </summary>
    public async Task<List<OvertimeSummaryDxModel>> GetOvertimeSummaryDxModel(Guid companyId, bool onlySettled = false, CancellationToken cancellationToken = default)
    {
        // Night hours for each balance's application are measured against this configured window.
        var nightHoursConfig = await nightHoursManager.GetNightHoursConfiguration(companyId, cancellationToken);
        
        // Balances whose applications started within the last year and one month are grouped by
        // owner on the database side.
        var balances = await context.UserApplicationOvertimeBalances
            .AsNoTracking()
            .Include(x => x.UserApplication)
            .Include(x => x.Collects).ThenInclude(x => x.CollectingUserApplication)
            .Where(x => x.UserApplication.CompanyId == companyId && 
                        x.UserApplication.StartDate >= DateTime.Today.AddYears(-1).AddMonths(-1))
            .GroupBy(x => x.UserApplication.OwnerId)
            .ToListAsync(cancellationToken);
        
        // Each user's summaries, one per billing period that the user's balances fall into.
        var billingPeriods = new Dictionary<string, List<OvertimeSummaryDxModel>>();
        
        // Running id across all users. Each balance assigns the next value, so a summary keeps the
        // id of the last balance added to it.
        int i = 1;
        foreach (var balance in balances)
        {
            var userId = balance.Key;
            var user = cache.FindUser(userId);
            var workSchemes = applicationUserRepository.GetWorkSchemeList(companyId, userId);
            // Users without work schemes are skipped because no billing period can be found for
            // them.
            if (workSchemes is null || workSchemes.Count == 0)
            {
                continue;
            }

            // The list is created on first use and extended by FindSummaryModelOrCreate as new
            // periods appear.
            var summaries = billingPeriods.GetOrAdd(userId, []);
            foreach (var applicationBalance in balance)
            {
                // The balance belongs to the period that contains its application's start date.
                // When no period can be worked out, the balance is skipped.
                var summary = FindSummaryModelOrCreate(ref summaries, DateOnly.FromDateTime(applicationBalance.UserApplication.StartDate), companyId, userId);
                if (summary is null)
                {
                    continue;
                }

                summary.Id = i;
                i++;
                
                // The date shown is the day after the period's last day.
                summary.Date = (summary.EndDate!.Value.AddDays(1)).ToDateTime();
                // Time fields are added up as milliseconds held in doubles.
                summary.BalanceTimeFromWorkdaysMilliseconds += applicationBalance.TimeFromUserApplication.TotalMilliseconds;
                summary.BalanceTimeFromHolidaysMilliseconds += applicationBalance.TimeFromHolidayUserApplication.TotalMilliseconds;
                
                summary.PayedTimeFromWorkdaysMilliseconds += applicationBalance.TimePayedFromUserApplication.TotalMilliseconds;
                summary.PayedTimeFromHolidaysMilliseconds += applicationBalance.TimePayedFromHolidayUserApplication.TotalMilliseconds;

                // Reads StartTime and EndTime with null-forgiving operators, so every balance's
                // application is expected to have both.
                summary.NightWorkedHours += NightHours.Calculate(applicationBalance.UserApplication.StartTime!.Value, applicationBalance.UserApplication.EndTime!.Value,
                    nightHoursConfig.Start, nightHoursConfig.End).TotalMilliseconds;
                
                var timeFromCollectsUserApplication = applicationBalance.TimeCollectedFromUserApplication();
                var timeFromCollectsHolidayUserApplication = applicationBalance.TimeCollectedFromHolidayUserApplication();
                var daysFromCollectsUserApplication = applicationBalance.DaysCollectedFromUserApplication();

                // Each total adds the part left on the balance, the part paid and the part
                // collected.
                summary.DxTotalFromWorkdaysMilliseconds += (applicationBalance.TimeFromUserApplication + applicationBalance.TimePayedFromUserApplication + timeFromCollectsUserApplication).TotalMilliseconds;
                summary.DxTotalFromHolidaysMilliseconds += (applicationBalance.TimeFromHolidayUserApplication + applicationBalance.TimePayedFromHolidayUserApplication + timeFromCollectsHolidayUserApplication).TotalMilliseconds;
                // Days still on the balance plus days collected from it.
                summary.DxTotalDays += applicationBalance.DaysFromUserApplication + daysFromCollectsUserApplication;

                summary.DaysCollected += daysFromCollectsUserApplication;
                summary.HoursCollected += timeFromCollectsUserApplication.TotalMilliseconds;
                summary.HolidayHoursCollected += timeFromCollectsHolidayUserApplication.TotalMilliseconds;

                
                // The department and name are filled from the cached user only while they are
                // still null, so the first balance sets them.
                summary.GroupName ??= user.GetDepartment(companyId);
                summary.DisplayName ??= user.DisplayName;
                
                // Reset for every balance, so a built summary always starts with no export status.
                summary.ExportStatus = OvertimeExportStatus.None;
            }
        }

        var data = billingPeriods.Values.SelectMany(x => x);
        // Settled means both remaining balances are exactly zero. Otherwise at least one must be
        // positive.
        return onlySettled ? 
            data.Where(x => x.BalanceTimeFromWorkdaysMilliseconds == 0 && x.BalanceTimeFromHolidaysMilliseconds == 0).ToList() : 
            data.Where(x => x.BalanceTimeFromWorkdaysMilliseconds > 0 || x.BalanceTimeFromHolidaysMilliseconds > 0).ToList();
    }
    
    /// <summary>
    /// Returns the summary whose inclusive range covers the date, adding one for that billing
    /// period if none does. Returns null when the period cannot be worked out.
    /// </summary>
    private OvertimeSummaryDxModel FindSummaryModelOrCreate(ref List<OvertimeSummaryDxModel> list, DateOnly date, Guid companyId, string userId)
    {
        // EndDate is stored as the last day included, so the range test is inclusive at both ends.
        var result = list.FirstOrDefault(x => x.StartDate <= date && x.EndDate >= date);
        if (result is null)
        {
            // Only when no existing summary covers the date is the billing period for that date
            // worked out.
            var billingPeriodDates = applicationUserRepository.CalculateBillingPeriodDates(companyId, userId, date);
            if (!billingPeriodDates.HasValue)
            {
                return null;
            }

            result = new OvertimeSummaryDxModel
            {
                StartDate = billingPeriodDates.Value.Item1,
                EndDate = billingPeriodDates.Value.Item2.AddDays(-1),
                UserId = userId
            };

            list.Add(result);
        }
        
        return result;
    }

    /// <summary>
    /// Returns the part of an overtime span that falls in the night window or more than one daily
    /// norm after its start, counted once. The union is the two overlaps minus their shared part,
    /// capped at the whole span. Example: night 22:00–06:00, norm 8h, overtime 18:00–04:00: night
    /// overlap 6h (22–04), past-norm overlap 8h (02:00 onward is past 18:00+8h, 02–04 is 2h, so
    /// this example gives 2h), shared part 2h, giving 6h + 2h − 2h = 6h.
    /// </summary>
    private TimeSpan CalculateHolidayTime(WorkSchemeDto workScheme, DateTime startDate, DateTime endDate, Guid companyId)
    {
        // Callers check for a missing scheme before calling, so this throw is reached only when
        // that check is bypassed.
        ArgumentNullException.ThrowIfNull(workScheme, nameof(workScheme));
        
        var totalOvertimeTime = endDate - startDate;

        // Looked up from the cached per-company list on every call.
        var nightHoursConfig = nightHoursConfigurationCache.GetCache().FirstOrDefault(x => x.CompanyId == companyId);
        // Without a company configuration the default night hours are used, so the calculation
        // always has a window.
        nightHoursConfig ??= NightHoursConfigurationCacheModel.CreateDefault();

        // Night window starts on the day of the overtime start at the configured night start time.
        var wholeTimeOfDay = startDate.Date.AddTicks(nightHoursConfig.Start.Ticks);
        // Night end is moved to the following calendar day so the window spans midnight, e.g.
        // 22:00 today to 06:00 tomorrow.
        var endedAtNextDay = startDate.Date.AddTicks((nightHoursConfig.End + TimeSpan.FromDays(1)).Ticks);
        // Point one daily norm after the overtime start; time beyond it counts with the night
        // time. DateTime.MaxValue keeps the interval open-ended.
        var nextDayWorkStartTime = startDate.AddTicks(workScheme.DailyNorm.ToTimeSpan().Ticks);

        // The requested span, the night window and the open-ended interval after one daily norm
        // are all half-open ranges compared pairwise below.
        var dayIntervals = new Interval<DateTime>(startDate, endDate);
        var dayIntervalWithinTheDayOfDay = new Interval<DateTime>(wholeTimeOfDay, endedAtNextDay);
        var dayIntervalExceededNextDay = new Interval<DateTime>(nextDayWorkStartTime, DateTime.MaxValue);

        // Example with night 22:00–06:00 and an 8h norm: overtime 20:00–23:00 overlaps the night
        // window by 1h, and the past-norm interval starts at 04:00 the next day, so the result is
        // 1h.
        var overlappWholeTimeOfDay = new[] { dayIntervals, dayIntervalWithinTheDayOfDay }.TotalCommonOverlap();
        // Example: overtime 10:00–20:00 with an 8h norm lies past the norm from 18:00, giving 2h
        // here and no night overlap.
        var overlappTotalsExceededNextDay = new[] { dayIntervals, dayIntervalExceededNextDay }.TotalCommonOverlap();
        
        // Start and end of the part where the span, the night window and the past-norm interval
        // all meet; it was counted twice above and is subtracted once.
        DateTime intersectStart = new[] { startDate, wholeTimeOfDay, nextDayWorkStartTime }.Max();
        // DateTime.MaxValue never wins the minimum unless both other ends are later, which cannot
        // happen for real dates.
        DateTime intersectEnd = new[] { endDate, endedAtNextDay, DateTime.MaxValue }.Min();
        
        // When the three ranges do not all meet, nothing is shared and nothing is subtracted. In
        // the 10:00–20:00 example the start is 22:00, after the 20:00 end, so this is zero.
        TimeSpan gapBetweenIntervals = intersectStart < intersectEnd ? intersectEnd - intersectStart : TimeSpan.Zero;
        
        // Inclusion–exclusion: both overlaps minus the time counted in both.
        TimeSpan result = overlappWholeTimeOfDay + overlappTotalsExceededNextDay - gapBetweenIntervals;  
        
        // The cap keeps the result from exceeding the requested span, because the value is later
        // subtracted from the total time.
        if(result > totalOvertimeTime)
          result = totalOvertimeTime;
        
        return result;
    }
    
    
    /// <summary>
    /// True for the user themselves, for holders of the role checked below, and for managers whose
    /// user structure includes the user.
    /// </summary>
    public bool CanCollectOvertime(Guid companyId, string potentialManagerId, string userId)
    {
        // A user may always collect their own overtime without any lookup.
        if (userId == potentialManagerId)
        {
            return true;
        }

        var ownerRoleWorkForOthers = AuthRoles.CanSettlementsOvertimeAdminView;
        // The potential manager is taken from the user cache and its result is used directly in
        // the role check.
        var potentialManager = userRepository.UserCache.Find(potentialManagerId);
        
        // The last argument is passed as false to InRole. Holders of this role may collect for
        // anyone in the company.
        if (potentialManager.InRole(companyId, userRepository.UserCache, ownerRoleWorkForOthers, false))
        {
            return true;
        }
        
        // Builds the structure of users under the potential manager, and GetUserIds(true) turns it
        // into the ids that may be collected for.
        var users = userRepository.BuildUserStructure(companyId, potentialManager, true);
        var alowedUsers = users.GetUserIds(true);
        
        // Plain string equality, so the ids must match exactly.
        return alowedUsers.Any(x => x == userId);
    }
}
