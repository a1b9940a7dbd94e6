/*
 * Exports users' overtime balances into HR component values that are marked to be posted to ERP.
 * Handle picks one company or all of them, and SetValuesToHrComponentUsers reads each company's
 * export configuration to choose a path. The simple path writes one set of values per billing
 * period. The complex path splits each billing period into months and rotates through several
 * ordered configurations. Both paths group a user's recent balances, build period briefs and pass
 * eight amounts per brief to SetHrComponentElement, which adds, rewrites or skips a value row.
 * Each company's changes are completed through the unit of work, and then an HR component cache
 * refresh job is queued.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.CaDomain;
using Application.Core;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Helpers;
using Application.Core.Models;
using Application.Core.Repositories.Job;
using Domain;
using Domain.Abstractions;
using Domain.ComplexTypes;
using Domain.Enums;
using Domain.HrComponents;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.HrComponentValues.EventHandlers;

public class UpdateUserApplicationOvertimeExportHrValuesEventHandler : INotificationHandler<UpdateUserApplicationOvertimeExportHrValuesEvent>
{
    private readonly IAppDbContext context;
    private readonly IUnitOfWork unitOfWork;
    private readonly IJobManager jobManager;
    private readonly IApplicationUserRepository applicationUserRepository;
    private readonly ILogger<UpdateUserApplicationOvertimeExportHrValuesEventHandler> logger;
    private readonly ICache cache;

    public UpdateUserApplicationOvertimeExportHrValuesEventHandler(IAppDbContext context, IUnitOfWork unitOfWork,
        IJobManager jobManager, IApplicationUserRepository applicationUserRepository,
        ILogger<UpdateUserApplicationOvertimeExportHrValuesEventHandler> logger, ICache cache)
    {
        this.context = context;
        this.unitOfWork = unitOfWork;
        this.jobManager = jobManager;
        this.applicationUserRepository = applicationUserRepository;
        this.logger = logger;
        {
            this.cache = cache;
        }
    }

    public async Task Handle(UpdateUserApplicationOvertimeExportHrValuesEvent notification, CancellationToken cancellationToken)
    {
        // A null CompanyId selects every company. Each company is then processed on its own, so a
        // failure logged for one company does not stop the loop.
        var companies = await context.Companies.Where(x => !notification.CompanyId.HasValue || x.Id == notification.CompanyId)
            .AsNoTracking().ToListAsync(cancellationToken: cancellationToken);
        foreach (var company in companies)
        {
            await SetValuesToHrComponentUsers(company.Id, notification.OnlySettled, cancellationToken);
        }
    }

    private async Task SetValuesToHrComponentUsers(Guid companyId, bool onlySettled, CancellationToken cancellationToken = default)
    {
        // The timestamp is taken before any queries run and is passed to CompleteAsync together
        // with CacheType.HrComponents.
        var entity = DateTime.Now;

        try
        {
            var overtimeExportConfig = await context.UserApplicationOvertimeExportConfigurations.AsNoTracking().FirstOrDefaultAsync(x => x.CompanyId == companyId, cancellationToken);

            // A company with no export configuration returns before CompleteAsync and before the
            // cache refresh job is queued.
            if (overtimeExportConfig == null)
            {
                return;
            }

            // Only the first configuration row found decides the path. A non-null Order on it
            // sends the company through the monthly, rotating export, which reloads all of that
            // company's configurations.
            if (overtimeExportConfig.Order != null)
            {
                await SetComplexValuesToHrComponentUsers(companyId, onlySettled, cancellationToken);
            }
            else
            {
                // The query loads balances whose application starts no earlier than one year and
                // one month before today. It groups them by application owner, so each group holds
                // one user's balances together with their collects.
                var balances = await context.UserApplicationOvertimeBalances.AsNoTracking()
                    .Include(x => x.UserApplication)
                    .ThenInclude(x => x.UserApplicationOvertimeCollects)
                    .ThenInclude(x => x.CollectingUserApplication).Where(x => x.UserApplication.CompanyId == companyId && x.UserApplication.StartDate >= DateTime.Today.AddYears(-1).AddMonths(-1))
                    .GroupBy(x => x.UserApplication.OwnerId).ToListAsync(cancellationToken: cancellationToken);
                var hrComponentsToExport = GetHrComponentsToExport(overtimeExportConfig).ToArray();
                // This check throws when any of the eight components in the configuration has no
                // Id. The exception is caught below and logged, so nothing is completed for the
                // company.
                if (hrComponentsToExport.Any(x => x.Id == null))
                {
                    throw new SepException("Invalid hr components overtime export configuration. Some of the components are not set.");
                }
                foreach (var userApplicationOvertimeBalances in balances)
                {
                    var user = cache.FindUser(userApplicationOvertimeBalances.Key);

                    var workScheme = applicationUserRepository.GetWorkSchemeList(companyId, userApplicationOvertimeBalances.Key);
                    // Users without any work scheme get no values for any period.
                    if (workScheme == null || workScheme.Count == 0)
                    {
                        continue;
                    }

                    var briefs = CreatePeriodicalBriefs(userApplicationOvertimeBalances.ToList(), companyId, userApplicationOvertimeBalances.Key).ToList();
                    // These rows are loaded with tracking, unlike the other queries, so the
                    // context sees the values that SetHrComponentElement adds or edits on them.
                    var hrComponentUsersFromDb = await context.HrComponentUser.Include(x => x.Values).Where(
                        x => x.ApplicationUserId == user.Id
                             && hrComponentsToExport.Select(h => h.Id).Contains(x.HrComponentModelId)).ToListAsync(cancellationToken);
                    foreach (var brief in briefs)
                    {
                        // With onlySettled set, a period where the owner still has time left to
                        // collect is skipped entirely.
                        if (onlySettled && brief.TotalTimeToCollectByOwner != TimeSpan.Zero)
                        {
                            continue;
                        }
                        var start = brief.Start;
                        var end = brief.End;
                        // All eight values written for one brief share this Guid, which ties them
                        // together as one group.
                        var groupingGuid = Guid.NewGuid();
                        SetHrComponentElement(hrComponentUsersFromDb, overtimeExportConfig.ToPay50, brief.TimePayedFromUserApplication, start, end, user, groupingGuid);
                        SetHrComponentElement(hrComponentUsersFromDb, overtimeExportConfig.ToPay100, brief.TimePayedFromHolidayUserApplication, start, end, user, groupingGuid);
                        // Collected50 sums only TimeCollectedFromUserApplication over all
                        // collects, and Collected100 below sums only the holiday part.
                        SetHrComponentElement(hrComponentUsersFromDb, overtimeExportConfig.Collected50, brief.Collects.Aggregate(TimeSpan.Zero, (acc, val) => acc + val.TimeCollectedFromUserApplication), start, end, user, groupingGuid);
                        SetHrComponentElement(hrComponentUsersFromDb, overtimeExportConfig.Collected100, brief.Collects.Aggregate(TimeSpan.Zero, (acc, val) => acc + val.HolidayTimeCollectedFromUserApplication), start, end, user, groupingGuid);
                        // The manager and owner totals split the collects by AsOwner, and each
                        // adds both the regular and the holiday collected time.
                        SetHrComponentElement(hrComponentUsersFromDb, overtimeExportConfig.CollectedManagerMonth, brief.Collects.Where(x => x.AsOwner == false).Aggregate(TimeSpan.Zero, (acc, val) => acc + val.TimeCollectedFromUserApplication + val.HolidayTimeCollectedFromUserApplication), start, end, user, groupingGuid);
                        SetHrComponentElement(hrComponentUsersFromDb, overtimeExportConfig.CollectedOwnerMonth, brief.Collects.Where(x => x.AsOwner).Aggregate(TimeSpan.Zero, (acc, val) => acc + val.TimeCollectedFromUserApplication + val.HolidayTimeCollectedFromUserApplication), start, end, user, groupingGuid);
                        SetHrComponentElement(hrComponentUsersFromDb, overtimeExportConfig.Period50, brief.TotalTimeFromUserApplication, start, end, user, groupingGuid);
                        SetHrComponentElement(hrComponentUsersFromDb, overtimeExportConfig.Period100, brief.TotalTimeFromHolidayUserApplication, start, end, user, groupingGuid);
                    }
                }
            }
            // This step runs after either path succeeds.
            await unitOfWork.CompleteAsync(entity, CacheType.HrComponents);
            jobManager.EnqueueHrComponentCacheRefresh(companyId);
        }
        catch (Exception e)
        {
            {
                // The exception is logged and swallowed, so the company's changes are not
                // completed and no refresh job is queued for it.
                logger.LogError(e, e.Message);
            }
        }
    }

    /// <summary>
    /// Each configuration yields its eight elements in a fixed order. The elements may have a null
    /// Id, so callers either reject them or filter them out.
    /// </summary>
    private static IEnumerable<HrComponentElementParent> GetHrComponentsToExport(params IEnumerable<UserApplicationOvertimeExportConfiguration> overtimeExportConfigs)
    {
        foreach (var overtimeExportConfig in overtimeExportConfigs)
        {
            yield return overtimeExportConfig.ToPay50;
            yield return overtimeExportConfig.Collected50;
            yield return overtimeExportConfig.ToPay100;
            yield return overtimeExportConfig.Collected100;
            yield return overtimeExportConfig.Period50;
            yield return overtimeExportConfig.Period100;
            yield return overtimeExportConfig.CollectedManagerMonth;
            yield return overtimeExportConfig.CollectedOwnerMonth;
        }
    }

    private async Task SetComplexValuesToHrComponentUsers(Guid companyId, bool onlySettled, CancellationToken cancellationToken)
    {
        // The lookup in SetValuesToHrComponentUsers found at least one row for this company, so
        // the array is never empty and the modulo below cannot divide by zero.
        var overtimeExportConfigs = await context.UserApplicationOvertimeExportConfigurations.AsNoTracking().Where(x => x.CompanyId == companyId).OrderBy(x => x.Order).ToArrayAsync(cancellationToken);
        if (overtimeExportConfigs.Any(x => x.Order == null))
        {
            // Mixing ordered and unordered configurations is rejected. The caller's catch logs
            // this error.
            throw new SepException("Invalid hr components complex configuration.");
        }
        var balances = await context.UserApplicationOvertimeBalances.AsNoTracking()
            .Include(x => x.UserApplication)
            .ThenInclude(x => x.UserApplicationOvertimeCollects)
            .ThenInclude(x => x.CollectingUserApplication).Where(x => x.UserApplication.CompanyId == companyId && x.UserApplication.StartDate >= DateTime.Today.AddYears(-1).AddMonths(-1))
            .GroupBy(x => x.UserApplication.OwnerId).ToListAsync(cancellationToken: cancellationToken);
        // Unlike the simple path, components without an Id are filtered out here instead of
        // causing an error.
        var hrComponentsToExport = GetHrComponentsToExport(overtimeExportConfigs).Where(x => x.Id != null).ToArray();
        foreach (var userApplicationOvertimeBalances in balances)
        {
            {
                var user = cache.FindUser(userApplicationOvertimeBalances.Key);
                var workScheme = applicationUserRepository.GetWorkSchemeList(companyId, userApplicationOvertimeBalances.Key);
                if (workScheme == null || workScheme.Count == 0)
                {
                    continue;
                }
                var briefs = CreatePeriodicalMonthBriefs(userApplicationOvertimeBalances.ToList(), companyId, userApplicationOvertimeBalances.Key).ToList();
                var hrComponentUsersFromDb = await context.HrComponentUser
                    .Include(x => x.Values)
                    .Where(x => x.ApplicationUserId == user.Id && hrComponentsToExport.Select(h => h.Id).Contains(x.HrComponentModelId)).ToListAsync(cancellationToken);
                // The last period starts at MinValue, so the first brief always counts as a new
                // billing period.
                var lastBillingPeriod = (DateOnly.MinValue, DateOnly.MinValue);
                var order = 0;
                var groupingGuid = Guid.Empty;
                foreach (var (brief, billingPeriod) in briefs)
                {
                    // Month briefs of one billing period come out one after another, so a change
                    // of period resets the rotation and starts a new grouping Guid. All months in
                    // that period share the Guid.
                    if (lastBillingPeriod.Item1 != billingPeriod.Item1 || lastBillingPeriod.Item2 != billingPeriod.Item2)
                    {
                        order = 0;
                        groupingGuid = Guid.NewGuid();
                    }
                    // The period is recorded before the onlySettled skip, so skipped months still
                    // belong to the current group but do not advance the rotation.
                    lastBillingPeriod = billingPeriod;
                    if (onlySettled && brief.TotalTimeToCollectByOwner != TimeSpan.Zero)
                    {
                        continue;
                    }
                    var start = brief.Start;
                    var end = brief.End;
                    // A month range that reaches outside its billing period is skipped and
                    // restarts the rotation at the first configuration.
                    if (start < billingPeriod.Item1 || end >= billingPeriod.Item2)
                    {
                        order = 0;
                        continue;
                    }
                    // The configurations are taken in Order, cycling. With two configurations, the
                    // first, second and third valid months of a period use configurations 0, 1 and
                    // 0.
                    var iterator = order % overtimeExportConfigs.Length;
                    var selected = overtimeExportConfigs[iterator];
                    order++;
                    // Each value is dated at the billing period end for both its start and its
                    // end. minusDay is false, so the stored end date is not moved back a day.
                    var effDate = billingPeriod.Item2;
                    SetHrComponentElement(hrComponentUsersFromDb, selected.ToPay50, brief.TimePayedFromUserApplication, effDate, effDate, user, groupingGuid, minusDay: false);
                    SetHrComponentElement(hrComponentUsersFromDb, selected.ToPay100, brief.TimePayedFromHolidayUserApplication, effDate, effDate, user, groupingGuid, minusDay: false);
                    SetHrComponentElement(hrComponentUsersFromDb, selected.Collected50, brief.Collects.Aggregate(TimeSpan.Zero, (acc, val) => acc + val.TimeCollectedFromUserApplication), effDate, effDate, user, groupingGuid, minusDay: false);
                    SetHrComponentElement(hrComponentUsersFromDb, selected.Collected100, brief.Collects.Aggregate(TimeSpan.Zero, (acc, val) => acc + val.HolidayTimeCollectedFromUserApplication), effDate, effDate, user, groupingGuid, minusDay: false);
                    SetHrComponentElement(hrComponentUsersFromDb, selected.CollectedManagerMonth, brief.Collects.Where(x => x.AsOwner == false).Aggregate(TimeSpan.Zero, (acc, val) => acc + val.TimeCollectedFromUserApplication + val.HolidayTimeCollectedFromUserApplication), effDate, effDate, user, groupingGuid, minusDay: false);
                    SetHrComponentElement(hrComponentUsersFromDb, selected.CollectedOwnerMonth, brief.Collects.Where(x => x.AsOwner).Aggregate(TimeSpan.Zero, (acc, val) => acc + val.TimeCollectedFromUserApplication + val.HolidayTimeCollectedFromUserApplication), effDate, effDate, user, groupingGuid, minusDay: false);
                    SetHrComponentElement(hrComponentUsersFromDb, selected.Period50, brief.TotalTimeFromUserApplication, effDate, effDate, user, groupingGuid, minusDay: false);
                    SetHrComponentElement(hrComponentUsersFromDb, selected.Period100, brief.TotalTimeFromHolidayUserApplication, effDate, effDate, user, groupingGuid, minusDay: false);
                }
            }
        }
    }

    /// <summary>
    /// The method writes one amount for one configured element. A component without an Id is
    /// ignored. A matching value with the same amount is left as it is, a matching value with a
    /// different amount is rewritten, and otherwise a new value row is added.
    /// </summary>
    private void SetHrComponentElement(List<HrComponentUser> hrComponentUsersFromDb, HrComponentElementParent elementParent, TimeSpan time, DateOnly start, DateOnly end, ApplicationUser user, Guid groupingGuid, bool minusDay = true)
    {
        if (elementParent.Id == null)
        {
            return;
        }

        // A new HrComponentUser is also added to the list, so later calls for the same component
        // in this loop reuse it instead of creating a duplicate.
        var hrComponentUserFromDb = hrComponentUsersFromDb.FirstOrDefault(x => x.HrComponentModelId == elementParent.Id);

        if (hrComponentUserFromDb == null)
        {
            hrComponentUserFromDb = new HrComponentUser()
            {
                HrComponentModelId = elementParent.Id.Value,
                ApplicationUserId = user.Id
            };
            context.HrComponentUser.Add(hrComponentUserFromDb);
            hrComponentUsersFromDb.Add(hrComponentUserFromDb);
        }

        // The amount is stored as total hours with three decimals in invariant culture. For
        // example, 7 hours 30 minutes becomes "7.500".
        var value = time.TotalHours.ToString("F3", CultureInfo.InvariantCulture);

        // Rows match on parent, on the same start day and on an end no later than end. Because
        // stored ends are at most end, a rerun over the same brief finds its earlier rows here.
        if (hrComponentUserFromDb.Values.Any(x => x.ParentId == elementParent.ParentId && x.StartDate?.Date == start.ToDateTime() && x.EndDate?.Date <= end.ToDateTime() && x.Value == value))
        {
            return;
        }

        var anyHrComponentValuesWithTheSameTimelineButDifferentValue = hrComponentUserFromDb.Values.Any(x => x.ParentId == elementParent.ParentId
                                                                                                          && x.StartDate?.Date == start.ToDateTime() && x.EndDate?.Date <= end.ToDateTime());
        // By default the stored end is one day before the brief end, so a brief whose end is its
        // eleventh day is stored as ending on its tenth day.
        var effDate = end.ToDateTime().AddDays(-1);
        if (minusDay == false)
        {
            effDate = end.ToDateTime();
        }
        if (anyHrComponentValuesWithTheSameTimelineButDifferentValue)
        {
            // The first row with the same parent whose start and end match is overwritten and marked
            // ReadyToSync again, so ERP receives the corrected value.
            var hrComponentValueFromDb = hrComponentUserFromDb.Values.FirstOrDefault(x =>
                x.ParentId == elementParent.ParentId &&
                x.StartDate?.Date == start.ToDateTime() &&
                x.EndDate?.Date <= end.ToDateTime());
            if (hrComponentValueFromDb != null)
            {
                hrComponentValueFromDb.Value = value;
                hrComponentValueFromDb.ErpStatus = ErpSynchronizationStatus.NeedToBePostedToErp;
                hrComponentValueFromDb.ErpEndpoint = HRComponentsValuesEndpoints.HRComponentsValues;
                hrComponentValueFromDb.EndDate = effDate;
                return;
            }
        }
        else
        {
            hrComponentUserFromDb.Values.Add(new HrComponentUserValue()
            {
                Guid = groupingGuid,
                ParentId = elementParent.ParentId,
                StartDate = start.ToDateTime(),
                EndDate = effDate,
                Value = value,
                HrComponentUserId = hrComponentUserFromDb.Id,
                ErpStatus = ErpSynchronizationStatus.NeedToBePostedToErp,
                ErpEndpoint = HRComponentsValuesEndpoints.HRComponentsValues
            });
        }
    }

    /// <summary>
    /// The billing period of every balance's application start date is collected into a set.
    /// Several applications in one period therefore give a single brief, and null periods are
    /// dropped.
    /// </summary>
    private IEnumerable<UserApplicationOvertimePeriodBriefExtended> CreatePeriodicalBriefs(List<UserApplicationOvertimeBalance> list, Guid companyId, string userId)
    {
        var briefs = new HashSet<(DateOnly, DateOnly)>();
        foreach (var startDate in list.Select(x => x.UserApplication.StartDate.ToDateOnly()))
        {
            var billingPeriod = applicationUserRepository.CalculateBillingPeriodDates(companyId, userId, startDate);
            if (billingPeriod != null)
            {
                briefs.Add(billingPeriod.Value);
            }
        }

        foreach (var period in briefs)
        {
            // Each brief is built from the user's whole balance list and all of its collects,
            // limited to the period's dates.
            yield return list.CreateExtendedBrief(period.Item1, period.Item2, list.SelectMany(x => x.Collects), false);
        }
    }
    /// <summary>
    /// The method finds billing periods the same way as CreatePeriodicalBriefs. It then yields one
    /// brief per month range of each period, paired with the period, so the caller can detect
    /// period changes and check the month bounds.
    /// </summary>
    private IEnumerable<(UserApplicationOvertimePeriodBriefExtended, (DateOnly, DateOnly))> CreatePeriodicalMonthBriefs(List<UserApplicationOvertimeBalance> list, Guid companyId, string userId)
    {
        var briefs = new HashSet<(DateOnly, DateOnly)>();
        foreach (var startDate in list.Select(x => x.UserApplication.StartDate.ToDateOnly()))
        {
            var billingPeriod = applicationUserRepository.CalculateBillingPeriodDates(companyId, userId, startDate);
            if (billingPeriod != null)
            {
                briefs.Add(billingPeriod.Value);
            }
        }

        foreach (var period in briefs)
        {
            // Month ranges run from the period start to the day before the period end.
            foreach (var (start, end) in period.Item1.EachMonthRange(period.Item2.AddDays(-1)))
            {
                yield return (list.CreateExtendedBrief(start, end, list.SelectMany(x => x.Collects), false), period);
            }
        }
    }
}
