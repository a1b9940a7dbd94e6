/*
 * Imports payroll values from a company's ERP integration into the database and keeps the payroll
 * cache and the job queue in step with what was written. ImportPayrollValues pulls the ERP rows
 * for a date range and registers any new period names and period dates first. It then deletes
 * stored values for the affected periods, following the company's integrator type, and inserts the
 * ERP rows for users and HR components it can match. It reports progress and the final outcome to
 * the queue job, and sends a toast to the requesting user. ClearValues deletes the stored values
 * for the periods the ERP returns, and evicts them from the cache.
 */
using System.Linq.Expressions;
using Application;
using Application.Abstractions;
using Application.Controllers;
using Application.Core;
using Application.Core.Jobs;
using Application.Core.Jobs.Payroll;
using Application.Core.Models;
using Application.Core.Repositories;
using Application.Core.Repositories.Job;
using Application.Core.Repositories.Payroll;
using Application.Core.Solid.Cache;
using Application.Signalr;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using static Domain.Helpers.StaticTranslations;

namespace Infrastructure.Repositories;

internal sealed class PayrollRepository : IPayrollRepository
{
    /// <summary>
    /// Database context used for every read and write here; several SaveChangesAsync calls happen
    /// on it within one import.
    /// </summary>
    private readonly IAppDbContext context;
    
    /// <summary>
    /// Source of the ERP payroll rows; both public methods ask it for the same date range shape and
    /// stop if it returns null.
    /// </summary>
    private readonly IErpService erpService;
    
    /// <summary>
    /// Supplies the user list whose per-company foreign ids map ERP employee ids to application
    /// user ids.
    /// </summary>
    private readonly Application.Core.Container.ICache cache;
    
    private readonly ILogger<PayrollRepository> logger;
    
    /// <summary>
    /// Payroll value cache: removed ids are evicted from it, and rows changed during an import are
    /// reloaded into it.
    /// </summary>
    private readonly ICacheService<PayrollValue, PayrollValueCacheModel> payrollCache;
    
    /// <summary>
    /// Holds per-job progress; it is also handed to the queue manager when a job is dequeued.
    /// </summary>
    private readonly IPayrollJobQueueCache payrollJobQueueCache;
    
    private readonly IJobQueueManager jobQueueManager;
    
    private readonly IAppHubService hubService;

    public PayrollRepository(
        IAppDbContext context,
        IErpService erpService,
        Application.Core.Container.ICache cache,
        ILogger<PayrollRepository> logger,
        
        ICacheService<PayrollValue, PayrollValueCacheModel> payrollCache,
        
        IPayrollJobQueueCache payrollJobQueueCache,
        IJobQueueManager jobQueueManager,
        IAppHubService hubService
    )
    {
        this.context = context;
        this.erpService = erpService;
        this.cache = cache;
        this.logger = logger;
        this.payrollCache = payrollCache;
        this.payrollJobQueueCache = payrollJobQueueCache;
        this.jobQueueManager = jobQueueManager;
        this.hubService = hubService;
    }

    /// <summary>
    /// Returns counts of added and updated rows, or null when the ERP returns nothing or any step
    /// throws. When queueJobId is given, the job is always dequeued: as failed on those null paths,
    /// and as successful otherwise. currentUserId only controls whether a toast is sent, and none
    /// is sent on the ERP-null path.
    /// </summary>
    public async Task<ImportResponseModel?> ImportPayrollValues(
        Guid companyId,
        DateTime startDate,
        DateTime endDate, 
        Guid? queueJobId = null, 
        string? currentUserId = null)
    {
        // Captured before any write, so that the final cache reload picks up only rows whose
        // LastModifiedDate is later than the start of this import.
        var now = DateTime.Now;
        try
        {
            var erpType = await context.Companies
                .Where(x => x.Id == companyId)
                .Select(x => x.IntegratorType)
                .FirstOrDefaultAsync();

            var userIds = new Dictionary<int, string>();
            // The ErpId of each user is the first foreign id registered for this company, or the
            // default when the user has none.
            var users = cache
                .GetUsers()
                .Select(c => new
                {
                    c.Id,
                    ErpId = c.ForeignIds.Where(f => f.CompanyId == companyId).Select(x => x.ForeignId).FirstOrDefault()
                }).ToList();
            
            var payrollFromErt = await erpService
                .GetPayrollValue(companyId, startDate, endDate, context);

            // A null result ends the import before anything is written.
            if (payrollFromErt is null)
            {
                if (queueJobId is not null)
                    await jobQueueManager.DequeueJob(queueJobId.Value, false, payrollJobQueueCache);
                
                return null;
            }
            
            var dictionaryFromDb = await context.PayrollValueDictionaries.ToListAsync();
            var periodsFromDb = await context.PayrollValuePeriodDictionaries.ToListAsync();
            
            var payrollValues = new List<PayrollValue>();
            
            var addedDictionaries = new List<PayrollValueDictionary>();
            var addedPeriods = new List<PayrollValuePeriodDictionary>();

            var names = new List<string>();
            names.AddRange(payrollFromErt.Select(x => x.PeriodName).Distinct().ToList());
            // Names are trimmed, and null becomes an empty string, before they are compared. Each
            // new entry is also added to dictionaryFromDb, so two raw names that trim to the same
            // text create only one dictionary row.
            names.ForEach(name =>
            {
                name = name?.Trim() ?? "";
                if (dictionaryFromDb.All(c => c.Value != name))
                {
                    var dictionary = new PayrollValueDictionary
                    {
                        Value = name
                    };

                    dictionaryFromDb.Add(dictionary);
                    addedDictionaries.Add(dictionary);
                }
            });

            var dates = new List<DateTime>();
            dates.AddRange(payrollFromErt.Select(x => x.BasePeriodDate).Distinct().ToList());
            dates.AddRange(payrollFromErt.Select(x => x.TaxPeriodDate).Distinct().ToList());
            dates.AddRange(payrollFromErt.Select(x => x.ZusPeriodDate).Distinct().ToList());
            // The base, tax and ZUS dates of all rows are merged into one distinct set, so a date
            // used by several fields gets a single period row.
            dates.Distinct().ToList().ForEach(date =>
            {
                if (periodsFromDb.All(c => c.Period != date))
                {
                    var dictionary = new PayrollValuePeriodDictionary
                    {
                        Period = date
                    };
                    
                    periodsFromDb.Add(dictionary);
                    addedPeriods.Add(dictionary);
                }
            });

            if (addedDictionaries.Count > 0)
                await context.PayrollValueDictionaries.AddRangeAsync(addedDictionaries);
            
            if (addedPeriods.Count > 0)
                await context.PayrollValuePeriodDictionaries.AddRangeAsync(addedPeriods);
            
            // New dictionary and period rows are saved here, before the loop below looks up their
            // Ids with First.
            await context.SaveChangesAsync();
            
            var responseModel = new ImportResponseModel();
            // Kept as doubles so that counter / allCount divides without integer truncation when
            // progress is computed.
            double allCount = payrollFromErt.Count;
            double counter = 0;
            
            byte previous = 0;
            responseModel.Total = payrollFromErt.Count;
            var employeesIds = payrollFromErt.Select(x => x.EmployeeId).Distinct().ToArray();
            var payrollPeriods = payrollFromErt.Select(x => x.PeriodId);
            var payrollComponentIds = payrollFromErt.Select(x => x.PayrollComponentId).ToArray();
            
            // The three period navigations are included because the Apiexpert branch reads their
            // Period values in RemovePayrollsWithinDateRange.
            var payrollFromDb = await context
                .PayrollValues
                .Include(x => x.BasePeriodDate)
                .Include(x => x.TaxPeriodDate)
                .Include(x => x.ZusPeriodDate)
                .Where(c => 
                    c.CompanyId == companyId &&
                    payrollPeriods.Contains(c.PeriodId))
                .ToListAsync();

            int[] payrollsRemovedIds;
            // Optima drops every stored value for the returned periods. Apiexpert drops only those
            // with at least one period date inside the requested range. Any other integrator type
            // throws, which lands in the catch block and makes the job fail.
            switch (erpType)
            {
                case IntegratorType.Optima:
                    payrollsRemovedIds = payrollFromDb.Select(x => x.Id).ToArray();
                    
                    context.RemoveRange(payrollFromDb);
                    await context.SaveChangesAsync();
                    break;
                
                case IntegratorType.Apiexpert:
                    payrollsRemovedIds = payrollFromDb
                                                .Where(x => RemovePayrollsWithinDateRange(startDate, endDate, x))
                                                .Select(x => x.Id)
                                                .ToArray();
                    
                    context.RemoveRange(payrollFromDb.Where(x => payrollsRemovedIds.Contains(x.Id)));
                    await context.SaveChangesAsync();
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
            
            payrollFromDb.Clear();
            
            // Keeps only HR components of this company whose ElementId matches an ERP payroll
            // component id, projected to the ElementId-to-Id pair used by GetHrComponentId.
            var hrComponents = await context
                .HrComponents
                .Where(c => c.CompanyId == companyId && 
                            c.ElementId.HasValue && 
                            payrollComponentIds.AsEnumerable().Contains(c.ElementId.Value))
                .Select(c => new { c.ElementId, c.Id })
                .ToListAsync();
            
            var hrComponentKeys = new Dictionary<int, int>();

            // Memoises the ERP id to user id mapping. A miss is not cached, but employeesIds is
            // distinct, so each employee is looked up once.
            string? GetUserId(int erpId)
            {
                if (userIds.ContainsKey(erpId))
                    return userIds[erpId];

                var user = users.FirstOrDefault(user => user.ErpId == erpId);
                if (user is null)
                    return null;

                userIds.Add(erpId, user.Id);
                return user.Id;
            }

            // Same memoisation for ERP component ids. Rows whose component has no HR component in
            // this company are skipped by the caller.
            int? GetHrComponentId(int elementId)
            {
                if (hrComponentKeys.TryGetValue(elementId, out var id))
                    return id;

                var hrComponent = hrComponents.FirstOrDefault(c => c.ElementId == elementId);
                if (hrComponent is null)
                    return null;

                hrComponentKeys.Add(elementId, hrComponent.Id);
                return hrComponent.Id;
            }

            // One timestamp shared by every row written in this pass, and taken after now, which
            // the cache reload at the end compares against.
            var lastModifiedDate = DateTime.Now;
            
            foreach (var employee in employeesIds)
            {
                var userId = GetUserId(employee);

                // ERP employees with no matching user are skipped entirely, and their rows do not
                // advance the progress counter.
                if (userId is null)
                    continue;
                
                var payrollsForUser = payrollFromDb
                    .Where(c => c.UserId == userId)
                    .ToList();

                var itemsFromResponse = payrollFromErt.Where(c => c.EmployeeId == employee);
                foreach (var response in itemsFromResponse)
                {
                    // Progress is computed before counter is incremented and is reported only when
                    // its whole-percent value changes. For example, with 200 rows, the fourth row
                    // gives 3 / 200 * 100 = 1.5, which is cast to 1. The final 100 is set after
                    // the loop.
                    var progress = (byte)((counter / allCount) * 100);
                    if (previous != progress)
                    {
                        previous = progress;
                        
                        if (queueJobId.HasValue)
                            payrollJobQueueCache.IncreaseProgress(queueJobId.Value, progress);
                    }

                    counter += 1;
                    
                    var hrComponentId = GetHrComponentId(response.PayrollComponentId);

                    if (hrComponentId.HasValue)
                    {
                        var payroll = payrollsForUser
                                                .FirstOrDefault(payroll => 
                                                    payroll.UserId == userId && 
                                                    payroll.PeriodId == response.PeriodId && 
                                                    payroll.ComponentModelId == hrComponentId.Value);

                        var periodName = response.PeriodName?.Trim() ?? "";
                        // First cannot miss here: every trimmed period name and every period date
                        // was inserted into these lists before the loop.
                        var dictionaryNameId = dictionaryFromDb.First(c => c.Value == periodName).Id;
                        
                        var periodNumber = periodsFromDb.First(c => c.Period == response.BasePeriodDate).Id;
                        var periodTax = periodsFromDb.First(c => c.Period == response.TaxPeriodDate).Id;
                        var periodZus = periodsFromDb.First(c => c.Period == response.ZusPeriodDate).Id;

                        if (payroll is not null)
                        {
                            // Values are compared with a 1e-7 tolerance, so floating-point noise
                            // does not count as a change. The row is still counted as updated and
                            // gets the new LastModifiedDate even when no field differs.
                            if (Math.Abs(payroll.Value - response.PayrollComponentValue) > 0.0000001)
                            {
                                payroll.Value = response.PayrollComponentValue;
                            }

                            if (payroll.BasePeriodDateId != periodNumber)
                            {
                                payroll.BasePeriodDateId = periodNumber;
                            }
                            
                            if (payroll.TaxPeriodDateId != periodTax)
                            {
                                payroll.TaxPeriodDateId = periodTax;
                            }
                            
                            if (payroll.ZusPeriodDateId != periodZus)
                            {
                                payroll.ZusPeriodDateId = periodZus;
                            }
                            
                            if (payroll.PeriodNameDictionaryId != dictionaryNameId)
                            {
                                payroll.PeriodNameDictionaryId = dictionaryNameId;
                            }
                            
                            payroll.LastModifiedDate = lastModifiedDate;
                            responseModel.UpdatedObjects++;
                        }
                        else if (Math.Abs(response.PayrollComponentValue) >= 0.0000001)
                        {
                            responseModel.AddedObjects++;
                            payrollValues.Add(new PayrollValue
                                {
                                    CompanyId = companyId,
                                    UserId = userId,
                                    ComponentModelId = hrComponentId.Value,
                                    Value = response.PayrollComponentValue,

                                    PeriodNameDictionaryId = dictionaryNameId,
                                    
                                    PeriodId = response.PeriodId,
                                    BasePeriodDateId = periodNumber,
                                    TaxPeriodDateId = periodTax,
                                    ZusPeriodDateId = periodZus,
                                    
                                    LastModifiedDate = lastModifiedDate
                                }
                            );
                        }
                    }
                }
            }
            
            if (payrollValues.Count > 0)
                await context.PayrollValues.AddRangeAsync(payrollValues);
            
            if (queueJobId.HasValue)
                payrollJobQueueCache.IncreaseProgress(queueJobId.Value, 100);
            
            // A single save writes the inserts together with any tracked updates. The cache is
            // touched only after this save succeeds.
            await context.SaveChangesAsync();
            // Cache eviction uses the ids that were collected before deletion, because the removed
            // entities are no longer loaded.
            await payrollCache.RemoveFromCacheRange(payrollsRemovedIds);
            await payrollCache.LoadByCondition(c => c.LastModifiedDate > now, context);
            
            if (queueJobId is not null)
                await jobQueueManager.DequeueJob(queueJobId.Value, true, payrollJobQueueCache);

            if (!string.IsNullOrEmpty(currentUserId))
            {
                await hubService.SendToastAsync(new ToastNotificationTargeted
                {
                    CompanyId = companyId,
                    Recipients = [ currentUserId ],
                    TranslationKey = ToastKeys.PayrollImportSuccess,
                    Type = ToastNotificationType.Info
                });
            }
            
            return responseModel;
        }
        catch (Exception e)
        {
            logger.LogError(e.ToString());

            if (queueJobId is not null)
                await jobQueueManager.DequeueJob(queueJobId.Value, false, payrollJobQueueCache);

            if (!string.IsNullOrEmpty(currentUserId))
            {
                await hubService.SendToastAsync(new ToastNotificationTargeted
                {
                    CompanyId = companyId,
                    Recipients = [ currentUserId ],
                    TranslationKey = ToastKeys.PayrollImportError,
                    Type = ToastNotificationType.Error
                });
            }

            return null;
        }
    }
    
    /// <summary>
    /// True when any of the three period dates falls inside the range. Both ends are inclusive, and
    /// the comparison uses the full DateTime values.
    /// </summary>
    private static bool RemovePayrollsWithinDateRange(DateTime startDate, DateTime endDate, PayrollValue payrollsFromDb)
    {
        return  (payrollsFromDb.BasePeriodDate.Period >= startDate && payrollsFromDb.BasePeriodDate.Period <= endDate) ||
                (payrollsFromDb.TaxPeriodDate.Period >= startDate && payrollsFromDb.TaxPeriodDate.Period <= endDate) ||
                (payrollsFromDb.ZusPeriodDate.Period >= startDate && payrollsFromDb.ZusPeriodDate.Period <= endDate);
    }

    /// <summary>
    /// The range arrives as Unix timestamps and is converted to DateTime before the ERP call.
    /// Nothing is removed when the ERP returns null.
    /// </summary>
    public async Task ClearValues(Guid currentCompanyId, ImportPayrollArgs args)
    {
        var payrollFromErt = await erpService.GetPayrollValue(
            currentCompanyId,
            new UnixTimestamp(args.StartDate).ToDateTime(), 
            new UnixTimestamp(args.EndDate).ToDateTime(),
            context
        );

        if (payrollFromErt is null)
            return;

        var payrollPeriodsIds = payrollFromErt.Select(x => x.PeriodId).ToArray();
        // Unlike the import, deletion here ignores the integrator type and the period dates, and
        // takes every stored value of the company in the returned periods.
        List<PayrollValue> payrollsFromDb = await context.PayrollValues
            .Where(c => c.CompanyId == currentCompanyId && payrollPeriodsIds.AsEnumerable().Contains(c.PeriodId))
            .ToListAsync();
        var payrollsIdsToRemoveFromCache = payrollsFromDb.Select(x => x.Id).ToArray();
        
        context.RemoveRange(payrollsFromDb);
        await context.SaveChangesAsync();
        
        // Evicted only after the delete has been saved, so a failed save leaves the cache
        // untouched.
        await payrollCache.RemoveFromCacheRange(payrollsIdsToRemoveFromCache);
    }
}
