/*
 * Reads and writes users and their per-company work schemes through the EF Core context, and keeps
 * a user cache in step with the database. Most lookups search the cache first and then load the
 * full user from the database by id. Bulk loads through GetAllAsync feed the cache, either
 * directly or from Hangfire jobs. Work scheme writes first ask BlockBillingPeriodEditAsync whether
 * an overtime balance covers the affected billing period, then save, then refresh the changed
 * users in the cache, so the save must come before the reload. Billing periods and monthly hour
 * norms come from the cached schemes and are set against scheduled calendar days to report planned
 * versus scheduled time.
 */
using Application;
using Application.Abstractions;
using Application.CaApplication.Common.Extensions;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Configuration;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Helpers;
using Application.Core.Models;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Application.DomainExtensions;
using Application.Signalr;
using Domain;
using Domain.Abstractions;
using Domain.ApplicationModel;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using lanreRex.Translate;
using Hangfire;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

/// <summary>
/// The primary constructor parameters are captured and used as fields by every method below. The
/// cache is shared state that every write path refreshes after SaveChangesAsync.
/// </summary>
internal sealed class ApplicationUserRepository(
    IAppDbContext context, 
    ICache cache, 
    ICacheService<WorkTime, WorkTimeCacheModel> workTimeCache, 
    IBackgroundJobClient backgroundJobClient, 
    ICalendarDayService calendarDayService, 
    IAppHubService hubService,
    IOptions<BackgroundTaskOptions> backgroundTaskOptions) : IApplicationUserRepository
{
    /// <summary>
    /// Built once when the repository is constructed from the configured path. new Uri(string)
    /// throws if that value is null or is not an absolute URI, so a bad setting fails at resolution
    /// rather than at the first photo request.
    /// </summary>
    private readonly Uri _apiUriBuilder = new Uri(backgroundTaskOptions.Value.EPracownikApiPath);
    /// <summary>
    /// Each access builds a fresh tracked query over context.Users with whatever
    /// WithCacheReferences adds. The single-user lookups below finish with this query after they
    /// have found the id in the cache.
    /// </summary>
    private IQueryable<ApplicationUser> UserReferenceNoLimit =>
        context.Users.AsQueryable().WithCacheReferences();

    /// <summary>
    /// Loads the whole user graph that GetAllAsync hands to the cache: schemes, HR contact values,
    /// groups, company links with deputies, replacements, roles with permissions, extra roles and
    /// push tokens. AsSplitQuery sends one SQL query per included collection, so the many sibling
    /// collections are not joined into one multiplied row set.
    /// </summary>
    private IQueryable<ApplicationUser> UserReference => context.Users.Include(x => x.WorkSchemes)
        .Include(x => x.HrComponentContactUsers).ThenInclude(x => x.Values).ThenInclude(x => x.HrComponentDictionaryValue)
        .Include(x => x.Groups).ThenInclude(x => x.Group)
        .Include(x => x.ForeignIds)
        .Include(x => x.ApplicationRoleApplicationUser)
        .Include(x => x.ApplicationUserCompany).ThenInclude(x => x.UserDeputies).ThenInclude(x => x.Groups)
        .Include(x => x.ReplacesUsers).ThenInclude(x => x.UserCompany)
        .Include(x => x.ReplacesUsers).ThenInclude(x => x.Groups)
        .Include(x => x.ApplicationRoleApplicationUser).ThenInclude(x => x.ApplicationRole)
        .ThenInclude(x => x.ApplicationRolePermission).ThenInclude(x => x.IdentityRole)
        .Include(x => x.AdditionalRoles).ThenInclude(x => x.IdentityRole)
        .Include(x => x.PushDeviceTokens)
        .AsSplitQuery();

    /// <summary>
    /// Computes the monthly hour norm as a full-time month scaled by the scheme's weekly norm.
    /// </summary>
    private double CalculatePeriodNorm(int year, int month, ApplicationUserWorkScheme scheme)
    {
        DateTime startOfMonth = new DateTime(year, month, 1);
        // Last day of the month: the first of the next month minus one day.
        DateTime endOfMonth = startOfMonth.AddMonths(1).AddDays(-1);

        // These helpers return collections of days, counted below with IsWorkDay, and they output
        // the first and last observed dates. The inclusive span of those two dates divided by 7
        // gives the number of weeks.
        var firstDayOfMonth = startOfMonth.SkipToFirstMonday(out var firstObservedDate);
        var lastDayOfMonth = endOfMonth.BackToDayOfWeek(DayOfWeek.Sunday, out var lastObservedDate);
        double weeksInMonth = ((lastObservedDate - firstObservedDate).TotalDays + 1) / 7;
        // Despite the variable name, this holds the holiday dates of the month.
        var sundaysAndSaturdays = Holidays.GetHolidays(year, month);

        var workingDays = firstDayOfMonth.Count(c => c.IsWorkDay()) + lastDayOfMonth.Count(c => c.IsWorkDay());
        // Holidays that fall Monday to Friday, each worth 8 hours off.
        var extraWorkingDays = sundaysAndSaturdays.Count(h => h.DayOfWeek != DayOfWeek.Sunday && h.DayOfWeek != DayOfWeek.Saturday);
        // Despite the name, this counts holidays that fall on a Saturday.
        var sundays = sundaysAndSaturdays.Count(h => h.DayOfWeek == DayOfWeek.Saturday);

        // Worked example: with 4 weeks (160 h), 2 work days from the helper collections (+16 h),
        // one weekday holiday (−8 h) and no Saturday holiday, the total is 168 hours.
        var quantityHoursInMonth = (40 * weeksInMonth) + 
                                   (workingDays * 8) - 
                                   (extraWorkingDays * 8) - 
                                   (sundays * 8);
    
        // WeeklyNorm is stored in minutes, so this turns it into a fraction of a 40-hour week.
        // 2400 minutes gives 1.0 and 1200 minutes gives 0.5, which would halve the 168 hours above
        // to 84.
        var hourBasedOnWeekly = scheme.WeeklyNorm / 60.0 / 40;

        var norm =  quantityHoursInMonth * hourBasedOnWeekly;

        return norm;
    }

    /// <summary>
    /// Lists the user's schemes for one company as date ranges, newest first. An unknown user gives
    /// an empty list.
    /// </summary>
    public List<WorkSchemeListDto> GetWorkSchemeList(Guid companyId, string userId)
    {
        var user = cache.FindUser(userId);

        if (user is null)
        {
            return new List<WorkSchemeListDto>();
        }

        List<WorkSchemeListDto> results = new List<WorkSchemeListDto>();

        // Ascending order by start date lets each scheme's range end where the next one begins.
        var schemes = user.WorkSchemes.Where(c => c.CompanyId == companyId).OrderBy(s => s.BillingPeriodStartDate).ToList();

        for (int i = 0; i < schemes.Count; i++)
        {
            var previousScheme = schemes[i];
            var followingScheme = (i + 1 < schemes.Count) ? schemes[i + 1] : null;

            var dateFrom = previousScheme.BillingPeriodStartDate;
            // A range ends the day before the next scheme starts. Example: schemes starting on the
            // 1st of month M and of month M+3 give M..(last day of M+2) and M+3..open. The newest
            // scheme runs to DateTime.MaxValue.
            var dateTo = followingScheme == null ? DateTime.MaxValue : followingScheme.BillingPeriodStartDate.AddDays(-1);

            // Unknown modifier ids leave LastModifiedUser null rather than failing.
            var lastModifiedUser = cache.FindUser(previousScheme.LastModifiedUserId);
            
            results.Add(new()
            {
                Id = previousScheme.Id,
                DateFrom = dateFrom.ToUnixTimestamp(),
                DateTo = dateTo.ToUnixTimestamp(),
                LastModifiedUser = lastModifiedUser?.DisplayName
            });
        }

        // Reversed so that the newest scheme comes first.
        results.Reverse();

        return results;
    }

    /// <summary>
    /// Projects the cached user's schemes for one company into DTOs in start-date order. The minute
    /// values become time values, and AllowChangeScheduleOverLimit is inverted into
    /// DontAllowChangeScheduleOverLimit.
    /// </summary>
    private List<WorkSchemeDto> GetWorkSchemes(Guid companyId, string userId)
    {
        var user = cache.FindUser(userId);

        if (user is null)
        {
            return new List<WorkSchemeDto>();
        }

        return [.. user.WorkSchemes.Where(c => c.CompanyId == companyId)
            .OrderBy(s => s.BillingPeriodStartDate)
            .Select((w) => new WorkSchemeDto
            {
                BillingPeriod = w.BillingPeriod,
                BillingPeriodStartDate = w.BillingPeriodStartDate.ToUnixTimestamp(),
                DailyLimit = w.DailyLimit.MinutesToTime(),
                DailyNorm = w.DailyNorm.MinutesToTime(),
                WeeklyNorm = w.WeeklyNorm.MinutesToTime(),
                WeeklyLimit = w.WeeklyLimit.MinutesToTime(),
                OvertimeYearLimit = w.OvertimeYearLimit,
                DontAllowChangeScheduleOverLimit = !w.AllowChangeScheduleOverLimit,
                BlockSchedulingOverNormInBillingPeriod = w.BlockSchedulingOverNormInBillingPeriod,
                DisableFreeDaysNotPlannedAlert = w.DisableFreeDaysNotPlannedAlert,
                DisableSameDayWorkAlert = w.DisableSameDayWorkAlert,
                DisableDailyRestInterruptedAlert = w.DisableDailyRestInterruptedAlert,
                DisableWeeklyNormExceededAlert = w.DisableWeeklyNormExceededAlert,
            })];
    }
    
    /// <summary>
    /// Returns norm and scheduled totals for the whole billing period that contains the month of
    /// dateToFetch. A missing user, scheme or period start gives an empty WorkSchemeDetails.
    /// </summary>
    public async Task<WorkSchemeDetails> GetUserWorkSchemeInformation(Guid companyId, string userId, DateTime dateToFetch)
    {
        // Normalised to the first of the month, so every day in a month picks the same scheme and
        // period.
        dateToFetch = dateToFetch.GetFirstDayOfMonth();

        var user = cache.FindUser(userId);
        var scheme = user?.GetScheme(companyId, dateToFetch);
        
        if (scheme is null)
        {
            return new WorkSchemeDetails();
        }

        BillingPeriod period = scheme.GetBillingPeriod();

        var startDate = scheme.GetStartDateOfWorkSchemePeriod(dateToFetch);

        if (startDate is null)
        {
            return new WorkSchemeDetails();
        }

        // The numeric value of BillingPeriod is used as a count of months. A 3-month period
        // starting on the 1st of M ends on the last day of M+2.
        var endDate = startDate.Value.AddMonths((int)period).AddDays(-1);

        List<CalendarDay> schedules =  await calendarDayService.GetList(startDate.Value, endDate, userId, companyId);

        return CalculateWorkSchemeDetails(startDate.Value, endDate, dateToFetch, schedules, scheme);
    }
    
    /// <summary>
    /// Batch form of GetUserWorkSchemeInformation. It makes one calendar query for every user
    /// instead of one per user, and returns one entry per distinct requested id.
    /// </summary>
    public async Task<Dictionary<string, WorkSchemeDetails>> GetUsersWorkSchemeInformation(Guid companyId, List<string> userIds, DateTime dateToFetch)
    {
        if (userIds is null || userIds.Count == 0)
        {
            return new Dictionary<string, WorkSchemeDetails>();
        }
    
        dateToFetch = dateToFetch.GetFirstDayOfMonth();
        var results = new Dictionary<string, WorkSchemeDetails>();
    
        var userDateRanges = new List<(string UserId, DateTime StartDate, DateTime EndDate, ApplicationUserWorkScheme Scheme)>();
    
        // Distinct keeps repeated ids from being computed twice. The dictionary would overwrite
        // them in any case.
        foreach (var userIdToFetch in userIds.Distinct())
        {
            var scheme = cache.FindUser(userIdToFetch)?.GetScheme(companyId, dateToFetch);
            
            if (scheme is null)
            {
                results[userIdToFetch] = new WorkSchemeDetails();
                continue;
            }
    
            BillingPeriod period = scheme.GetBillingPeriod();
            var startDate = scheme.GetStartDateOfWorkSchemePeriod(dateToFetch);
            if (startDate is null)
            {
                results[userIdToFetch] = new WorkSchemeDetails();
                continue;
            }
              
            var endDate = startDate.Value.AddMonths((int)period).AddDays(-1);
            userDateRanges.Add((userIdToFetch, startDate.Value, endDate, scheme));
            
        }
    
        if (userDateRanges.Count == 0)
        {
            return results;
        }
    
        // The single query spans the earliest start to the latest end across all users. Each
        // user's rows are cut back to that user's own period further down.
        var minStartDate = userDateRanges.Min(x => x.StartDate);
        var maxEndDate = userDateRanges.Max(x => x.EndDate);
        var relevantUserIds = userDateRanges.Select(x => x.UserId).ToList();
    
        var schedules = await calendarDayService.GetList(minStartDate, maxEndDate, relevantUserIds, companyId, false);
        var schedulesByUser = schedules
            .GroupBy(s => s.UserId)
            .ToDictionary(g => g.Key, g => g.ToList());
    
        foreach (var (userIdToFetch, startDate, endDate, scheme) in userDateRanges)
        {
            // Users without calendar rows still get a result, with zero scheduled time.
            var userSchedules = schedulesByUser.TryGetValue(userIdToFetch, out var s) 
                ? s.Where(x => x.Day >= startDate && x.Day <= endDate)
                : Enumerable.Empty<CalendarDay>();
            
            var result = CalculateWorkSchemeDetails(startDate, endDate, dateToFetch, userSchedules, scheme);
            results[userIdToFetch] = result;
        }
    
        return results;
    }
    
    /// <summary>
    /// Only the host, port and scheme are taken from the configured URI. Any path or query it
    /// carries is replaced by the photo path for this user id.
    /// </summary>
    public Uri GetUserPhotoUri(string userId)
    {
        UriBuilder _uriBuilder = new UriBuilder
        {
            Host = _apiUriBuilder.Host,
            Path = $"api/applicationUser/photo/{userId}",
            Port = _apiUriBuilder.Port,
            Scheme = _apiUriBuilder.Scheme,
        };

        return _uriBuilder.Uri;
    }

    /// <summary>
    /// ExecuteUpdateAsync writes directly in the database and skips the change tracker and the
    /// cache. The cached users are refreshed afterwards by a queued job, so the cache lags until
    /// that job has run. Any exception becomes a failure result carrying its message.
    /// </summary>
    public async Task<Result> MarkInvitationSent(DateTime time, IEnumerable<string> userIds)
    {
        try
        {
            await context.Users
                .Where(x => userIds.Contains(x.Id))
                .ExecuteUpdateAsync(x =>
                    x.SetProperty(p => p.LastInvitationSent, time));

            this.ReloadFilteredCacheUsers(userIds.ToList());

            return Result.Success();
        }
        catch (Exception exception)
        {
            return Result.Failure(exception.Message);
        }
    }

    /// <summary>
    /// Reads one scheme by id without tracking. An unknown id gives an empty DTO instead of null.
    /// </summary>
    public async Task<WorkSchemeDto> GetWorkScheme(int id)
    {
        return await context.ApplicationUserWorkSchemes.AsNoTracking()
            .Where(w => w.Id == id)
            .Select(w => new WorkSchemeDto
            {
            BillingPeriod = w.BillingPeriod,
                BillingPeriodStartDate = w.BillingPeriodStartDate.ToUnixTimestamp(),
                DailyLimit = w.DailyLimit.MinutesToTime(),
                DailyNorm = w.DailyNorm.MinutesToTime(),
                WeeklyLimit = w.WeeklyLimit.MinutesToTime(),
                WeeklyNorm = w.WeeklyNorm.MinutesToTime(),
                OvertimeYearLimit = w.OvertimeYearLimit,
                DontAllowChangeScheduleOverLimit = !w.AllowChangeScheduleOverLimit,
                BlockSchedulingOverNormInBillingPeriod = w.BlockSchedulingOverNormInBillingPeriod,
                DisableFreeDaysNotPlannedAlert = w.DisableFreeDaysNotPlannedAlert,
                DisableSameDayWorkAlert = w.DisableSameDayWorkAlert,
                DisableDailyRestInterruptedAlert = w.DisableDailyRestInterruptedAlert,
                DisableWeeklyNormExceededAlert = w.DisableWeeklyNormExceededAlert
        }).FirstOrDefaultAsync() ?? new WorkSchemeDto();
    }
    
    /// <summary>
    /// Picks the scheme whose half-open range [its start, next scheme's start) contains
    /// dateToFetch. It returns null when the user has no schemes or the date is before the first
    /// one. If two schemes share a start date, the earlier one's range is empty, so the later one
    /// is chosen.
    /// </summary>
    public WorkSchemeDto GetWorkScheme(Guid companyId, string userId, DateOnly dateToFetch)
    {
        var schemes = GetWorkSchemes(companyId, userId);
        if (schemes.Count == 0)
            return null;

        WorkSchemeDto scheme = null;
        
        schemes = schemes.OrderBy(x => x.BillingPeriodStartDate).ToList();

        for (int i = 0; i < schemes.Count; i++)
        {
            var currentScheme = schemes[i];
            var nextScheme = (i + 1 < schemes.Count) ? schemes[i + 1] : null;

            var start = currentScheme.BillingPeriodStartDate.ToDateOnly();
            var end = nextScheme == null ? DateOnly.MaxValue : nextScheme.BillingPeriodStartDate.ToDateOnly();

            if (start <= dateToFetch && end > dateToFetch)
            {
                scheme = currentScheme;
            }
        }
        
        return scheme;
    }

    /// <summary>
    /// Lists consecutive billing periods that touch [dateFrom, dateTo]. This is an iterator, so the
    /// argument check and every lookup run only when enumeration begins, not when the method is
    /// called.
    /// </summary>
    public IEnumerable<(DateOnly DateFrom, DateOnly DateTo)> CalculateUserBillingPeriods(
        Guid companyId,
        string userId,
        DateOnly dateFrom,
        DateOnly dateTo)
    {
        if (dateFrom > dateTo)
        {
            throw new ArgumentException("dateFrom must be less or equal dateTo");
        }

        var date = dateFrom;

        var workScheme = GetWorkSchemes(companyId, userId)
            .OrderBy(x => x.BillingPeriodStartDate)
            .FirstOrDefault();

        var schemeStart = workScheme?.BillingPeriodStartDate.ToDateOnly();

        // A dateFrom before the first scheme is moved up to that scheme's start when the start
        // lies inside the range. Otherwise the first lookup finds no scheme and nothing is
        // yielded.
        if (schemeStart is not null && date < schemeStart && schemeStart <= dateTo)
        {
            date = schemeStart.Value;
        }

        while (date <= dateTo)
        {
            (DateOnly billingPeriodStartDate, DateOnly billingPeriodEndDate)? dates =
                CalculateBillingPeriodDates(companyId, userId, date);

            if (!dates.HasValue)
            {
                yield break;
            }

            yield return dates.Value;
            
            // DateTo is the first day of the following period (see the method below), so the next
            // probe date is the day after it. That day still falls inside the following period.
            date = dates.Value.billingPeriodEndDate.AddDays(1);
        }
    }

    /// <summary>
    /// Finds the scheme in effect on date with the same half-open rule as GetWorkScheme, then
    /// derives the period from it. A date with no scheme gives null.
    /// </summary>
    public (DateOnly DateFrom, DateOnly DateTo)? CalculateBillingPeriodDates(Guid companyId, string userId, DateOnly date)
    {
        var schemes = GetWorkSchemes(companyId, userId);
        if (schemes.Count == 0)
            return null;

        WorkSchemeDto scheme = null;
        
        schemes = schemes.OrderBy(x => x.BillingPeriodStartDate).ToList();

        for (int i = 0; i < schemes.Count; i++)
        {
            var currentScheme = schemes[i];
            var nextScheme = (i + 1 < schemes.Count) ? schemes[i + 1] : null;

            var start = currentScheme.BillingPeriodStartDate.ToDateOnly();
            var end = nextScheme == null ? DateOnly.MaxValue : nextScheme.BillingPeriodStartDate.ToDateOnly();

            if (start <= date && end > date)
            {
                scheme = currentScheme;
            }
        }

        return CalculateBillingPeriodDates(scheme, date);
    }
    
    /// <summary>
    /// Steps forward from the scheme start in BillingPeriod-month strides until the end passes
    /// date. Example: start on the 1st of M, a 3-month period and a date of the 10th of M+4 step
    /// (M,M), then (M,M+3), then (M+3,M+6), and the result is (1st of M+3, 1st of M+6). If date is
    /// before the scheme start, both values equal the start.
    /// </summary>
    public (DateOnly DateFrom, DateOnly DateTo)? CalculateBillingPeriodDates(WorkSchemeDto workScheme, DateOnly date)
    {
        if (workScheme == null)
            return null;

        DateOnly startDate = workScheme.BillingPeriodStartDate.ToDateOnly();
        DateOnly endDate = startDate;

        while (endDate <= date)
        {
            startDate = endDate;
            endDate = endDate.AddMonths((int)workScheme.BillingPeriod);
        }

        return (startDate, endDate);
    }

    public async Task DeleteWorkScheme(Guid companyId, int id, string userId)
    {
        // The match needs both the id and the owning user, so an id that belongs to another user
        // is treated as not found.
        var scheme = await context.ApplicationUserWorkSchemes.FirstOrDefaultAsync(s => s.Id == id && s.UserId == userId);

        if (scheme is null)
        {
            throw new NoNullAllowedException(nameof(scheme));
        }
        
        // The check uses the deleted scheme's start date. A block throws before anything is
        // removed.
        if(await BlockBillingPeriodEditAsync(companyId, userId, scheme.BillingPeriodStartDate.ToDateOnly()))
        {
            throw new SepException("Deleting work scheme blocked by overtime balance");
        }
        
        context.ApplicationUserWorkSchemes.Remove(scheme);

        await context.SaveChangesAsync();
        
        // The user is reloaded only after the save, so the cache copy no longer holds the deleted
        // scheme.
        var user = await FindByIdAsync(scheme.UserId);
        
        cache.UpdateOrCreateUser(user);
    }

    /// <summary>
    /// Adds a new scheme built from the same DTO to each listed user. Users whose billing period is
    /// blocked are skipped, and the caller gets a warning toast for each skipped user instead of an
    /// exception.
    /// </summary>
    public async Task UpdateWorkSchemeRange(Guid companyId, string createdByUserId, List<string> userIds, WorkSchemeDto dto)
    {
        var schemes = new List<ApplicationUserWorkScheme>();

        foreach (var userId in userIds)
        {
            var blockBillingPeriodEditAsync = await BlockBillingPeriodEditAsync(companyId, userId, dto.BillingPeriodStartDate.ToDateOnly());
            if (blockBillingPeriodEditAsync)
            {
                await hubService.SendToastAsync(new ToastNotificationTargeted
                {
                    Recipients = new(1) {createdByUserId},
                    CompanyId = companyId,
                    TranslationKey = StaticTranslations.ToastKeys.ScheduleOvertimeBalanceRecalculateNeeded,
                    Type = ToastNotificationType.Warning,
                }, CancellationToken.None);
                continue;
            }
            
            // A new row is always added, even when the user already has a scheme. Existing schemes
            // are not edited here.
            var scheme = new ApplicationUserWorkScheme(companyId, userId)
            {
                LastModifiedUserId = createdByUserId
            };
            
            scheme.Update(dto);
            schemes.Add(scheme);
        }
       

        if (schemes.Count > 0)
        {
            await context.ApplicationUserWorkSchemes.AddRangeAsync(schemes);
        }

        // This runs even when every user was skipped, and then it simply saves nothing new.
        await context.SaveChangesAsync();
        
        // All requested ids are refreshed, skipped users included. With a null company there is no
        // company filter. The "importer" account is never returned, so it is never refreshed here.
        var users = await this.GetAllAsync(null, userIds, asNoTracking: true);
        
        cache.UpdateUsers(users);
    }
    
    /// <summary>
    /// A blocked period throws before anything is added. The returned id is read after
    /// SaveChangesAsync, once EF has filled in the key of the new row.
    /// </summary>
    public async Task<int> CreateWorkScheme(Guid companyId, string createdBy, string userId, WorkSchemeDto dto)
    {
        if(await BlockBillingPeriodEditAsync(companyId, userId, dto.BillingPeriodStartDate.ToDateOnly()))
        {
            throw new SepException("Deleting work scheme blocked by overtime balance");
        }
        
        var scheme = new ApplicationUserWorkScheme
        {
            UserId = userId,
            CompanyId = companyId,
            LastModifiedUserId = createdBy,
        };
        
        scheme.Update(dto);

        await context.ApplicationUserWorkSchemes.AddAsync(scheme);

        await context.SaveChangesAsync();
        
        var user = await FindByIdAsync(scheme.UserId);
        
        cache.UpdateOrCreateUser(user);

        return scheme.Id;
    }

    /// <summary>
    /// Updates a user's scheme and refreshes that user in the cache. An id that does not belong to
    /// the user throws.
    /// </summary>
    public async Task UpdateWorkScheme(int id, string userId, WorkSchemeDto dto, string updatedByUserId)
    {
        var scheme = await context.ApplicationUserWorkSchemes.FirstOrDefaultAsync(s => s.Id == id && s.UserId == userId);

        if (scheme is null)
        {
            throw new NoNullAllowedException(nameof(scheme));
        }

        // The overtime-balance check runs only when the period, the start month, the daily limit,
        // the daily norm, the weekly norm or the yearly overtime limit changes. It tests the
        // scheme's current start date. Changing only the weekly limit or the alert flags is never
        // blocked. Convert.ToInt16 throws OverflowException for minute values above 32767.
        if ((scheme.BillingPeriod != dto.BillingPeriod ||
            scheme.BillingPeriodStartDate != dto.BillingPeriodStartDate.ToDateTime().GetFirstDayOfMonth() ||
            scheme.DailyLimit != Convert.ToInt16(dto.DailyLimit.TimeToMinutes()) ||
            scheme.DailyNorm != Convert.ToInt16(dto.DailyNorm.TimeToMinutes()) ||
            scheme.WeeklyNorm != Convert.ToInt16(dto.WeeklyNorm.TimeToMinutes()) ||
            scheme.OvertimeYearLimit != dto.OvertimeYearLimit.GetValueOrDefault()) &&
            await BlockBillingPeriodEditAsync(scheme.CompanyId, userId, scheme.BillingPeriodStartDate.ToDateOnly()))
        {
            throw new SepException("Deleting work scheme blocked by overtime balance");
        }
        
        scheme.Update(dto);
        scheme.LastModifiedUserId = updatedByUserId;

        await context.SaveChangesAsync();
        
        var user = await FindByIdAsync(scheme.UserId);
        
        cache.UpdateOrCreateUser(user);
    }
    
    /// <summary>
    /// Copies login and lockout fields onto the cached instance in place, so other readers of the
    /// cache see them at once. A user who is not cached is left alone and is not added.
    /// </summary>
    public void UpdateCacheUser(ApplicationUser domainUser)
    {
        var cachedUser = cache.FindUser(domainUser.Id);

        if (cachedUser is null)
        {
            return;
        }

        cachedUser.LastLogin = domainUser.LastLogin;
        cachedUser.FirstLogin = domainUser.FirstLogin;
        cachedUser.Blocked = domainUser.Blocked;
        cachedUser.BlockedTo = domainUser.BlockedTo;
        cachedUser.BlockedToCount = domainUser.BlockedToCount;
        cachedUser.AccessFailedCount = domainUser.AccessFailedCount;
        cachedUser.PasswordWasReset = domainUser.PasswordWasReset;
    }
    
    public void ReloadCacheUsers()
    {
        // Hangfire runs the job later on a worker, so the cache has not changed yet when this
        // returns.
        backgroundJobClient.Enqueue(() => LoadUsers());
    }

    public void ReloadFilteredCacheUsers(List<string> ids)
    {
        // Hangfire serialises the id list into the job, so the list the caller passed is not
        // shared with the job.
        backgroundJobClient.Enqueue(() => LoadFilteredUsers(ids));
    }

    /// <summary>
    /// Replaces the whole cached set with a fresh untracked load of every user except "importer".
    /// </summary>
    public async Task LoadUsers()
    {
        var users = await GetAllAsync(asNoTracking: true);

        cache.SetUsers(users);
    }
    
    /// <summary>
    /// Adds or updates only the users it finds. Ids missing from the database stay in the cache
    /// unchanged.
    /// </summary>
    public async Task LoadFilteredUsers(List<string> ids)
    {
        var users = await GetAllAsync(ids: ids, asNoTracking: true);

        foreach (var user in users)
        {
            cache.UpdateOrCreateUser(user);
        }
    }
    
    /// <summary>
    /// Counts cached users with at least one enabled link to the company. new Guid throws
    /// FormatException when companyId is not a valid GUID string.
    /// </summary>
    public int GetCountOfActiveUsers(string companyId)
    {
        var guidId = new Guid(companyId);
        
        return cache.Users
            .Count(user => user
                .ApplicationUserCompany.Any(c 
                    => c.CompanyId == guidId 
                        && !c.Disabled));
    }

    /// <summary>
    /// Base query for cache loads. A null ids or companyId means no filter on it, while an empty
    /// ids list returns no users. The result is ordered by last name and then first name.
    /// asNoTracking is used for cache loads, so the cached objects are not tied to this context.
    /// </summary>
    public async Task<List<ApplicationUser>> GetAllAsync(Guid? companyId = null, List<string> ids = null, CancellationToken token = default, bool asNoTracking = false)
    {
        var reference = UserReference.Where(c => c.UserName != "importer").AsQueryable();

        if (ids is not null)
        {
            // Distinct inside the expression is applied to the parameter list before EF turns it
            // into an IN list.
            reference = reference.Where(c => ids.Distinct().Contains(c.Id));
        }
        
        if (companyId is not null)
        {
            reference = reference.Where(c => c.ApplicationUserCompany.Any(q => q.CompanyId == companyId));
        }

        reference = reference.OrderBy(c => c.LastName).ThenBy(user => user.FirstName);
        
        if(asNoTracking)
        {
            reference = reference.AsNoTracking();
        }
        
        return await reference.AsSplitQuery().ToListAsync(token);
    }

    /// <summary>
    /// Counts cached users whose first and last names, compared case-insensitively in the current
    /// culture, both match and who have at least one company link whose non-blank email matches.
    /// </summary>
    public int FindUsersCount(string email, string firstName, string lastName)
    {
        return cache.Users.Count(c => c.ApplicationUserCompany
            .Any(u => !string.IsNullOrWhiteSpace(u.Email) && u.Email.Equals(email, StringComparison.CurrentCultureIgnoreCase)) && c.FirstName.Equals(firstName, StringComparison.CurrentCultureIgnoreCase) &&
              c.LastName.Equals(lastName, StringComparison.CurrentCultureIgnoreCase));
    }

    public int FindUsersCount(string email)
    {
        // Upper-cased here, and the comparison is left to AnyCompanyByEmail.
        email = email.ToUpper();
        return cache.GetUsers()
            .Count(user => user.AnyCompanyByEmail(email));
    }

    /// <summary>
    /// Finds the id in the cache and then loads the tracked user from the database. FirstAsync
    /// throws if the cached user is no longer in the database.
    /// </summary>
    public async Task<ApplicationUser> Find(string email)
    {
        email = email.ToUpper();

        var user = cache.GetUsers()
            .FirstOrDefault(a => a.AnyCompanyByEmail(email));

        if (user is null)
        {
            return null;
        }
        
        return await this.UserReferenceNoLimit.FirstAsync(c => c.Id == user.Id);
    }
    
    public ApplicationUser FindByLoginFromCache(string login)
    {
        // Trimmed and upper-cased before matching. The result is the cached object itself, not a
        // database load.
        login = login.ToUpper().Trim();

        return cache.GetUsers()
            .FirstOrDefault(user => user.AnyCompanyByUserName(login, true));
    }

    /// <summary>
    /// Find import user.
    /// Do not use cache! Name might change in future
    /// </summary>
    public async Task<ApplicationUser> FindImportUser()
    {
        // FirstAsync throws when no "importer" account exists. Callers get an exception, not null.
        return await this.UserReferenceNoLimit.FirstAsync(c => c.UserName == "importer");
    }

    public async Task<ApplicationUser> FindByLoginAsync(string login)
    {
        // Same normalisation as FindByLoginFromCache, but AnyCompanyByUserName is called without
        // the second argument.
        login = login.ToUpper().Trim();

        var userFromCache = cache.GetUsers()
            .FirstOrDefault(user => user.AnyCompanyByUserName(login));

        if (userFromCache is null)
        {
            return null;
        }
        
        return await this.UserReferenceNoLimit.FirstAsync(c => c.Id == userFromCache.Id);
    }

    public async Task<ApplicationUser> Find(string email, string firstName, string lastName)
    {
        // All three inputs are trimmed and upper-cased. The cached names are upper-cased but not
        // trimmed, and a null cached name never matches.
        email = email.ToUpper().Trim();
        firstName = firstName.ToUpper().Trim();
        lastName = lastName.ToUpper().Trim();

        var userFromCache = cache.GetUsers()
            .FirstOrDefault(user => user.FirstName?.ToUpper() == firstName && 
                     user.LastName?.ToUpper() == lastName && 
                     user.AnyCompanyByEmail(email));
        
        if (userFromCache is null)
        {
            return null;
        }
        
        return await this.UserReferenceNoLimit.FirstAsync(c => c.Id == userFromCache.Id);
    }

    public async Task<ApplicationUser> FindByGoogleIdAsync(string googleId)
    {
        return await UserReferenceNoLimit.FirstOrDefaultAsync(c => c.GoogleId == googleId);
    }

    public async Task<ApplicationUser> FindByFacebookIdAsync(string facebookId)
    {
        return await UserReferenceNoLimit.FirstOrDefaultAsync(c => c.FacebookId == facebookId);
    }

    /// <summary>
    /// Blank input returns null without a query. Otherwise this gives the first user with that
    /// domain login.
    /// </summary>
    public async Task<ApplicationUser> FindByAdUserAsync(string adUser)
    {
        if (string.IsNullOrWhiteSpace(adUser))
        {
            return null;
        }

        // The count method below shows how many users hold this login.
        return await UserReferenceNoLimit.FirstOrDefaultAsync(c => c.DomainUser == adUser);
    }

    public async Task<int> FindByAdUsersCountAsync(string adUser)
    {
        if (string.IsNullOrWhiteSpace(adUser))
        {
            return 0;
        }

        // Counts directly in the database, not in the cache, so it also sees users the cache does
        // not yet hold.
        return await context.Users.CountAsync(user => user.DomainUser == adUser);
    }
    
    /// <summary>
    /// With relations, the user comes through UserReferenceNoLimit. Without them, a bare tracked
    /// user is loaded. A blank id returns null with no query.
    /// </summary>
    public async Task<ApplicationUser> FindByIdAsync(string id, bool includeRelations = true)
    {
        if (string.IsNullOrWhiteSpace(id))
        {
            return null;
        }

        if (includeRelations)
        {
            return await UserReferenceNoLimit.FirstOrDefaultAsync(c => c.Id == id);
        }
        
        return await context.Users.FirstOrDefaultAsync(c => c.Id == id);
    }
    
    /// <summary>
    /// The user with the roles, groups, deputies and company links a cached user carries.
    /// </summary>
    public Task<ApplicationUser> FindByIdWithRolesAsync(string id)
        => UserReferenceNoLimit.FirstOrDefaultAsync(c => c.Id == id);

    /// <summary>
    /// Only marks the user graph for update in the context. Nothing is written until a caller
    /// saves.
    /// </summary>
    public void Update(ApplicationUser user)
        => context.Users.Update(user);

    /// <summary>
    /// Only stages the removal. The caller must save.
    /// </summary>
    public void RemoveAdditionalPermission(AdditionalUserPermission additionalUserPermission)
    {
        context.AdditionalUserPermissions.Remove(additionalUserPermission);
    }
    
    /// <summary>
    /// Returns true when newBillingPeriodStartDate falls between the start of the scheme in effect
    /// at the user's earliest overtime-balance application and the end of the billing period that
    /// holds the latest such application.
    /// </summary>
    private async Task<bool> BlockBillingPeriodEditAsync(Guid companyId, string userId, DateOnly newBillingPeriodStartDate, CancellationToken cancellationToken = default)
    {
        // Two round trips read the earliest and the latest application start dates. With no
        // applications, both are null and the edit is never blocked.
        var query = context.UserApplicationOvertimeBalances.AsNoTracking()
            .Where(x => x.UserApplication.OwnerId == userId && x.UserApplication.CompanyId == companyId)
            .OrderBy(x => x.UserApplication.StartDate.Date)
            .Select(x => (DateTime?)x.UserApplication.StartDate);

        var startDateByOvertimeBalance = (await query.FirstOrDefaultAsync(cancellationToken))?.Date;
        var endDateByOvertimeBalance = (await query.LastOrDefaultAsync(cancellationToken))?.Date;
        
        if (startDateByOvertimeBalance is null || endDateByOvertimeBalance is null) return false;

        // Example: a scheme starting on the 1st of M with 3-month periods, and a latest
        // application on the 10th of M+4, gives a window [1st of M, 1st of M+6). A new start in
        // M+5 is blocked, and one on the 1st of M+6 is allowed.
        var scheme =
            GetWorkScheme(companyId, userId, startDateByOvertimeBalance.Value.ToDateOnly());
        var startEndPeriod =
            CalculateBillingPeriodDates(companyId, userId, endDateByOvertimeBalance.Value.ToDateOnly());

        if (scheme is not null && startEndPeriod is not null)
        {
            var planStartBillingPeriod = scheme.BillingPeriodStartDate.ToDateOnly();
            var planEndBillingPeriod = startEndPeriod.Value.DateTo;

            return planStartBillingPeriod <= newBillingPeriodStartDate &&
                   planEndBillingPeriod > newBillingPeriodStartDate;
        }

        return false;
    }

    /// <summary>
    /// Picks the work time type a user should start with. First the company default if allowed,
    /// then the type of the user's newest cached WorkTime entry if allowed, then the first allowed
    /// type in this dictionary's order. FirstAsync throws if the company does not exist.
    /// </summary>
    public async Task<WorkTimeType> GetDefaultWorkTimeTypeAsync(Guid companyId, string userId, string? permissionUserId = null)
    {
        var selectedWorkType = await context.Companies.Select(c => new {c.Id, c.DefaultWorkTimeType})
            .FirstAsync(c => c.Id == companyId);
        // Permissions can come from another user (permissionUserId) while the history lookup still
        // uses userId.
        var permissionUser = cache.FindUser(permissionUserId ?? userId);
        
        var permissions = permissionUser.GetUserPermissions(companyId.ToString(), cache);
        
        // Each type is allowed when the user holds the permission paired with it here. A type
        // missing from the dictionary reads as false through GetValueOrDefault.
        Dictionary<WorkTimeType, bool> workTimeTypes = new()
        {
            {WorkTimeType.Office, permissions.Contains(AuthRoles.CanCalendarWorkTimeTypeWork)},
            {WorkTimeType.HomeOffice, permissions.Contains(AuthRoles.CanCalendarWorkTimeTypeBreak)},
            {WorkTimeType.OnSite, permissions.Contains(AuthRoles.CanCalendarWorkTimeTypeBusinessExit)},
            {WorkTimeType.OnJobDelegation, permissions.Contains(AuthRoles.CanCalendarWorkTimeTypePrivateExit)},
            {WorkTimeType.OnJobDelegationHomeOffice, permissions.Contains(AuthRoles.CanCalendarWorkTimeTypeSpecialExit)},
            {WorkTimeType.OnBusinessTrip, permissions.Contains(AuthRoles.CanCalendarWorkTimeTypeRemoteWork)},
            {WorkTimeType.OnBusinessTripHomeOffice, permissions.Contains(AuthRoles.CanCalendarWorkTimeTypePresence)},
            {WorkTimeType.OvertimeOrLongerWork, permissions.Contains(AuthRoles.CanCalendarWorkTimeTypeRemoteWorkOccasional)},
            {WorkTimeType.ProfessionalDevelopment, permissions.Contains(AuthRoles.CanCalendarWorkTimeTypePresenceRemoteWork)},
            {WorkTimeType.OnDelegationByEmployer, permissions.Contains(AuthRoles.CanCalendarWorkTimeTypePresenceRemoteWorkOccasional)},
            {WorkTimeType.OnDelegationByEmployerHomeOffice, permissions.Contains(AuthRoles.CanCalendarWorkTimeTypePresenceByDayNorm)},
            {WorkTimeType.RemoteWorkOccasional, permissions.Contains(AuthRoles.CanCalendarWorkTimeTypePresenceRemoteWorkByDayNorm)},
            {WorkTimeType.OnCallDuty, permissions.Contains(AuthRoles.CanCalendarWorkTimeTypePresenceRemoteWorkOccasionalByDayNorm)}
        };

        if (workTimeTypes.GetValueOrDefault(selectedWorkType.DefaultWorkTimeType))
        {
             return selectedWorkType.DefaultWorkTimeType;
        }

        // "Newest" means the highest Id among the cached entries. With no entries this gives the
        // enum default, which is then checked like any other value.
        var companyLastUserChoiceByDate = workTimeCache.Where(wt => wt.UserId == userId).OrderByDescending(wt => wt.Id).Select(wt => wt.TimeType).FirstOrDefault();
        if (workTimeTypes.GetValueOrDefault(companyLastUserChoiceByDate))
        {
            return companyLastUserChoiceByDate;
        }
        
        // When nothing is allowed, the default pair is returned and its key is the enum's zero
        // value.
        var typePermission = workTimeTypes.FirstOrDefault(kvp => kvp.Value).Key;

        return typePermission;
    }

    /// <summary>
    /// Totals the planned norm and the scheduled time over the period, plus the share of each that
    /// falls in the month of dateToFetch. Months are matched by month number only, so a period
    /// longer than a year adds the same month of every year into the FromMonth totals.
    /// </summary>
    private WorkSchemeDetails CalculateWorkSchemeDetails(DateTime startDate, DateTime endDate, DateTime dateToFetch, IEnumerable<CalendarDay> schedules, ApplicationUserWorkScheme scheme)
    {
        WorkSchemeDetails results = new WorkSchemeDetails
        {
            Holidays = Holidays.CountOfHolidaysBetweenDates(startDate, endDate),
            StartDate = startDate.ToUnixTimestamp(),
            EndDate = endDate.ToUnixTimestamp()
        };

        foreach (var yearMonth in startDate.EachMonth(endDate))
        {
            // Each month's norm in hours is turned into ticks, so 168 hours adds
            // TimeSpan.FromHours(168).Ticks.
            var workTimeTicks = TimeSpan.FromHours(CalculatePeriodNorm(yearMonth.Year, yearMonth.Month, scheme)).Ticks;
            if (yearMonth.Month == dateToFetch.Month)
            {
                results.PlannedHoursToWorkTicksFromMonth += workTimeTicks;
            }
            results.PlannedHoursToWorkTicks += workTimeTicks;
        }
        
        // Odd tick totals are bumped by one so the stored totals are always even. For example 1001
        // becomes 1002.
        if (results.PlannedHoursToWorkTicks % 2 != 0)
        {
            results.PlannedHoursToWorkTicks += 1;
        }

        if (results.PlannedHoursToWorkTicksFromMonth % 2 != 0)
        {
            results.PlannedHoursToWorkTicksFromMonth += 1;
        }
        
        // Scheduled time is summed over every calendar day passed in. The callers have already
        // limited those days to this period.
        foreach (var schedule in schedules)
        {
            results.CurrentHoursToWorkTicks += schedule.ScheduleWorkHoursTicks;
            if (schedule.Day.Month == dateToFetch.Month)
            {
                results.CurrentHoursToWorkTicksFromMonth += schedule.ScheduleWorkHoursTicks; 
            }
        }
        
        return results;
    }
}
