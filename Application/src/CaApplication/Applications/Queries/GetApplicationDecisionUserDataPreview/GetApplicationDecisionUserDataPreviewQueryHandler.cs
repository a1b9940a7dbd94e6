/*
 * Builds a per-user data preview for a decision on an application, based on the preview items
 * configured on that application in the current user's company. Handle finds the application's
 * preview configurations in the application cache and resolves HR component names once. It then
 * walks the requested users in the company's user cache and computes each costly aggregate only
 * when some configuration asks for it. Billing-period delays and absences, unsettled delegations
 * and the worked-time summary come from private helpers backed by the database, the user
 * repository and the time-event service. Every record carries one item per configuration, in
 * configuration order.
 */
using System.Net;
using Application.Core;
using Application.Core.Models.Dto;
using Application.Core.Solid.Cache;
using Application.Core.Solid.HrComponent;
using Application.CaApplication.TimeEvents;
using Application.DomainExtensions;
using Domain;
using Domain.Abstractions;
using Domain.ComplexTypes;
using Domain.Enums;
using Domain.Helpers;
using Domain.TempAbstractions.Messaging;
using Domain.Common;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Applications.Queries.GetApplicationDecisionUserDataPreview;

public sealed class GetApplicationDecisionUserDataPreviewQueryHandler : IQueryHandler<GetApplicationDecisionUserDataPreviewQuery, List<ApplicationDecisionUserDataPreviewRecord>>
{
    private readonly Application.Abstractions.IAppDbContext _context;
    private readonly Application.Abstractions.ICurrentUserService _currentUserService;
    private readonly Application.Core.Container.ICache _cache;
    private readonly ICacheService<HrComponentModel, HrComponentCacheModel> _hrComponentCache;
    private readonly IApplicationUserRepository _applicationUserRepository;
    private readonly IUserTimeEventService _userTimeEventService;
    private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;

    public GetApplicationDecisionUserDataPreviewQueryHandler(
        Application.Abstractions.IAppDbContext context,
        Application.Abstractions.ICurrentUserService currentUserService,
        Application.Core.Container.ICache cache,
        ICacheService<HrComponentModel, HrComponentCacheModel> hrComponentCache,
        IApplicationUserRepository applicationUserRepository,
        IUserTimeEventService userTimeEventService,
        ICacheService<Domain.Application, ApplicationBase> applicationCache)
    {
        _context = context;
        _currentUserService = currentUserService;
        _cache = cache;
        _hrComponentCache = hrComponentCache;
        _applicationUserRepository = applicationUserRepository;
        _userTimeEventService = userTimeEventService;
        _applicationCache = applicationCache;
    }

    /// <summary>
    /// Returns a failure result rather than an empty list when the application is missing or has no
    /// previews. Users are matched by id within the company's cached users, so requested ids absent
    /// from that cache produce no record at all.
    /// </summary>
    public async Task<Result<List<ApplicationDecisionUserDataPreviewRecord>>> Handle(
        GetApplicationDecisionUserDataPreviewQuery request,
        CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        // A missing StartDate falls back to today. Either date is then moved to the first day of
        // the previous month: a reference on day 15 of month M gives day 1 of month M−1, and that
        // date is passed to all three helpers.
        var referenceDate = request.StartDate?.ToDateTime().Date ?? DateTime.Today;
        var firstDayOfCurrentMonth = new DateTime(referenceDate.Year, referenceDate.Month, 1);
        var previousMonthDate = firstDayOfCurrentMonth.AddMonths(-1);

        var users = _cache.GetUsersByCompany(companyId, false)
            .Where(x => request.UserIds.Contains(x.Id));

        // The company check keeps a caller from reading the configuration of another company's
        // application. An id that is not found ends in the same failure as an empty configuration
        // list.
        var previewConfigurations = _applicationCache.GetCache()
            .FirstOrDefault(x => x.Id == request.ApplicationId && x.Category.CompanyId == companyId)
            ?.DecisionUserDataPreviews;

        if (previewConfigurations is null || previewConfigurations.Count == 0)
        {
            // The untyped failure is cast so the method can keep its generic result type.
            return (Result<List<ApplicationDecisionUserDataPreviewRecord>>)Result.Failure(
                "Application does not have any configured decision user data previews",
                HttpStatusCode.BadRequest);
        }

        // Names are resolved once, before the user loop, because they do not depend on the user.
        var elementNames = ExtractElementNamesFromPreviewConfigurations(previewConfigurations);

        var result = new List<ApplicationDecisionUserDataPreviewRecord>();
        foreach (var user in users)
        {
            var previewRecord = new ApplicationDecisionUserDataPreviewRecord
            {
                UserId = user.Id,
                DisplayName = user.DisplayName
            };

            // These stay empty strings when no configuration needs them, and in that case no
            // switch arm reads them.
            var billingPeriodDelaysCount = "";
            var billingPeriodUnexcusedAbsencesCount = "";
            var unsettledDelegationsInBillingPeriod = "";
            var currentMonthWorkedTimeSummary = "";
            // Delays and unexcused absences come from one pass over the schedule, so a single call
            // serves both configuration types.
            if (previewConfigurations.Any(x =>
                    x.Type is ApplicationDecisionUserDataPreviewType.BillingPeriodDelays
                              or ApplicationDecisionUserDataPreviewType.BillingPeriodUnexcusedAbsences))
            {
                (billingPeriodDelaysCount, billingPeriodUnexcusedAbsencesCount) = await SumAmountOfDelaysInBillingPeriod(
                    companyId,
                    user.Id,
                    previousMonthDate);
            }

            if (previewConfigurations.Any(x => x.Type == ApplicationDecisionUserDataPreviewType.PreviousMonthsUnsettledDelegations))
            {
                unsettledDelegationsInBillingPeriod = await HasPreviousMonthsUnsettledDelegations(
                    companyId,
                    user.Id,
                    previousMonthDate,
                    cancellationToken);
            }

            if (previewConfigurations.Any(x => x.Type == ApplicationDecisionUserDataPreviewType.CurrentMonthWorkedTimeSummary))
            {
                currentMonthWorkedTimeSummary = await GetCurrentMonthWorkedTimeSummary(
                    companyId,
                    user.Id,
                    previousMonthDate);
            }

            foreach (var previewConfiguration in previewConfigurations)
            {
                // Configuration types without an arm here throw, so a new type must be added to
                // this switch. An Hr item gets a null key when its component id is null or its
                // name was blank or missing in the component cache.
                var item = previewConfiguration.Type switch
                {
                    ApplicationDecisionUserDataPreviewType.Hr => new ApplicationDecisionUserDataPreviewItem
                    {
                        Key = previewConfiguration.HrComponent.Id is null
                            ? null
                            : elementNames.GetValueOrDefault(previewConfiguration.HrComponent.Id.Value),
                        Value = user.TryGetHrValue(
                            companyId,
                            previewConfiguration.HrComponent.Id,
                            previewConfiguration.HrComponent.ParentId)
                    },
                    ApplicationDecisionUserDataPreviewType.BillingPeriodDelays => new ApplicationDecisionUserDataPreviewItem
                    {
                        Key = "Billing period delays",
                        Value = billingPeriodDelaysCount
                    },
                    ApplicationDecisionUserDataPreviewType.BillingPeriodUnexcusedAbsences => new ApplicationDecisionUserDataPreviewItem
                    {
                        Key = "Billing period unexcused absences",
                        Value = billingPeriodUnexcusedAbsencesCount
                    },
                    ApplicationDecisionUserDataPreviewType.PreviousMonthsUnsettledDelegations => new ApplicationDecisionUserDataPreviewItem
                    {
                        Key = "Unsettled delegations from previous months",
                        Value = unsettledDelegationsInBillingPeriod
                    },
                    ApplicationDecisionUserDataPreviewType.CurrentMonthWorkedTimeSummary => new ApplicationDecisionUserDataPreviewItem
                    {
                        Key = "Worked time summary vs norm",
                        Value = currentMonthWorkedTimeSummary
                    },
                    _ => throw new ArgumentOutOfRangeException()
                };
                previewRecord.Data.Add(item);
            }

            result.Add(previewRecord);
        }

        return Result.Success(result);
    }

    /// <summary>
    /// Returns counts as strings, with "-" for both when the repository finds no billing period for
    /// the user.
    /// </summary>
    private async Task<(string DelaysCount, string UnexcusedAbsencesCount)> SumAmountOfDelaysInBillingPeriod(
        Guid companyId,
        string userId,
        DateTime referenceDate)
    {
        var billingPeriod = _applicationUserRepository.CalculateBillingPeriodDates(
            companyId,
            userId,
            referenceDate.ToDateOnly());
        if (!billingPeriod.HasValue)
        {
            return ("-", "-");
        }

        // Only scheduled working days are read: the range is inclusive of the period start and
        // exclusive of its end, and days off or days without a start time are excluded.
        var userWorkDaysInBillingPeriodThatHaveEnded = await _context.CalendarDays
            .Where(x => x.CompanyId == companyId
                        && x.UserId == userId
                        && x.Day >= billingPeriod.Value.Item1.ToDateTime()
                        && x.Day < billingPeriod.Value.Item2.ToDateTime()
                        && x.ScheduleIsDayOff == false
                        && x.ScheduleStart != null)
            .Select(x => new { ScheduleStart = x.ScheduleStart!.Value, ScheduleEnd = x.ScheduleEnd!.Value })
            .ToArrayAsync();

        var delayCount = 0;
        var unexcusedAbsenceCount = 0;
        foreach (var day in userWorkDaysInBillingPeriodThatHaveEnded)
        {
            // Days on or after the reference date are skipped, so only days before the first of
            // the previous month are counted.
            if (day.ScheduleStart.Date >= referenceDate.Date)
            {
                continue;
            }

            var events = _userTimeEventService
                .EnumerateEventsBetween(companyId, userId, day.ScheduleStart, day.ScheduleEnd)
                .ToArray();
            // The user counts as having started on time if any event interval overlaps the first
            // minute of the schedule. With a start of 08:00, an event from 08:00:30 qualifies,
            // while one from 08:05 does not.
            var hasUserWorkStart = events
                .Select(x => x.GetInterval())
                .Any(ev => ev.Start < day.ScheduleStart.AddMinutes(1) && ev.End > day.ScheduleStart);

            // A non-null whole-day event for that date also excuses the day, regardless of the
            // other events.
            if (hasUserWorkStart || _userTimeEventService
                    .CheckWholeTimeEvent(companyId, userId, day.ScheduleStart.ToDateOnly()) != null)
            {
                continue;
            }

            // A day with no events at all in the scheduled span counts as an unexcused absence. A
            // day with events, none covering the start, counts as a delay.
            if (events.Length == 0)
            {
                unexcusedAbsenceCount++;
            }
            else
            {
                delayCount++;
            }
        }

        return (delayCount.ToString(), unexcusedAbsenceCount.ToString());
    }

    /// <summary>
    /// Returns one of two fixed strings, telling whether any non-excluded application with a
    /// delegation starts before the month of the reference date.
    /// </summary>
    private async Task<string> HasPreviousMonthsUnsettledDelegations(
        Guid companyId, string userId, DateTime referenceDate, CancellationToken cancellationToken)
    {
        // The caller already passes the first of a month, so this normally equals referenceDate
        // with its time dropped.
        var firstDayOfCurrentMonth = new DateTime(referenceDate.Year, referenceDate.Month, 1);
        var hasBillingPeriodDelegations = await _context.UserApplications
            .Where(x => x.CompanyId == companyId)
            .Where(x => x.OwnerId == userId)
            .Where(x => x.DelegationId != null)
            .Where(x => x.StartDate < firstDayOfCurrentMonth)
            .Where(x => x.Status != ApplicationStatus.Odrzucony && x.Status != ApplicationStatus.Anulowany && x.Status != ApplicationStatus.Anulowany)
            .AnyAsync(cancellationToken);

        return hasBillingPeriodDelegations ? "Tak" : "Nie";
    }

    /// <summary>
    /// Produces "worked / planned (±difference)" from tick totals supplied by the repository for
    /// the reference date's scheme, or "-" when both totals are zero.
    /// </summary>
    private async Task<string> GetCurrentMonthWorkedTimeSummary(
        Guid companyId, string userId, DateTime referenceDate)
    {
        var workSchemeDetails = await _applicationUserRepository.GetUserWorkSchemeInformation(companyId, userId, referenceDate);
        if (workSchemeDetails.PlannedHoursToWorkTicksFromMonth == 0 && workSchemeDetails.CurrentHoursToWorkTicksFromMonth == 0)
        {
            return "-";
        }

        var currentMonthWorkedTime = TimeSpan.FromTicks(workSchemeDetails.CurrentHoursToWorkTicksFromMonth);
        var currentMonthRequirement = TimeSpan.FromTicks(workSchemeDetails.PlannedHoursToWorkTicksFromMonth);

        var surplusOrDeficit = currentMonthWorkedTime - currentMonthRequirement;
        // A zero difference is shown with "+". Duration() removes the sign from the value itself,
        // so the sign appears only once: 150 h worked against 160 h planned gives −10 h, which is
        // shown as "-" followed by 10 h.
        var sign = surplusOrDeficit >= TimeSpan.Zero ? "+" : "-";

        return $"{currentMonthWorkedTime.ToShortTime()} / {currentMonthRequirement.ToShortTime()} ({sign}{surplusOrDeficit.Duration().ToShortTime()})";
    }

    /// <summary>
    /// Maps HR component id to its cached display name for Hr configurations only. Ids whose cached
    /// name is null, blank or absent are left out, and the lookup in Handle then yields a null key.
    /// </summary>
    private Dictionary<int, string> ExtractElementNamesFromPreviewConfigurations(
        ICollection<ApplicationDecisionUserDataPreview> previewConfigurations)
    {
        var result = new Dictionary<int, string>();
        var hrPreviewElementIds = previewConfigurations
            .Where(x => x.Type == ApplicationDecisionUserDataPreviewType.Hr)
            .Select(x => x.HrComponent);

        foreach (var elementParent in hrPreviewElementIds)
        {
            if (elementParent.Id is null)
            {
                continue;
            }

            var name = _hrComponentCache.GetCache()
                .FirstOrDefault(x => x.Id == elementParent.Id.Value)
                ?.Name;
            if (string.IsNullOrWhiteSpace(name) is false)
            {
                // A component id configured more than once keeps its first name.
                result.TryAdd(elementParent.Id.Value, name);
            }
        }

        return result;
    }
}
