/*
 * Runs company-scoped maintenance jobs over user applications and work times through EF Core.
 * RemoveRejectedApplications and RemoveImportedWorkTimes load matching rows, mark them and their
 * dependent rows for removal, save once, and only then evict the removed ids from their caches.
 * RecalculateOvertimeCollectFromUserApplications reads the company's overtime configuration,
 * cancels pending overtime-collect applications one at a time and re-submits each through the
 * overtime service. It reports the outcome to the requesting user as a toast through the hub
 * service. The methods share only the injected context, caches and services, and need no call
 * order among themselves.
 */
using Domain.WorkTimes;
using Application.Core.Errors;
using Application.Core.Helpers;
using Application.Core.Models;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.Core.Service;
using Application.Core.Solid.Cache;
using Application.Helpers;
using Application.Core;
using Domain;
using Domain.Common;
using Domain.Dto;
using Domain.Enums;
using Domain.Helpers;
using static Domain.Helpers.StaticTranslations;
using Domain.UserApplications;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Linq.Expressions;
using Application.Abstractions;
using Application.Signalr;

namespace Infrastructure.Managers;

/// <summary>
/// Holds no mutable state of its own, so each call works only with the scoped context and services
/// it was built with.
/// </summary>
internal sealed class ServiceManager : IServiceManager
{
    /// <summary>
    /// _context is used for tracked queries, raw SQL and bulk removal, while _unitOfWork supplies
    /// the no-tracking configuration read and the per-application commit after a cancel.
    /// </summary>
    private readonly IAppDbContext _context;
    private readonly ICacheService<UserApplication, UserApplicationCacheModel> _userApplicationCache;
    private readonly ICacheService<WorkTime, WorkTimeCacheModel> _workTimeCache;
    private readonly IUserApplicationOvertimeService _userApplicationOvertimeService;
    private readonly IUserApplicationRepository _userApplicationRepository;
    private readonly IUnitOfWork _unitOfWork;
    private readonly ILogger<ServiceManager> _logger;
    private readonly IAppHubService _hubService;

    public ServiceManager(
        IAppDbContext context,
        ICacheService<UserApplication, UserApplicationCacheModel> userApplicationCache,
        ICacheService<WorkTime, WorkTimeCacheModel> workTimeCache,
        IUserApplicationOvertimeService userApplicationOvertimeService,
        IUserApplicationRepository userApplicationRepository,
        IUnitOfWork unitOfWork,
        ILogger<ServiceManager> logger,
        IAppHubService hubService)
    {
        _context = context;
        _userApplicationCache = userApplicationCache;
        _workTimeCache = workTimeCache;
        _userApplicationOvertimeService = userApplicationOvertimeService;
        _userApplicationRepository = userApplicationRepository;
        _unitOfWork = unitOfWork;
        _logger = logger;
        _hubService = hubService;
    }

    public async Task RemoveRejectedApplications(Guid companyId, DateTime? startDate = null)
    {
        // A null startDate becomes DateTime.MinValue, so the date filter keeps every rejected or
        // cancelled application of the company.
        startDate ??= DateTime.MinValue;
        // The Includes load the dependent collections into the tracker, so the single RemoveRange
        // below can also remove these loaded children when SaveChangesAsync runs.
        var applications = await _context.UserApplications.Include(x => x.UsedBalances)
            .Include(c => c.Attachments)
            .Include(x => x.DelegationAdvancePayments)
            .Include(x => x.DelegationAdvancePaymentAcceptances)
            .Include(x => x.HrItems)
            .Include(x => x.Acceptances)
            .Include(x => x.Emails)
            .Include(x => x.HrValues)
            .Where(c => c.StartDate >= startDate.Value)
            .Where(application => application.Status == ApplicationStatus.Odrzucony
                                  || application.Status == ApplicationStatus.Anulowany)
            .Where(application => application.ErpStatus == ErpStatus.Brak
                                  || application.ErpStatus == ErpStatus.Brak)
            .Where(c => c.CompanyId == companyId)
            .ToListAsync();
        var applicationIdsList = applications.Select(x => x.Id).ToList();
        // Ids are handled in groups of 1500, which keeps each raw DELETE below SQL Server's limit
        // of 2100 parameters per statement.
        foreach (var applicationIdsPartitioned in applicationIdsList.Cast<int?>().Batch(1500))
        {
            var ids = applicationIdsPartitioned.ToList();
            // Parameter names restart at @p0 in every group; for ids 7 and 9 the list becomes
            // "@p0, @p1" and each name is bound to its id.
            var sqlParameters = ids.Select((id, index) => new Microsoft.Data.SqlClient.SqlParameter($"@p{index}", id)).ToList();
            var paramsList = string.Join(", ", sqlParameters.Select(p => p.ParameterName));
            var deleteDefaultValuesSql = $"DELETE ApplicationHrItemDefaultValueSnapshots WHERE ApplicationHrItemSnapshotId IN (SELECT Id FROM ApplicationHrItemSnapshots WHERE UserApplicationId IN ({paramsList}))";
            // ExecuteSqlRawAsync runs at once rather than waiting for SaveChangesAsync, so the
            // default-value snapshots are deleted before their parent snapshots are marked for
            // removal.
            await _context.Database.ExecuteSqlRawAsync(deleteDefaultValuesSql, sqlParameters);
            
            var hrItemSnapshots = await _context.ApplicationHrItemSnapshots
                .Include(x => x.HrItems)
                .Where(x => ids.Contains(x.UserApplicationId))
                .ToListAsync();
            // The snapshots, with their HrItems loaded, are only marked here and are deleted
            // together with the applications by the one SaveChangesAsync below.
            _context.ApplicationHrItemSnapshots.RemoveRange(hrItemSnapshots);
        }
        _context.UserApplications.RemoveRange(applications);
        await _context.SaveChangesAsync();
        // Cache eviction comes after the save, so if the save throws, the cached entries are left
        // as they were.
        await _userApplicationCache.RemoveFromCacheRange(applicationIdsList);
    }

    public async Task RecalculateOvertimeCollectFromUserApplications(DateOnly startDate, DateOnly endDate, Guid companyId, string userId, CancellationToken cancellationToken)
    {
        try
        {      
            var overTimeConfig = await _unitOfWork.AsNoTracking.CompanyOvertimeConfigurations
                .FirstOrDefaultAsync(x => x.CompanyId == companyId, cancellationToken);
            // The job runs only when the configuration uses DayHourHoliday and names all three
            // collect application types; any missing value ends it with a warning toast and
            // changes nothing.
            if (overTimeConfig is not {CalculationType: OvertimeCalculationType.DayHourHoliday} || overTimeConfig.DayCollectApplicationId is null ||
            overTimeConfig.HourCollectApplicationId is null || overTimeConfig.HolidayHourCollectApplicationId is null)
            {
                await _hubService.SendToastAsync(new ToastNotificationTargeted
                {
                    CompanyId = companyId,
                    Recipients = new(1){userId},
                    TranslationKey = ToastKeys.UAOvertimeCollectTaskConfigError,
                    Type = ToastNotificationType.Warning,
                }, cancellationToken);
                return;
            }
            // Selects pending-approval collect applications without an ApplicationOvertimeBalance
            // in the date range, then splits them by whether they are day collects (Key true) or
            // hour and holiday-hour collects (Key false). Because endDate is turned into its
            // midnight, an application starting at midnight on endDate is included, while one
            // starting later that day is not.
            var applications = await _context.UserApplications.Include(c => c.Attachments).ThenInclude(c => c.Attachment).ThenInclude(x => x.Definition)
                .ThenInclude(c => c.Roles)
                .Include(x => x.Acceptances)
                .AsNoTracking()
                .Where(x => x.CompanyId == companyId && x.Status == ApplicationStatus.AkceptacjaPrzelozonego 
                && x.ApplicationOvertimeBalance == null
                && (x.ApplicationId == overTimeConfig.DayCollectApplicationId || x.ApplicationId == overTimeConfig.HourCollectApplicationId || x.ApplicationId == overTimeConfig.HolidayHourCollectApplicationId) &&
                x.StartDate >= startDate.ToDateTime(TimeOnly.MinValue) &&
                x.StartDate <= endDate.ToDateTime(TimeOnly.MinValue))
                .GroupBy(x => x.ApplicationId == overTimeConfig.DayCollectApplicationId)
                .ToListAsync(cancellationToken);
            var isDayGroupError = false;
            foreach (var groupApplication in applications.Where(x => x.Key))
            {
                foreach (var application in groupApplication)
                {
                    // The application is first cancelled with a fixed reason text. Only when
                    // Cancel reports success is the change committed and the day collect
                    // re-created for the same owner and start date.
                    if (await _userApplicationRepository.Cancel(application, userId, "Anulowane przez zadanie serwisowe - przeliczanie wniosków o wolne za nadgodziny"))
                    {
                        await _unitOfWork.CompleteAsync(application.Id, CacheType.UserApplicationCache);
                        var result = await _userApplicationOvertimeService.CollectOvertimeDayAsync(companyId,
                            new ApplicationOvertimeCollectDayDto(application.OwnerId,
                                application.StartDate.ToDateOnly()), true, cancellationToken);
                        // A too-small balance stops the rest of this group and later turns into a
                        // warning toast. Any other failed result is neither reported nor stops the
                        // loop.
                        if (result.Failed && result.FirstError == UserApplicationOvertimeErrors.TheBalanceIsTooSmallToCollectThisAmountForOvertime)
                        {
                            isDayGroupError = true;
                            break;
                        }
                    }
                }
            }

            foreach (var groupApplication in applications.Where(x => !x.Key))
            {
                foreach (var application in groupApplication)
                {
                    // Hour-based collects need both times to rebuild the request, so applications
                    // missing either one are skipped and stay uncancelled.
                    if (application.StartTime == null || application.EndTime == null)
                        continue;
                    if (await _userApplicationRepository.Cancel(application, userId, "Anulowane przez zadanie serwisowe - przeliczanie wniosków o wolne za nadgodziny"))
                    {
                        await _unitOfWork.CompleteAsync(application.Id, CacheType.UserApplicationCache);
                        var result = await _userApplicationOvertimeService.CollectOvertimeAsync(companyId,
                            new ApplicationOvertimeCollectTimeDto(application.OwnerId,
                                application.StartTime.Value, application.EndTime.Value), true, cancellationToken);
                        if (result.Failed && result.FirstError == UserApplicationOvertimeErrors.TheBalanceIsTooSmallToCollectThisAmountForOvertime)
                        {
                            // This shares the flag with the day group, so a too-small balance in
                            // either group leads to the same warning toast.
                            isDayGroupError = true;
                            break;
                        }
                    }
                }
            }

            // The toast chosen here reflects only the balance-too-small case; cancels that
            // returned false are not reported.
            if (isDayGroupError)
            {
                await _hubService.SendToastAsync(new ToastNotificationTargeted
                {
                    CompanyId = companyId,
                    Recipients = new(1){userId},
                    TranslationKey = ToastKeys.UAOvertimeCollectTaskWarning,
                    Type = ToastNotificationType.Warning,
                }, cancellationToken);
            }
            else
            {
                await _hubService.SendToastAsync(new ToastNotificationTargeted
                {
                    CompanyId = companyId,
                    Recipients = new(1){userId},
                    TranslationKey = ToastKeys.UAOvertimeCollectTaskSuccess,
                    Type = ToastNotificationType.Success,
                }, cancellationToken);
            }
        }
        catch (Exception e)
        {
            // Any exception, including one thrown partway after some applications were already
            // cancelled and re-collected, is logged and reported to the user as an Info toast
            // instead of being rethrown.
            _logger.LogError(e, e.Message);
            await _hubService.SendToastAsync(new ToastNotificationTargeted
            {
                CompanyId = companyId,
                Recipients = new(1){userId},
                TranslationKey = ToastKeys.UAOvertimeCollectTaskError,
                Type = ToastNotificationType.Info,
            }, cancellationToken);

        }
    }

    public async Task RemoveImportedWorkTimes(Guid companyId, DateTime startDate)
    {
        // Tickets are taken for the company from startDate on, whatever their origin, while work
        // times are limited to imported ones.
        var tickets = await _context.WorkTimeTickets
            .Where(x => x.CompanyId == companyId)
            .Where(x => x.DateTime >= startDate)
            .ToListAsync();
        var workTimes = await _context.WorkTimes
            .Where(time => time.CompanyId == companyId && time.Day >= startDate && time.Origin == WorkTimeOrigin.Imported)
            .ToListAsync();
        var workTimeIds = workTimes.Select(c => c.Id).ToList();
        // This loads every application that has a work time, across all companies, and the
        // filtering by the collected work-time ids happens in memory below.
        var applications = await _context.UserApplications.Where(c => c.WorkTimeId != null).ToListAsync();
        var applicationsToRemove = applications.Where(application => application.WorkTimeId.HasValue)
                .Where(application => workTimeIds.Contains(application.WorkTimeId!.Value))
                .Where(application => application.ErpStatus == ErpStatus.Brak || application.ErpStatus == ErpStatus.Brak)
                .ToList();
        // Each import background row of the company is rewound to startDate with LastKey cleared.
        // These tracked edits are saved by the same SaveChangesAsync as the removals.
        foreach (var workTimeImport in await _context.WorkTimeBackground
                     .Where(background => background.CompanyId == companyId).ToListAsync())
        {
            workTimeImport.StartDate = startDate;
            workTimeImport.LastKey = null;
        }
        _context.UserApplications.RemoveRange(applicationsToRemove);
        _context.WorkTimes.RemoveRange(workTimes);
        _context.WorkTimeTickets.RemoveRange(tickets);
        await _context.SaveChangesAsync();
        // Both caches are evicted only after the save succeeds, using the ids of the work times
        // and applications actually removed.
        await _workTimeCache.RemoveFromCacheRange(workTimeIds, false);
        var userApplicationIds = applicationsToRemove.Select(application => application.Id).ToList();
        await _userApplicationCache.RemoveFromCacheRange(userApplicationIds, false);
    }
}
