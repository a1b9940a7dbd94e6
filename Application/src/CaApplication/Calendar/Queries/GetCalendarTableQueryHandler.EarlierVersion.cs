/*
 * Builds the calendar table for one company and the current user. Handle narrows the users to show
 * through group, schedule-name, own-department and plan-schedule filters, then loads cached user
 * applications, RCP work times and built calendar days for a half-open date range.
 * TableItem.ConvertToTable merges these into rows, and column settings and legends from calendar
 * configuration types are added to the result afterwards. The application selection is a reusable
 * delegate whose status and type filters are loosened in two steps when nothing matches, and those
 * loosened flags also change how calendar days are built. The static helpers total overtime report
 * values day by day over a half-open range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.CaApplication.Companies;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Controllers.ViewModels.Builders.ColorConfigurationBuilders;
using Application.Controllers.ViewModels.Mappings;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Configurations;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Models;
using Application.Core.Models.Dto;
using Application.Core.Models.Dto.ApplicationPermissions;
using Application.Core.Solid.Cache;
using Application.Core.Repositories;
using Application.Core.Repositories.Applications;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Overtimes;
using Application.Core.Services;
using Application.Core.Services.Translations;
using Application.Core.Solid.CalendarDayEntities;
using Application.Core.Solid.NightHours;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Domain;
using Domain.CalendarConfigurations;
using Domain.Enums;
using Domain.Helpers;
using Domain.Overtimes;
using FluentValidation;
using MediatR;
using System.Threading;
using System.Threading.Tasks;
using Application.Abstractions;

namespace Application.CaApplication.Calendar.Queries;

public class GetCalendarTableQueryHandler : IRequestHandler<GetCalendarTableQuery, TableQueryResult>
{
    readonly ICache _cache;

    readonly ICurrentUserService _currentUserService;
    readonly IAppDbContext _context;
    readonly IRepositoryWrapper _repository;
    readonly ICacheService<WorkTime, WorkTimeCacheModel> _workTimeCache;
    readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;
    readonly ICacheService<UserApplication, UserApplicationCacheModel> _userApplicationCache;
    readonly IOvertimeManager _overtimeManager;
    readonly IApplicationUserRepository _applicationUserRepository;
    readonly ICalendarDayService _calendarDayService;
    readonly IScheduleRepository _scheduleRepository;
    readonly ISender _sender;
    readonly INightHoursManager _nightHoursManager;
    readonly ICompanyRepository _companyRepository;
    readonly IUserApplicationOvertimeService _userApplicationOvertimeService;
    readonly ITranslateRepository _translateRepository;
    private readonly ErpSystemSettings _erpSystemSettings;

    public GetCalendarTableQueryHandler(ICache cache, ICurrentUserService currentUserService, IAppDbContext context, IRepositoryWrapper repository, ICacheService<WorkTime, WorkTimeCacheModel> workTimeCache, ICacheService<Domain.Application, ApplicationBase> applicationCache, ICacheService<UserApplication, UserApplicationCacheModel> userApplicationCache, IOvertimeManager overtimeManager, IApplicationUserRepository applicationUserRepository, ICalendarDayService calendarDayService, IScheduleRepository scheduleRepository, ISender sender, INightHoursManager nightHoursManager, ICompanyRepository companyRepository, IUserApplicationOvertimeService userApplicationOvertimeService, IOptions<ErpSystemSettings> erpSystemSettings, ITranslateRepository translateRepository)
    {
        _cache = cache;
        _currentUserService = currentUserService;
        _context = context;
        _repository = repository;
        _workTimeCache = workTimeCache;
        _applicationCache = applicationCache;
        _userApplicationCache = userApplicationCache;
        _overtimeManager = overtimeManager;
        _applicationUserRepository = applicationUserRepository;
        _calendarDayService = calendarDayService;
        _scheduleRepository = scheduleRepository;
        _sender = sender;
        _nightHoursManager = nightHoursManager;
        _companyRepository = companyRepository;
        _userApplicationOvertimeService = userApplicationOvertimeService;
        // IOptions<T>.Value is read once at construction; Handle uses only its SummaryTimeFormat.
        _erpSystemSettings = erpSystemSettings.Value;
        _translateRepository = translateRepository;
    }

    public async Task<TableQueryResult> Handle(GetCalendarTableQuery request, CancellationToken cancellationToken)
    {
        var companyId = request.CompanyId;
        var user = _currentUserService.GetCurrent();
        // A user with no department in this company falls back to 0, so IsManager is asked about
        // department 0 and canAccept then controls which application definitions are offered.
        var department = user.GetDepartmentId(companyId) ?? 0;
        var canAccept = await _repository.ManageDepartment.IsManager(user.Id, department);

        // Colors are keyed by WorkTimeType; two rows with the same WorkTimeType make ToDictionary
        // throw.
        var colors = (await _repository.CreateQuery<Domain.CompanyRcpColor>()
                        .AsNoTracking()
                        .Select(CompanyRcpColorDtoMapping.Instance)
                        .ToListAsync(cancellationToken))
                        .ToDictionary(_ => _.WorkTimeType, _ => _.Color);

        // The company users whose department access permissions apply on the page date are loaded
        // once and reused by the group filter and the schedule-name filter below.
        var companyUsers = (await DomainEntityExtensions.GetUserModelsAsync(await _context.HumanResources.GetDataDepartmentAccessPermissions(companyId, request.Page.Date), cancellationToken)).ToList();

        // Ids of company users holding the role FindRoleName resolves for its argument; a
        // structure entry must also be in this set to count toward structureIds.
        var usersFromDepartmentIds = companyUsers
                                        .Where(_ => _.InRole(AuthRoles.FindRoleName("24b", true)))
                                        .Select(_ => _.Id)
                                        .ToArray();

        var additionalParams = request.AdditionalParams.GetAdditionalParamsSettings();

        var structure = await _repository.Planning.Structure.Get(new PlanningStructureGetDbQuery(companyId, QuerySelectableSourceType.All)
        {
            GetRoles = true,
            GetExternalResources = false
        }, cancellationToken);

        #region Filter

        var filter = request.Filter;

        // filterEndDate is exclusive: it is the day after the range end, so a range from 1 to 31
        // March gives [1 Mar, 1 Apr) and every "< filterEndDate" test still includes 31 March.
        Range<DateOnly> currentRange = request.SelectDislayingDates();
        DateTime filterStartDate = currentRange.Start.ToDateTime();
        DateTime filterEndDate = currentRange.End.AddDays(1).ToDateTime();

        // TwoDays mode starts from the ids picked in the filter, other modes start from every user
        // in the planning structure; ToList gives a new list, so the AddRange below leaves the
        // source untouched.
        var userIds = (filter.ViewMode == ViewModes.TwoDays ? filter.UserIds : structure.UserIds).ToList();
        if (filter.GroupIds.Any())
        {
            var filteredUserIdsByGroup = companyUsers
                .Select(_ => new { _.Id, GroupId = _.GetDepartmentId() })
                .Where(_ => _.GroupId.HasValue && request.Filter.GroupIds.Contains(_.GroupId.Value))
                .Select(_ => _.Id)
                .ToList();

            // When any current id belongs to a selected group the list is intersected with the
            // group members, otherwise it is replaced by them. With userIds {A,B} and members
            // {B,C} the result is {B}; with members {C} it is {C}.
            userIds = userIds.Any(_ => filteredUserIdsByGroup.Contains(_))
                ? userIds.Where(_ => filteredUserIdsByGroup.Contains(_)).ToList()
                : filteredUserIdsByGroup;
        }

        var structureIds = structure.Structures.Where(_ =>
                                    _.InRole(AuthRoles.FindRoleName("24b1", true)) &&
                                    usersFromDepartmentIds.Contains(_.Id))
                                    .Select(_ => _.Id).ToList();

        // The query is deferred and runs only at the ToListAsync below; it uses the same half-open
        // day range as the rest of the handler.
        IQueryable<string> additionalStructureIds = _repository.CalendarDay.CreateQuery()
                                    .AsNoTracking()
                                    .Where(_ => _.Day >= filterStartDate && _.Day < filterEndDate)
                                    .Where(_ => (_.ScheduleEventName != null && filter.FilteredSchedules.Contains(_.ScheduleEventName))
                                    || (_.ScheduleDayName !=null && filter.FilteredSchedules.Contains(_.ScheduleDayName)))
                                    .Select(_ => _.UserId).Distinct();

        // Users whose calendar days in the range carry a filtered schedule event or day name are
        // appended before the own-department restriction below, which applies to them as well.
        // Only company users not already in the list are added.
        var scheduleNameUserIds = (await additionalStructureIds.ToListAsync(cancellationToken))
            .Where(_ => !userIds.Contains(_) && companyUsers.Any(c => c.Id == _))
            .ToList();
        userIds.AddRange(scheduleNameUserIds);

        // Own-department access keeps only users in the current user's department for this company
        // and drops the current user; rows are loaded first and the department test runs in
        // memory.
        if (request.Permissions.DepartmentAccess is DepartmentAccessMode.OwnDepartmentCalendar)
            userIds = (await _repository.Query<Domain.ApplicationUser>()
                    .Where(_ => userIds.Contains(_.Id))
                    .ToListAsync(cancellationToken))
                .Where(_ => _.GetDepartmentId(companyId) == user.GetDepartmentId(companyId) && _.Id != user.Id)
                .Select(_ => _.Id)
                .ToList();

        // A plan schedule overlaps the range when it ends after the start and starts before the
        // exclusive end; users without such a schedule for a selected schedule id are removed.
        if (request.Filter.ScheduleIds is { Length: > 0 })
        {
            var scheduleUserIds = await _repository.PlanSchedule.Query()
                .Where(planSchedule => planSchedule.EndDate > filterStartDate && planSchedule.StartDate < filterEndDate)
                .Where(planSchedule => request.Filter.ScheduleIds.Contains(planSchedule.ScheduleId))
                .Where(planSchedule => planSchedule.CompanyId == companyId)
                .Select(planSchedule => planSchedule.UserId)
                .ToListAsync(cancellationToken);

            userIds = userIds.Where(x => scheduleUserIds.Contains(x)).ToList();
        }

        // Outside TwoDays mode the request filter itself is overwritten with the users that are
        // also in structureIds, so later readers of request.Filter see the narrowed list.
        if (request.Filter.ViewMode != ViewModes.TwoDays)
            request.Filter.UserIds = userIds.Where(_ => structureIds.Contains(_)).ToList();
        #endregion Filter

        // Only ids that exist as ApplicationUser rows take part in the structure and balance check
        // of applications.
        var allowedApplicationUserIds = await _repository.Query<ApplicationUser>()
            .Where(_ => userIds.Contains(_.Id))
            .Select(_ => _.Id)
            .ToListAsync(cancellationToken);

        // With ShowApplications off the definition list is empty, and the delegate below also
        // yields nothing because it tests the same flag.
        var definitions = request.Filter.ShowApplications
            ? await _repository.Query<Domain.ApplicationBase>()
                    .Where(_applicationUserRepository.CreateApplicationTypeQuery(user.GetCompanyId(), (int)request.MenuId, canAccept: canAccept))
                    .Select(Domain.ApplicationMapping.Instance)
                    .ToListAsync(cancellationToken)
            : new List<Domain.ApplicationBase>();

        // Applications of these definitions are passed as company calendar applications to the
        // structure or balance filter.
        var companyCalendarApplicationIds = definitions.Where(_ => _.WorkTimeConflict || _.IncludeInCompanyCalendar).Select(_ => _.Id).ToList();

        #region Applications
        // Both flags are captured by the delegate below, so changing them between calls reruns the
        // same pipeline with looser filters.
        var ignoreStatusFilter = false;
        var ignoreDefinitionFilter = false;

        // Applications are taken from the cache by company, definition, date range, structure or
        // balance rights and ERP-removal permission; the status and type filters apply only while
        // their flag is false.
        Func<List<UserApplicationCacheModel>, List<UserApplicationTableDto>> selectUserApplications = x => x
            .Where(_ => _.CompanyId == companyId)
            .Where(_ => request.Filter.ShowApplications)
            .GetByDefinitions(definitions, user.Id)
            .GetBetweenDates<UserApplicationCacheModel>(filterStartDate, filterEndDate)
            .GetByStructureOrBalanceApplication(definitions, user.Id, allowedApplicationUserIds, structure.UserRoles, canAccept, false, false, companyCalendarApplicationIds)
            .ApplyRemovedFromErpPermissions(request.Permissions.CanApplicationRemovedFromErp)
            .Where(a => ignoreStatusFilter || request.Filter.FilteredApplicationStatuses.Contains(a.Status))
            .Where(a => ignoreDefinitionFilter || request.Filter.FilteredApplicationTypes.Contains(a.ApplicationId))
            .Select(UserApplicationTableDto.Map)
            .ToList();

        // The cache is read once and the list is reused by every call of the delegate.
        var cachedUserApplications = (await _userApplicationCache.GetCollectionAsync()).ToList();
        var userApplications = selectUserApplications(cachedUserApplications);

        // When nothing matches, the status filter is dropped; if still nothing matches, the type
        // filter is dropped as well. Whichever flag ends true stays true and later disables the
        // work time event and the company calendar setting in Build.
        ignoreStatusFilter = userApplications.Count == 0;
        if (ignoreStatusFilter)
        {
            userApplications = selectUserApplications(cachedUserApplications);
        }

        ignoreDefinitionFilter = userApplications.Count == 0;
        if (ignoreDefinitionFilter)
        {
            userApplications = selectUserApplications(cachedUserApplications);
        }

        // Definitions are cut down to those that have at least one selected application, so the
        // table gets no unused definitions.
        var usedApplicationIds = userApplications.Select(_ => _.ApplicationId).ToHashSet();
        definitions = definitions.Where(d => usedApplicationIds.Contains(d.Id)).ToList();
        #endregion

        #region Employees

        // Details are taken as of DateTime.Today whatever range is shown, with the additional
        // position ids passed through when present.
        UserDetails GetUserDetails(string uid, bool skipAvatar = false) =>
            _repository.User.GetUserDetails(uid, companyId, DateTime.Today, skipAvatar, additionalParams?.StanowiskoId, additionalParams?.StanowiskoParentId);

        // One details lookup runs per user id, in list order.
        var details = userIds.Select(uid => GetUserDetails(uid, request.Page.SkipAvatar)).ToList();
        #endregion

        #region WorkTimes		
        // Work times are read only when ShowRcp is set and are limited to structureIds rather than
        // userIds.
        var workTimes = (await _workTimeCache.GetCollectionAsync())
                .Where(_ => request.Filter.ShowRcp)
                .Where(_ => _.CompanyId == companyId && structureIds.Contains(_.UserId))
                .Where(_ => _.Date >= filterStartDate && _.Date < filterEndDate)
                .ToList();
        #endregion

        #region CalendarDaysValues
        List<CalendarDay> calendarDays;
        // The disposable from StartNewEvent covers the Build step; the null-forgiving operator
        // means a missing delegate throws here.
        using (request.StartNewEvent!("Build"))
        {
            // Build receives the date range, the user details and a reduced copy of each selected
            // application; the loosened application filters and TwoDays mode both disable the work
            // time event and the company calendar setting.
            calendarDays = await _calendarDayService.Build(new CalendarDayParameters
            {
                StartDate = filterStartDate,
                EndDate = filterEndDate,
                Users = details,
                Applications = userApplications.Select(_ => new CalendarDayQueryApplication(_.OwnerId, _.Status, _.StartDate, _.EndDate, _.GetUnifiedType(), _.UnifiedCategory, _.WillRemoveFromErp)).ToList(),
                RemovedFromErpPermission = request.Permissions.CanCalendarRemovedFromErp,
                DisableWorkTimeEvent = ignoreStatusFilter || ignoreDefinitionFilter || request.Filter.ViewMode == ViewModes.TwoDays,
                IncludeEmptyDate = true,
                SkipCacheRefresh = false,
                CanUseCache = true,
                IgnoreCompanyCalendarSetting = ignoreStatusFilter || ignoreDefinitionFilter || request.Filter.ViewMode == ViewModes.TwoDays,
            });
            // Days are trimmed again to the filter range after building.
            calendarDays = calendarDays.InterDates<CalendarDay>(filterStartDate, filterEndDate).ToList();
        }

        #endregion

        #region CalendarGroups
        // Company day views group by department, month views group by user; summaries show in
        // either case.
        var viewModeGroup = request.Filter.ViewMode is ViewModes.CompanyDay or ViewModes.ScheduleCompanyDay;
        var viewModeUser = request.Filter.ViewMode is ViewModes.Month or ViewModes.ScheduleMonth;

        var summaryVisible = viewModeUser || viewModeGroup;
        var structureService = new StructureService(_repository.ApplicationUser, new HrDepartmentService(_repository.HrDepartment.Query(), _repository.HrDepartmentUserHours.Query()));
        // The department map is keyed by user id and is read with CancellationToken.None, so it is
        // not cancelled with the request.
        var departmentStructure = await structureService.GetStructureDictionary(companyId, userIds: userIds).AsNoTracking().ToDictionaryAsync(_ => _.UserId, _ => _.DepartmentId, CancellationToken.None);

        // Group infos are loaded per user with sequential awaits, only when the structure column
        // or summaries are shown.
        if (request.Page.ShowStructure || summaryVisible)
        {
            var injector = _repository.Planning.GetGroupInjector;
            foreach (var detail in details)
            {
                detail.Structures = await injector.GetGroupInfos(companyId, detail.UserId, onlyActive: true);
            }
        }
        #endregion

        // All collected parts meet here; departmentStructure and summaryVisible drive grouping and
        // totals, and SummaryTimeFormat sets how summed times are printed.
        var items = TableItem.ConvertToTable(details, calendarDays, workTimes, userApplications, definitions, colors, departmentStructure, summaryVisible, request.Filter.ViewMode, request.Filter.CalendarHidePostChooseItems, _erpSystemSettings.SummaryTimeFormat);

        // Legends start empty and UserColumns stays null until the column builder has run below.
        var result = new TableQueryResult
        {
            Items = items,
            Legends = [],
            Resources = details,
            FilteredModeClass = $"calendar-filtered-mode",
            MainSectionColumns = structure.UserRoles.CalendarMainSectionColumns,
            ModeType = request.Filter.ViewMode,
            UserColumns = null
        };

        var tooltips = await _translateRepository.GetAllPairsAsync(cancellationToken: cancellationToken);

        // The Table is built from the result's own fields plus the translation pairs;
        // UserStructure is never set above, and the null-forgiving operator only silences the
        // warning.
        var table = new Table(result.Items, result.Legends, result.Resources, result.EmptyRow, result.FilteredModeClass, result.MainSectionColumns, result.ModeType, result.UserColumns, result.UserStructure!, tooltips);
        var viewType = TableColumnsViewTypeExtension.FromViewModeType(request.Filter.ViewMode);
        var clientType = TableClientTypeExtension.FromPage(request.Page);
        var builder = new TableColumnSettingBuilder(table, user.GetCompanyId(expectedCompanyUnit: false), user, request.Page.TableName, viewType, clientType, _currentUserService);

        var clumns = await builder.Build(cancellationToken);
        // Each built column is a pair turned into a ColumnViewModel.
        result.UserColumns = clumns.Select(_ => new ColumnViewModel(_.Item1, _.Item2));

        var templateSearchResult = await _repository.CalendarConfigurationType.Query().ApplyAttributeTemplateFilter(user.GetCompanyId()).ToListAsync(cancellationToken);
        // One legend with no items is added per calendar configuration type that passes the
        // company template filter.
        result.Legends = [.. result.Legends, .. templateSearchResult.Select(_ => new TableLegend(_.Description, [], _.Shortcut, _.Color))];

        return result;
    }

    /// <summary>
    /// Walks the half-open range [from, to) one day at a time, aggregates that day's balances and
    /// adds the selected value; from 1 to 4 March covers three days, and from at or after to gives
    /// zero.
    /// </summary>
    private static TimeSpan SumForRange(UserApplicationOvertimePeriodBriefExtended report, DateOnly from, DateOnly to, Func<UserApplicationOvertimeBalance, TimeSpan> selector)
    {
        var total = TimeSpan.Zero;
        for (DateOnly d = from; d < to; d = d.AddDays(1))
        {
            var balance = report.FindBalances(d).ToAggregate(d);
            total += selector(balance);
        }
        return total;
    }

    /// <summary>
    /// Same day-by-day walk as SumForRange, but the selector returns an int.
    /// </summary>
    private static int SumIntForRange(UserApplicationOvertimePeriodBriefExtended report, DateOnly from, DateOnly to, Func<UserApplicationOvertimeBalance, int> selector)
    {
        var total = 0;
        for (DateOnly d = from; d < to; d = d.AddDays(1))
        {
            var balance = report.FindBalances(d).ToAggregate(d);
            total += selector(balance);
        }
        return total;
    }

    /// <summary>
    /// Unlike the balance helpers, collects are not aggregated: every collect found on each day in
    /// [from, to) is added separately.
    /// </summary>
    private static TimeSpan SumCollectsForRange(UserApplicationOvertimePeriodBriefExtended report, DateOnly from, DateOnly to, Func<UserApplicationOvertimeCollect, TimeSpan> selector)
    {
        var total = TimeSpan.Zero;
        for (DateOnly d = from; d < to; d = d.AddDays(1))
        {
            foreach (var collect in report.FindCollects(d))
            {
                total += selector(collect);
            }
        }
        return total;
    }

    /// <summary>
    /// Integer form of SumCollectsForRange over the same half-open range.
    /// </summary>
    private static int SumCollectsIntForRange(UserApplicationOvertimePeriodBriefExtended report, DateOnly from, DateOnly to, Func<UserApplicationOvertimeCollect, int> selector)
    {
        var total = 0;
        for (DateOnly d = from; d < to; d = d.AddDays(1))
        {
            foreach (var collect in report.FindCollects(d))
            {
                total += selector(collect);
            }
        }
        return total;
    }
}
