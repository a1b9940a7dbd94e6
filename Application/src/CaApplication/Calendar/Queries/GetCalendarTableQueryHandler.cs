/*
 * Builds the calendar table for a month, a billing period or a year, with one row per visible
 * employee, or in month view one row per month for a single employee, and one cell per day
 * followed by summary columns. Handle first works out which user ids may be shown from
 * permissions, toggles and the user and group filters, then fixes the date window. It then loads
 * calendar days, work times, applications, translations, column configurations and overtime data
 * for the whole request. Next it walks users and days, filling each cell's top and bottom halves
 * while a per-user accumulator collects sums by schedule hash for the trailing columns.
 * Post-render filters, paging, headers and legends become the TableQueryResult, and the four
 * static helpers total overtime report values over a half-open day range.
 */
using System.Globalization;
using System.Linq.Expressions;
using Application.Abstractions;
using Application.CaApplication.Overtimes.Queries;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Models;
using Application.Core.Models.Dto;
using Application.Core.Models.Enums;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Overtimes;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Application.Core.Solid.NightHours;
using Application.DomainExtensions;
using Application.Extensions;
using Domain;
using Domain.Abstractions;
using Domain.CalendarConfigurations;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.Overtimes;
using Domain.WorkTimes;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using StringBuilderPools = Domain.StringBuilderPools;
using static Domain.Helpers.StaticTranslations;

namespace Application.CaApplication.Calendar.Queries;

public partial class GetCalendarTableQueryHandler(
    ICache _applicationUserRepo,
    ICurrentUserService _applicationHeader,
    IAppDbContext _context,
    IRepositoryWrapper _userStructureBuilder,
    ICompanyRepository _companyService,
    ITranslateRepository _translationService,
    IApplicationUserRepository _workSchemeRepo,
    ICalendarDayService _calendarRepo,
    IMediator _mediator,
    ICacheService<Domain.Application, ApplicationBase> _applicationCache,
    ICacheService<UserApplication, UserApplicationCacheModel> _userApplicationCacheService,
    IOvertimeManager _overtimeBalanceRepo,
    IUserApplicationOvertimeService _overtimeCalculator,
    IScheduleRepository _validationService,
    INightHoursManager _nightHoursCacheService,
    ICacheService<WorkTime, WorkTimeCacheModel> _workTimeCacheService,
    IOptions<ErpSystemSettings> erpSystemSettings) : IRequestHandler<GetCalendarTableQuery, TableQueryResult>
{
    /// <summary>
    /// The options value is read once, when the handler is constructed. It is then passed to the
    /// translation, tooltip and overtime description calls below, so every language lookup in one
    /// request uses the same settings object.
    /// </summary>
    private readonly ErpSystemSettings _erpSystemSettings = erpSystemSettings.Value;

    /// <summary>
    /// Runs in four stages whose order matters: resolve the visible user ids, fix the date window,
    /// load the shared data, then render the rows. Several locals (filterStartDate, filterEndDate,
    /// userIds, usersDb, structureIds) are reassigned between stages, so each later stage reads
    /// whatever the earlier ones left behind. Moving a filter step after the date or rendering
    /// stages would change which users or days are read.
    /// </summary>
    public async Task<TableQueryResult> Handle(GetCalendarTableQuery request, CancellationToken cancellationToken)
    {
        // filter is the same object as request.Filter. InitializeFilter and the later assignments
        // to DepartmentScheduleToggle and Page therefore change the request itself, and both names
        // read the same values. This matters because the empty-page branch near the end sends this
        // same request again.
        var filter = request.Filter;
        filter.InitializeFilter();

        // Both grouping toggles take effect only when the matching permission is also granted.
        var groupByMonthOfYear = request.Filter.GetEntireCompanyScheduleToggle() && request.Permissions.CanCalendarTableAllSchedules;
        var groupByMonth = request.Filter.GetDepartmentScheduleToggle() && request.Permissions.CanCalendarTableDepartmentSchedules;
        // Schedule managers reach the full company user list through this flag without the admin
        // permission. useAllTree on the next line stays tied to the admin view alone, so the two
        // flags can differ and later pick different user lists and definition sets.
        var canManageCalendarTableConfiguration = request.Permissions.CanCalendarTableAdminView || _applicationHeader.CanCalendarScheduleManage();
        var useAllTree = request.Permissions.CanCalendarTableAdminView;

        // A missing company id ends the query with InvalidOperationException before any data is
        // loaded, so every later call can use companyId as a plain value.
        var companyId = _applicationHeader.CompanyId ?? throw new InvalidOperationException("CompanyId not found");
        var user = _applicationUserRepo.FindUser(_applicationHeader.UserId); //For culture
        var language = user.GetPreferredLanguage(); //Culture for name of schedule
        // The viewer's structure is built once and reused for the non-manager user list, for the
        // role and group ids that drive definition visibility, and for the ids compared against
        // application owners. The last argument is the negation of ShowDisabled, as in the
        // GetShortUsers calls that pass skipDisabled.
        var structure = _userStructureBuilder.User.BuildUserStructure(companyId, user, true, true, !filter.ShowDisabled);

        var colors = await _companyService.GetCompanyRcpColors(companyId);
        // Maps each work time type to the company's colour for it. The attendance cell later reads
        // this map with the indexer, so its keys limit which work time types can be coloured.
        // ToDictionary throws ArgumentException if the company returns two colours for the same
        // WorkTimeType.
        var rcpColors = colors.ToDictionary(x => x.WorkTimeType, x => x.Color);

        List<string> structureIds;

        // Users who can manage the table configuration start from the whole company user list.
        // Everyone else starts from the ids in their own structure, and because onlyLowerLevel is
        // false that list is not cut down to lower levels. Both lists leave disabled users out
        // unless ShowDisabled is set.
        if (canManageCalendarTableConfiguration)
        {
            structureIds = _applicationUserRepo.GetShortUsers(companyId, skipDisabled: !filter.ShowDisabled).Select(x => x.Id).ToList();
        }
        else
        {
            structureIds = structure.GetUserIds(onlyLowerLevel: false);
        }

        //Jezeli u¿ytkownik nie bedzie mia³ struktury to musi chociaz zobaczyc siebie w tabli
        var hasUserStructure = user.GetDepartmentId(companyId);

        // A user with a department always sees their own row, even outside the structure they
        // manage.
        if (hasUserStructure is not null && !structureIds.Contains(user.Id))
        {
            structureIds.Add(user.Id);
        }

        //Bez odpowiedniej roli nie udostêpniam opcji wybora W¹ski wycinek struktury.
        var canUseDepartmentSchedules = user.InRole(companyId, _applicationUserRepo, AuthRoles.CanCalendarTableDepartmentSchedules, true);

        // The department-schedule toggle is switched off for users without that role, so later
        // checks of the flag see false.
        if (filter.DepartmentScheduleToggle && !canUseDepartmentSchedules)
        {
            // groupByMonth was already computed near the top from GetDepartmentScheduleToggle and
            // the permission, so this reset does not change which rows are loaded. It does change
            // later direct reads of filter.DepartmentScheduleToggle, most notably the rule that
            // marks every day valid in the department schedule view.
            filter.DepartmentScheduleToggle = false;
        }

        // Collects the ids of company users holding the "260B1" permission. This list ignores
        // ShowDisabled. In the application loop, owners in this list who are not in
        // idsForExpression get their absences shown under the generic name, shortcut and colour.
        var usersFromDepartmentIds = _applicationUserRepo
            .GetShortUsers(companyId)
            .Where(x => x.UserHasPermission("260B1"))
            .Select(x => x.Id)
            .ToArray();

        // Both sequences stay deferred until the ToList calls in the row-source choice below.
        // userSelfIds keeps only entries whose id equals the viewer's, so it yields at most the
        // viewer's own id and can be empty when that user is not returned by GetShortUsers.
        var allEmployeesIds = _applicationUserRepo.GetShortUsers(companyId, skipDisabled: !filter.ShowDisabled).Select(x => x.Id);
        var userSelfIds = _applicationUserRepo.GetShortUsers(companyId, skipDisabled: !filter.ShowDisabled).Where(x => x.Id == user.Id).Select(x => x.Id);

        // Rows come from the whole company, only the viewer, or the viewer's structure, depending
        // on the grouping.
        var userIds = groupByMonthOfYear
            ? allEmployeesIds.ToList()
            : (groupByMonth ? userSelfIds.ToList() : structureIds);

        // An explicit user selection intersects both lists, keeping their current order. An empty
        // selection leaves them untouched. For example, with structureIds of five users and two
        // selected ids, one of them in the structure, structureIds ends with one id.
        if (filter.UserIds.Count > 0)
        {
            structureIds = structureIds.Where(x => filter.UserIds.Contains(x)).ToList();
            userIds = userIds.Where(x => filter.UserIds.Contains(x)).ToList();
        }

        if (filter.GroupIds.Count > 0)
        {
            // Group membership is read from each company user's department id, and users without a
            // department id never match a group filter. The result intersects both lists again, so
            // when both user and group filters are set, a row must pass both.
            var filteredUserIdsByGroup = _applicationUserRepo.GetShortUsers(companyId, null, false, false)
                .Select(x => new
                {
                    x.Id,
                    GroupId = x.GetDepartmentId()
                })
                .Where(x => x.GroupId.HasValue && filter.GroupIds.Contains(x.GroupId.Value))
                .Select(x => x.Id)
                .ToList();

            structureIds = structureIds.Where(x => filteredUserIdsByGroup.Contains(x)).ToList();
            userIds = userIds.Where(x => filteredUserIdsByGroup.Contains(x)).ToList();
        }

        // Array snapshot of structureIds after the user and group filters. The application loop
        // compares owners with it when deciding whether an absence must be shown in the generic
        // form.
        var idsForExpression = structureIds.ToArray();

        // DateTime throws ArgumentOutOfRangeException unless Month is 1–12 and Year is a valid
        // year.
        var filterStartDate = new DateTime(request.Year, request.Month, 1);

        // The end bound is exclusive: the first day of the following month, so the day loop stops
        // before it. For month 12 AddMonths moves into January of the next year. A 30-day month
        // therefore gives 30 day cells when no other widening or narrowing applies.
        var filterEndDate = filterStartDate
            .AddMonths(1);

        // startDate and endDate keep the plain requested month. The overtime report and its empty
        // fallback are built from these, while the filter dates below may be widened by extra
        // weeks, shortened to today, or replaced by a year or billing period.
        var startDate = filterStartDate;
        var endDate = filterEndDate;

        // Additional weeks widen the range by 7 days on each side. startDate and endDate keep the
        // plain month.
        if (filter.ShowAdditionalWeeks)
        {
            //Previous week
            filterStartDate = filterStartDate.AddDays(-7);
            filterEndDate = filterEndDate.AddDays(7);
        }

        if (filter.UntilToday || filter.UntilYesterday)
        {
            if (filterEndDate > DateTime.Today)
            {
                var date = !filter.UntilYesterday ? DateTime.Today : DateTime.Today.AddDays(-1);
                // The end bound is exclusive, so "until today" ends at tomorrow's midnight and
                // "until yesterday" at today's. It only shortens a range that would reach past
                // today.
                filterEndDate = date.AddDays(1);
            }
        }

        // Year grouping overrides the additional-week and until-today adjustments above with the
        // full calendar year.
        if (filter.GroupBy == GroupBy.Year)
        {
            filterStartDate = filterStartDate.GetFirstDayOfYear();
            // AddYears on the first day of the year gives the next year's first day as the
            // exclusive end. The day loop then runs through the whole year, 365 or 366 cells per
            // row, and the additional-week and until-today changes above are lost.
            filterEndDate = filterStartDate.AddYears(1);
        }

        List<ApplicationUserShortModel> usersDb;

        // Paging is done on the user list only when no row-level filter applies afterwards. When
        // invalid data or attendance errors are filtered, every user is loaded and paged after
        // rendering instead.
        if (!filter.ShowIncorrectData && !filter.ShowRcpErrors)
        {
            // Users are ordered by display name with the Polish-culture ordering before Skip and
            // Take, so paging follows alphabetical order. With Size 20 and Page 2 the query skips
            // 40 users and keeps users 41 to 60. Page 0 starts from the first user.
            usersDb = _applicationUserRepo.GetShortUsers(companyId, userIds, false, false)
                .OrderByPolishCulture(x => x.DisplayName)
                .Skip(filter.Size * filter.Page)
                .Take(filter.Size)
                .ToList();
        }
        else
        {
            //Przy parse tez bez paginacji
            usersDb = _applicationUserRepo.GetShortUsers(companyId, userIds, false, false)
                .OrderByPolishCulture(x => x.DisplayName)
                .ToList();
        }

        // Distinct ids of the loaded users. In month view the single user is duplicated later, but
        // this list is built before that happens, so the scheme lookup below sees each user once.
        var idsUsers = usersDb
            .Select(x => x.Id)
            .Distinct()
            .ToList();

        // Work-scheme information is looked up once for these users at filterStartDate, keyed by
        // user id. The billing-period branch below and the billing, plan and missing-time values
        // after the day loop all read from this dictionary.
        var schemeDic = await _workSchemeRepo.GetUsersWorkSchemeInformation(companyId, idsUsers, filterStartDate);

        // The billing-period range replaces the month only when exactly one user is shown and that
        // user has a billing period.
        if (filter.GroupBy == GroupBy.BillingPeriod && usersDb.Count == 1)
        {
            // GetValueOrDefault returns null when the user has no entry, which the next check
            // treats the same as a scheme without a billing period. A StartDate of zero also
            // counts as no period, and then the month-based range stays.
            var scheme = schemeDic.GetValueOrDefault(usersDb[0].Id);

            if (scheme is not null && scheme.StartDate > 0) //Billing period exist
            {
                filterStartDate = scheme.StartDate.ToDateTime();
                // The scheme end date is inclusive, while filterEndDate is an exclusive bound,
                // hence the extra day.
                filterEndDate = scheme.EndDate.ToDateTime().AddDays(1);
            }
        }

        // Calendar days are loaded with a week of margin on both sides of the displayed range.
        var calendarCache = await _calendarRepo.GetList(filterStartDate.AddDays(-7), filterEndDate.AddDays(7),
            usersDb.Select(x => x.Id).ToList(), companyId, true);

        // dates holds the translation keys taken from the loaded calendar days. Application names,
        // substantiations and the deputy label are appended to it before translations are fetched.
        // The same list later filters the cached work times by their time type key.
        var dates = calendarCache.GetTranslationKeys();

        var hasSelectedSchedules = filter.FilteredSchedules.Count > 0;

        if (hasSelectedSchedules)
        {
            // A user is kept when at least one loaded calendar day has a selected day or event
            // name. The loaded days include the week of margin on each side, so a matching day
            // just outside the displayed range can keep a user in the table.
            var scheduleIds = calendarCache.Where(x => (x.ScheduleDayName is not null && filter.FilteredSchedules.Contains(x.ScheduleDayName)) || (x.ScheduleEventName is not null && filter.FilteredSchedules.Contains(x.ScheduleEventName)))
                .Select(x => x.UserId)
                .Distinct()
                .ToList();

            // This filter runs after paging, so a page can come back shorter than Size. userIds is
            // narrowed too, and the total count taken from it after rendering shrinks with it.
            userIds = userIds.Where(x => scheduleIds.Contains(x)).ToList();

            usersDb = usersDb.Where(x => scheduleIds.Contains(x.Id)).ToList();
        }

        // Both dates are fixed once for the request. The today marker on month-view cells uses
        // nowDate, and previousDate feeds the rule that today and later days count as valid under
        // work-time validation.
        var nowDate = DateTime.Today;
        var previousDate = nowDate.AddDays(-1);

        // Configured summary columns for the company, ordered by Lp, which sets both their display
        // order and AdditionalColumnIndex. HideAdditionalColumns is folded into the query as a
        // constant condition, so when it is set the array is empty, neither configured column pass
        // adds anything, and no configured headers are produced.
        var tableConfigurations = await _context.CalendarTableConfigurations
            .AsNoTracking()
            .Include(c => c.SubConfigurations)
            .Include(c => c.SubApplications)
            .Where(c => c.CompanyId == companyId)
            .Where(c => !request.Filter.HideAdditionalColumns)
            .OrderBy(c => c.Lp)
            .Select(c => new
            {
                c.Id,
                c.BottomValue,
                c.BackgroundColor,
                c.FontColor,
                c.TopValue,
                c.Description,
                c.Shortcut,
                c.SubtractionId,
                c.SubtractFromId,
                c.AllowNegativeNumbers,
                c.FilterScheduleId,
                SubConfigurationIds = c.SubConfigurations.Select(sub => sub.SubConfigurationId).ToList(),
                SubApplicationIds = c.SubApplications.Select(sub => sub.ApplicationId).ToList()
            })
            .ToArrayAsync(cancellationToken);

        // The distinct schedule ids that configured columns filter by. Only their pattern periods
        // are loaded next, so columns with no FilterScheduleId cause no extra query rows.
        var scheduleIdsFromTableConfiguration = tableConfigurations
            .Where(x => x.FilterScheduleId is not null)
            .Select(x => x.FilterScheduleId)
            .Distinct()
            .ToHashSet();

        // Each configured column's FilterScheduleId is turned into that pattern period's Hash, the
        // same kind of key the accumulator receives from each calendar day's ScheduleHash. A
        // column without a filter, or whose id matches no period, gets a null hash.
        var patternPeriods = await _context.PatternPeriods
            .Where(x => scheduleIdsFromTableConfiguration.Contains(x.Id))
            .Select(x => new
            {
                x.Id,
                x.Hash
            })
            .ToListAsync(cancellationToken);

        // Company definitions from the application cache, copied into a local list. This list is
        // narrowed below and is used to translate names and to find each application's definition.
        var definitions = _applicationCache.GetCache().GetByCompanyId(companyId).ToList();

        // The resulting ids limit which of a day's applications are passed to day validation when
        // both ValidateWorkTimes and ShowApplications are set.
        var allowedDefinitions = definitions.Where(delegate(ApplicationBase s)
        {
            var id = s.Id;
            // Definitions 1, 4 and 5 are left out of the set passed to day validation.
            return id is not (1 or 4 or 5);
        }).Select(x => x.Id).ToArray();

        // The viewer's role ids, group ids and the ids from GetRequiredConflictErpIds are the
        // inputs to ValidateVisibility below. With the admin view they are fetched but not used
        // for narrowing.
        var structureRoleIds = structure.GetRoleIds();
        var structureGroupsIds = structure.GetGroupIds(true);
        var erpConflictingDefinitionIds = _userStructureBuilder.UserApplication.GetRequiredConflictErpIds(companyId);
        // Without the admin view, only definitions visible to the viewer's groups and roles
        // remain. Lookups of hidden definitions fall back to the application cache.
        definitions = useAllTree ? definitions.ToList() : definitions.ValidateVisibility(structureGroupsIds, structureRoleIds, erpConflictingDefinitionIds, false).ToList();

        // Event and work-hour-user-work-time definitions are dropped from the local list. Their
        // applications are still loaded and still rendered, because the lookup in the application
        // loop falls back to the application cache when a definition is missing from this list.
        // What changes is that their names are not translated from the collected keys.
        if (filter.FilterNoWorkTimeEvent)
        {
            definitions = definitions.Where(x => x is not ApplicationTypeEvent && x is not ApplicationTypeWorkHourUserWorkTime).ToList();
        }

        //Jezeli tylko bilansowe zdefiniowane to wtedy sa ³adowane domyslne wnioski z calendaru firmowego
        var companyCalendarApplicationIds = new List<int>();

        if (filter.OnlyBalanceApplications)
        {
            companyCalendarApplicationIds = definitions.Where(x => x.IncludeInCompanyCalendar).Select(x => x.Id).ToList();
            // With only balance applications requested, just leave and work-hour definitions stay
            // for display.
            definitions = definitions.Where(x => x is ApplicationTypeLeave or ApplicationTypeWorkHour).ToList();
        }

        var canAccept = request.Permissions.CanApplicationAccept || request.Permissions.CanApplicationAcceptForce || request.Permissions.CanApplicationAcceptForceAdmin;
        // An empty status or type selection means that property is not filtered. The two flags are
        // captured here so the cache query below passes every application when its list is empty
        // instead of testing Contains.
        var ignoreStatusFilter = filter.FilteredApplicationStatuses.Count == 0;
        var ignoreDefinitionFilter = filter.FilteredApplicationTypes.Count == 0;

        var allowedApplicationUserIds = useAllTree
            ? structureIds
            : structure.GetUserIds(onlyLowerLevel: false);

        // Applications are read from the cache once for the request, with the status and
        // definition filters applied. They are sliced per owner inside the user loop and per day
        // inside the day loop.
        var allUserApplications = _userApplicationCacheService.GetCache(x => x
            .Where(a => ignoreStatusFilter || filter.FilteredApplicationStatuses.Contains(a.Status))
            .Where(a => ignoreDefinitionFilter || filter.FilteredApplicationTypes.Contains(a.ApplicationId))
            .ToList());

        var usedApplicationIds = allUserApplications
            .Select(x => x.ApplicationId)
            .ToHashSet();

        // Only definitions used by at least one loaded application contribute their name keys.
        // GetTranslationKeys is applied to that short list.
        var applicationTypeKeys = definitions
            .Where(x => usedApplicationIds.Contains(x.Id))
            .ToList()
            .GetTranslationKeys();

        // Substantiation texts are themselves used as translation keys. Blank ones are skipped,
        // and the HashSet removes repeated texts before they join the key list.
        var substantiationKeys = allUserApplications
            .Select(x => x.Substantiation)
            .Where(x => !string.IsNullOrWhiteSpace(x))
            .ToHashSet();

        // The deputy label is added to the translation keys so the lookup when building the
        // tooltip can find it.
        dates = dates.Concat(applicationTypeKeys).Concat(substantiationKeys).Append("Wskazany zastępca").Distinct().ToList();

        Dictionary<string, string> translations;
        
        // The translation service is called only when there are keys. Otherwise an empty
        // case-insensitive dictionary is used.
        if (dates.Count > 0)
        {
            // translations maps the collected keys to the viewer's language. Lookups below fall
            // back to the raw key text when a key is missing, so an untranslated name still shows
            // as stored.
            translations = await _translationService.GetTranslationsByLanguageAndKeys(companyId, language, dates);
        }
        else
        {
            translations = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        // Company settings read without tracking. Only RcpWarningConfiguration is used, as input
        // to the calendar-day validation that runs when work-time validation is off.
        var additionalParamsSettings = await _context.Companies
            .AsNoTracking()
            .Select(c => new
            {
                c.Id,
                c.StanowiskoId,
                c.StanowiskoParentId,
                c.RcpWarningConfiguration
            })
            .FirstOrDefaultAsync(c => c.Id == companyId, cancellationToken);

        // Company night window, passed to NightHours.Calculate together with each scheduled day's
        // start and end.
        var nightHoursConfiguration = await _nightHoursCacheService.GetNightHoursConfiguration(companyId, cancellationToken);

        // Only work times whose time type has a translation key in the collected set are kept.
        var workTimes = _workTimeCacheService.GetCache().Where(x => dates.Contains(x.TimeTypeTranslate()) &&
                                                                    x.UserId != null &&
                                                                    userIds.Contains(x.UserId)).ToArray();

        // Rows collected during rendering. The post-render filters and paging at the end work on
        // this list.
        var items = new List<TableItem>();
        // One pooled builder serves the whole request. sb.Builder is also reachable as sbHideTop,
        // and it carries the user tooltip, then the work-time tooltip, then each application line
        // in turn. Acquire happens before the try so the finally block at the end can return it to
        // the pool.
        var sb = StringBuilderPools.StringBuilderPool.Acquire();

        try
        {
            var sbHideTop = sb.Builder;
            // userDetails starts as an empty object and is overwritten for each row, ending with
            // the details of the last rendered row. In month view that final value is returned as
            // SelectedUser, and if no row is rendered it stays the empty object.
            UserDetails? userDetails = new UserDetails();
            // Both stay at zero and default unless the month-per-row view has exactly one user.
            // They are returned unchanged as BillingPeriodInterval and BillingPeriodStartDate.
            var billingPeriodInterval = 0;
            UnixTimestamp billingPeriodStartDate = default;

            // The billing expansion needs month view and a single loaded user. With several users
            // the rows stay one per user, and with none there is nothing to repeat.
            if (filter.MonthViewInsteadOfUsers() && usersDb.Count == 1)
            {
                billingPeriodStartDate = filterStartDate.ToUnixTimestamp();
                // billingPeriodInterval is the number of whole months between the period bounds.
                // endDate is rebuilt from it so the overtime report below spans the whole period,
                // not just the first month.
                billingPeriodInterval = filterStartDate.DifferenceInMonths(filterEndDate);
                // startDate moves to the period start, so the overtime report loaded below covers
                // the same window as the repeated month rows.
                startDate = filterStartDate;
                endDate = filterStartDate.AddMonths(billingPeriodInterval);

                var firstUser = usersDb.First();
                // The day loop covers one month per row. filterStartDate and filterEndDate are
                // moved forward a month at the end of each pass.
                filterEndDate = filterStartDate.AddMonths(1);

                // In month-per-row view the single selected user is repeated once per month of the
                // billing period, so each loop pass renders one month. A 3-month period gives 3
                // rows for the same person.
                while (usersDb.Count < billingPeriodInterval)
                {
                    // Each copy is the same object as the first user. If the interval is zero or
                    // one, the while condition is false from the start and the single row stays.
                    usersDb.Add(firstUser);
                }
            }

            var applicationLegends = new List<TableLegend>();
            var rcpLegends = new List<TableLegend>();

            // Fallback report with no balances or collects for the plain window. It is passed to
            // GetOrAdd when the application-mode report has no entry for a user, and the same
            // instance serves every such user.
            var emptyOvertimeReport = new UserApplicationOvertimePeriodBriefExtended
            {
                Start = DateOnly.FromDateTime(startDate),
                End = DateOnly.FromDateTime(endDate),
                Balances = new List<UserApplicationOvertimeBalance>(),
                Collects = new List<UserApplicationOvertimeCollect>()
            };

            // Stays null in the classic overtime mode. The null-forgiving reads below sit behind
            // useUserApplicationOvertime, which is the only case in which this is loaded.
            Dictionary<string, UserApplicationOvertimePeriodBriefExtended>? overtimeReports = null;

            // A missing configuration row counts as the classic mode, since
            // useUserApplicationOvertime then evaluates to false.
            var overtimeConfiguration = await _context.CompanyOvertimeConfigurations
                .AsNoTracking()
                .FirstOrDefaultAsync(x => x.CompanyId == companyId, cancellationToken);

            // Overtime comes from one of two sources: application-based reports when the company
            // configuration says UserApplication, otherwise the stored total balance per user.
            var useUserApplicationOvertime = overtimeConfiguration is not null && overtimeConfiguration.CalculationType == OvertimeCalculationType.UserApplications;

            if (useUserApplicationOvertime)
            {
                // One report for every loaded user over startDate to endDate, keyed by user id. In
                // month view with a billing period this spans the whole period, while otherwise it
                // covers only the plain requested month.
                overtimeReports = await _overtimeCalculator.GetOvertimeBetweenDatesExtendedReport(companyId, DateOnly.FromDateTime(startDate), DateOnly.FromDateTime(endDate), usersDb.Select(x => x.Id), cancellationToken);
            }

            foreach (var filteredUser in usersDb)
            {
                // Cancellation is checked once per row, not per day, so a row that has started
                // renders its days before the next check throws.
                if (cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException("Cancellation requested");
                }

                // Scheme at the window start. The day loop reloads it on the first of each month
                // and passes the current value to calendar-day validation.
                var scheme = filteredUser.GetScheme(companyId, filterStartDate);

                // The user's calendar days, including the margin weeks. Each day cell then finds
                // its own entry by date.
                var userCalendarDays = calendarCache
                    .Where(x => x.UserId == filteredUser.Id)
                    .ToList();

                // sbHideTop is the same builder as sb.Builder, so clearing here also resets the
                // user tooltip text built below.
                sbHideTop.Clear();

                // GetUserDetails is the local function at the end of Handle. It is called once per
                // row here and again for each application that names a deputy.
                userDetails = GetUserDetails(filteredUser.Id, false);

                // A row is identified by the user id and display name. Profile fields come from
                // the details lookup and stay null when it returns null.
                var item = new TableItem(filteredUser.Id, filteredUser.DisplayName)
                {
                    UserFacebookId = userDetails?.FacebookId,
                    UserGoogleId = userDetails?.GoogleId,
                    UserAvatar = userDetails?.Avatar,
                    Occupation = userDetails?.Position,
                    Department = userDetails?.Department,
                    Card = userDetails?.Card
                };

                // User tooltip, one item per line: display name, then email, then department with
                // position appended after a dash. Blank parts are skipped, and a position without
                // a department is not shown.
                sb.Builder.AppendLine(userDetails.DisplayName);

                if (!string.IsNullOrWhiteSpace(userDetails.Email))
                {
                    sb.Builder.AppendLine(userDetails.Email);
                }

                if (!string.IsNullOrWhiteSpace(userDetails.Department))
                {
                    sb.Builder.Append(userDetails.Department);
                    if (!string.IsNullOrWhiteSpace(userDetails.Position))
                    {
                        sb.Builder.Append(" - ");
                        sb.Builder.Append(userDetails.Position);
                    }

                    sb.Builder.AppendLine();
                }

                // The billing tooltip is built for the month containing filterStartDate. It is
                // added only when the user's scheme has a billing period that started on or before
                // the window start, and the whole-company view is off.
                if (scheme?.BillingPeriodStartDate != null && filterStartDate >= scheme.BillingPeriodStartDate && !filter.EntireCompanyScheduleToggle)
                {
                    item.BillingPeriodTooltip = filteredUser.GetSchemeTooltip(companyId, request.Filter.Language, new DateTime(filterStartDate.Year, filterStartDate.Month, 1), _erpSystemSettings);
                }

                item.UserTooltip = sbHideTop.ToString();

                // Both permissions are checked on the row's user, not on the viewer. The first
                // gives that row's attendance cells the plain type colour and counts its days as
                // valid. The second makes temporary break hours be created from each day's work
                // times.
                var isAdmin = filteredUser.UserHasPermission(AuthRoles.CanCalendarTableDisableWorkTimeDayValidation);
                var workTimesAdmin = filteredUser.UserHasPermission(AuthRoles.CanCalendarWorkTimeAllowExitDuringBreak); //Wyœwietlanie RCP
                var markTimeRed = true;

                // Per-user slices of the shared work times and applications, with the applications
                // ordered by start date. Both are filtered again by date inside the day loop.
                var userWorkTimesCache = workTimes
                    .Where(x => x.UserId == filteredUser.Id)
                    .ToArray();

                var userApplicationCache = allUserApplications
                    .Where(x => x.OwnerId == filteredUser.Id)
                    .OrderBy(x => x.StartDate)
                    .ToArray();

                // userHandHistory sums times per schedule hash over the whole window for this
                // user, feeding the overtime and configured columns. otherUserHandHistory sums
                // application time per definition id for the minus-applications and
                // sum-applications columns. Both are created fresh for every row, so no sum
                // carries over between users.
                var userHandHistory = new DailyAccumulator();
                var otherUserHandHistory = new Dictionary<int, TimeSpan>();

                // The total balance is loaded only in the classic overtime mode with the overtime
                // view on. All later uses sit behind the same two conditions.
                var userOvertimeBalance = filter.OvertimeToggle && !useUserApplicationOvertime
                    ? _overtimeBalanceRepo.GetTotalBalance(filteredUser.Id, companyId)
                    : null;

                // Half-open loop over the window. A plain 30-day month gives 30 cells, with
                // additional weeks 44, and the trailing summary cells are appended after the loop
                // ends.
                for (var currentDate = filterStartDate; currentDate < filterEndDate; currentDate = currentDate.AddDays(1))
                {
                    // ColumnIndex is the day as a Unix timestamp, which lines cells up with their
                    // column across rows. Today marks the current date only in month view.
                    var scheduleItem = new TableScheduleItem
                    {
                        ColumnIndex = currentDate.ToUnixTimestamp(),
                        Month = currentDate.Month,
                        Today = currentDate == nowDate && filter.MonthViewInsteadOfUsers()
                    };

                    //BillingPeriod scheme
                    if (currentDate.Day == 1)
                    {
                        // The scheme is reloaded on the first of each month so multi-month ranges
                        // use each month's billing period.
                        scheme = filteredUser.GetScheme(companyId, currentDate);
                    }

                    TimeSpan? dayTime = null;

                    TimeSpan? scheduleStart = null;
                    TimeSpan? scheduleEnd = null;

                    // FirstOrDefault keeps the first entry when several entries share the date. A
                    // day with no entry has no schedule, adds nothing to the schedule sums, and is
                    // never hidden by the schedule filter.
                    var calendarDay = userCalendarDays
                        .FirstOrDefault(c => c.Day == currentDate);

                    // A day is hidden when a schedule filter is active and neither its event name
                    // nor its day name is selected. Days without a calendar entry are never
                    // hidden.
                    var hideSchedule = hasSelectedSchedules && calendarDay is not null && !filter.FilteredSchedules.Contains(calendarDay.ScheduleEventName) && !filter.FilteredSchedules.Contains(calendarDay.ScheduleDayName);
                    // Written out, displayScheduleColor equals the negation of hideScheduleColor,
                    // so the two are always opposite. displayScheduleColor guards names,
                    // applications and validation, and hideScheduleColor guards the clearing
                    // steps.
                    var displayScheduleColor = !filter.ClearUnfilteredScheduleColors || !hasSelectedSchedules || !hideSchedule;
                    var hideScheduleColor = filter.ClearUnfilteredScheduleColors && hasSelectedSchedules && hideSchedule;

                    if (calendarDay is not null && calendarDay.HasScheduledDay())
                    {
                        if (calendarDay.ScheduleStart is not null && calendarDay.ScheduleEnd is not null)
                        {
                            // Night hours come from the schedule's start and end measured against
                            // the company night window, added under the day's schedule hash. A day
                            // missing either bound adds none.
                            userHandHistory.AddNightHours(calendarDay.ScheduleHash, NightHours.Calculate(calendarDay.ScheduleStart.Value, calendarDay.ScheduleEnd.Value, nightHoursConfiguration.Start, nightHoursConfiguration.End));
                        }

                        // dayTime is the scheduled work duration. It stays null on days without a
                        // schedule, and it later decides the attendance colouring, the application
                        // time and the Top text.
                        dayTime = calendarDay.ScheduleWorkHoursTicks.TicksToTimeSpan();

                        if (dayTime is not null)
                        {
                            // The full scheduled time is summed per hash for the standard-time
                            // column and the schedule-sum columns, whether or not the shift has
                            // ended.
                            userHandHistory.AddScheduleWorkTimeSum(calendarDay.ScheduleHash, dayTime.Value);

                            // Only shifts whose scheduled end is already past count toward the "so
                            // far" schedule sum, which the coloured work-time column compares
                            // against.
                            if (calendarDay.ScheduleEnd is not null && calendarDay.ScheduleEnd < DateTime.Now)
                            {
                                userHandHistory.AddScheduleWorkTimeSumToday(calendarDay.ScheduleHash, dayTime.Value);
                            }
                        }

                        scheduleStart = calendarDay.ScheduleStart?.TimeOfDay;
                        scheduleEnd = calendarDay.ScheduleEnd?.TimeOfDay;

                        // Background and font colours are trimmed before use. The times are
                        // shortened to display strings.
                        scheduleItem.BackgroundColor = calendarDay.ScheduleBackgroundColor?.Trim();

                        scheduleItem.ScheduleStartTime = scheduleStart.ToShortTime();
                        scheduleItem.ScheduleEndTime = scheduleEnd.ToShortTime();

                        // Quick schedule change is offered only on days that have a scheduled day.
                        scheduleItem.CanQuickChangeSchedule = true;

                        // When the schedule filter hides this day with cleared colours, its colour
                        // and times are removed. The font colour set just below is still applied.
                        if (hideScheduleColor)
                        {
                            scheduleItem.BackgroundColor = null;
                            scheduleItem.ScheduleStartTime = null;
                            scheduleItem.ScheduleEndTime = null;
                        }

                        scheduleItem.FontColor = calendarDay.ScheduleFontColorColor?.Trim();

                        if (currentDate.Month != request.Month && filter.GroupBy == GroupBy.Year)
                        {
                            // In year view, days outside the requested month are drawn lighter.
                            scheduleItem.BackgroundColor = scheduleItem.BackgroundColor.ChangeColorBrightness(0.6f);
                        }

                        // ShowSchedule controls the top half: names, tooltips, the legend and the
                        // Top text. With it off the cell keeps only colours and times.
                        if (filter.ShowSchedule)
                        {
                            if (displayScheduleColor)
                            {
                                // Day and event names are translated when their key is found,
                                // otherwise the stored name is shown. A blank name skips the
                                // lookup.
                                var dayName = !string.IsNullOrWhiteSpace(calendarDay.ScheduleDayName) && translations.TryGetValue(calendarDay.ScheduleDayName, out var dname)
                                    ? dname
                                    : calendarDay.ScheduleDayName;

                                var scheduleName = !string.IsNullOrWhiteSpace(calendarDay.ScheduleEventName) && translations.TryGetValue(calendarDay.ScheduleEventName, out var sname)
                                    ? sname
                                    : calendarDay.ScheduleEventName;

                                scheduleItem.DayName = dayName;
                                scheduleItem.ScheduleName = scheduleName;
                                scheduleItem.TopTooltip = calendarDay.BuildScheduleDescription(filteredUser.DisplayName, translations);
                                scheduleItem.UniqueShortcut = calendarDay.ScheduleShortcut;

                                // The schedule legend is keyed by the translated day name, so the
                                // first day seen with a given name sets that entry's colour.
                                // HideScheduleLegend stops new entries altogether.
                                var legendName = dayName;

                                if (!filter.HideScheduleLegend && !rcpLegends.Any(x => x.Fullname == legendName))
                                {
                                    rcpLegends.Add(new TableLegend
                                    {
                                        BackgroundColor = scheduleItem.BackgroundColor,
                                        Fullname = legendName
                                    });
                                }
                            }

                            //Ustawienia dni widok miesieczny
                            if (filter.MonthViewInsteadOfUsers() && filter.YearSort == YearSort.ByDayOfWeek)
                            {
                                scheduleItem.TopTooltip += Environment.NewLine + $"{calendarDay.Day:yyyy-MM-dd}";
                            }

                            // Top starts as the scheduled duration. The view-type switch further
                            // down can overwrite it with start and end times, or with the shortcut
                            // when it is empty.
                            scheduleItem.Top = dayTime?.ToShortTime();
                        }
                    }

                    //Ramka na pocz¹tek miesi¹ca
                    if (filter.ShowAdditionalWeeks && currentDate.Day == 1)
                    {
                        // A thick left border marks the start of the month when extra weeks
                        // surround it.
                        scheduleItem.BorderLeft = Constants.Borders.GetBorder("#000000", "2px");
                    }

                    // Work times for this exact date.
                    var userWorkTimes = userWorkTimesCache
                        .Where(wt => wt.Date == currentDate)
                        .ToList();

                    // In these orderings nulls sort before values, so a missing entrance is the
                    // first element met by the check below.
                    var minEntrance = userWorkTimes
                        .Select(x => x.Entrance)
                        .OrderBy(c => c)
                        .ToArray();

                    var maxExit = userWorkTimes
                        .Select(x => x.Exit)
                        .OrderBy(c => c)
                        .ToArray();

                    // Only past days are checked. Any entry without an entrance, or any entry
                    // without an exit while entrances exist, marks the day as an attendance error.
                    // A day with no entries is never marked.
                    if (currentDate < DateTime.Today)
                    {
                        // For an entrance that is present, the inner loop searches the exits for a
                        // null one. Once a missing exit sets RcpError, the next outer pass sees
                        // the flag and breaks at once. With two entries where one exit is null,
                        // the first outer pass sets the error.
                        foreach (var minEntr in minEntrance)
                        {
                            if (minEntr is null || scheduleItem.RcpError)
                            {
                                scheduleItem.RcpError = true;
                                break;
                            }

                            foreach (var maxExi in maxExit)
                            {
                                if (maxExi is not null)
                                {
                                    continue;
                                }

                                scheduleItem.RcpError = true;
                                break;
                            }
                        }
                    }

                    if (workTimesAdmin && calendarDay is not null)
                    {
                        // CreateTempBreakHours receives the day's work times before they are
                        // reordered on the next line.
                        calendarDay.CreateTempBreakHours(userWorkTimes, currentDate, filteredUser.Id);
                    }

                    userWorkTimes = userWorkTimes.Order();

                    if (userWorkTimes.Count > 0)
                    {
                        sbHideTop.Clear();

                        string? backgroundColor = null;
                        var valueTimeSpan = TimeSpan.Zero;

                        // hasDayClosed turns true when at least one row of the day is closed. It
                        // later lets break hours come off even if the scheduled shift has not
                        // ended.
                        var hasDayClosed = false;

                        var firstWorkTimesTypes = userWorkTimes.Select(x => x.TimeType).Distinct().ToArray();

                        // With several time types on one day, the colour comes from the last type
                        // that can offset night hours. If no type can, the last distinct type is
                        // used. A single type is used as is.
                        WorkTimeType workTimeType = firstWorkTimesTypes.Length switch
                        {
                            0 => 0,
                            1 => firstWorkTimesTypes[0],
                            >= 2 => firstWorkTimesTypes.LastOrDefault(x => x.CanOffsetNightHours(), firstWorkTimesTypes[^1]),
                            _ => 0
                        };

                        // Open rows are skipped here, so an ongoing entry adds no time and no
                        // tooltip line. It still affects the type colour and the entrance and exit
                        // shown by the layouts below.
                        foreach (var workTime in userWorkTimes)
                        {
                            if (!workTime.ClosedRow())
                            {
                                continue;
                            }

                            hasDayClosed = true;

                            if (workTime.Origin == WorkTimeOrigin.PlanAgreedInErpSystem)
                            {
                                // Rows whose origin is PlanAgreedInErpSystem set a colour that
                                // overrides the attendance colouring further down, because it is
                                // applied last.
                                backgroundColor = "#FFC107";
                            }

                            var time = workTime.GetTime();
                            valueTimeSpan += time;

                            // Closed time is added per schedule hash. A day without a calendar
                            // entry adds it under a null hash.
                            userHandHistory.AddUserWorkTime(calendarDay?.ScheduleHash, time);

                            // Remote work and the NieobecneWykonywanePracy type are also added to
                            // the remote-work sum read by WorkTimeSumRemoteWork columns.
                            if (workTime.TimeType == WorkTimeType.RemoteWork || workTime.TimeType == WorkTimeType.NieobecneWykonywanePracy)
                            {
                                userHandHistory.AddUserRemoteWorkTime(calendarDay?.ScheduleHash, time);
                            }

                            // Each closed row adds its own text line to the work-time tooltip, in
                            // the order of the reordered list.
                            sb.Builder.Append(workTime);
                            sb.Builder.AppendLine();
                        }

                        // Break hours are subtracted only once the scheduled shift has ended or at
                        // least one entry is closed. Until then the running sums keep the raw
                        // times.
                        if ((calendarDay is not null && calendarDay.ScheduleEnd is not null && calendarDay.ScheduleEnd < DateTime.Now) || hasDayClosed)
                        {
                            // Break hours come off the day's value when a calendar day exists.
                            // Without one the raw total stays, through the null-coalescing
                            // fallback.
                            valueTimeSpan = calendarDay?.MinusBreakHours(valueTimeSpan) ?? valueTimeSpan;

                            // The daily sum for the schedule hash is replaced by its value after
                            // breaks, so this runs once per day per hash.
                            var userWorkTimeSum = calendarDay?.MinusBreakHours(userHandHistory.GetUserWorkTimeSum(calendarDay?.ScheduleHash)) ?? userHandHistory.GetUserWorkTimeSum(calendarDay?.ScheduleHash);
                            userHandHistory.SetUserWorkTimeSum(calendarDay?.ScheduleHash, userWorkTimeSum);

                            if (userHandHistory.GetUserRemoteWorkTimeSum(calendarDay?.ScheduleHash) > TimeSpan.Zero)
                            {
                                var userRemoteWorkTimeSum = calendarDay?.MinusBreakHours(userHandHistory.GetUserRemoteWorkTimeSum(calendarDay?.ScheduleHash)) ?? userHandHistory.GetUserRemoteWorkTimeSum(calendarDay?.ScheduleHash);
                                userHandHistory.SetUserRemoteWorkTimeSum(calendarDay?.ScheduleHash, userRemoteWorkTimeSum);
                            }
                        }

                        // The tooltip holds the closed rows' lines. With none closed it is an
                        // empty string.
                        scheduleItem.BottomTooltip = sb.Builder.ToString();

                        if (filter.ShowRcp)
                        {
                            // ShowRcp puts the worked total in the bottom half. The top/width and
                            // top/height layouts replace it with the first entrance and the last
                            // exit.
                            scheduleItem.Bottom = valueTimeSpan.ToShortTime();

                            if (filter.ViewType is CalendarTableColumnViewType.ScheduleTopWidth or CalendarTableColumnViewType.ScheduleTopHeight)
                            {
                                var workTimeFirst = userWorkTimes.FirstOrDefault();
                                var workTimeLast = userWorkTimes.LastOrDefault();

                                if (workTimeFirst is not null && workTimeLast is not null)
                                {
                                    var entranceTime = workTimeFirst.Entrance.ToShortTime();
                                    var exitTime = workTimeLast.Exit.ToShortTime();

                                    var spacer = string.Empty;

                                    // The dash appears only when both ends are known, so a missing
                                    // exit shows the entrance alone.
                                    if (entranceTime is not null && exitTime is not null)
                                    {
                                        spacer = " - ";
                                    }

                                    if (filter.ViewType == CalendarTableColumnViewType.ScheduleTopWidth)
                                    {
                                        scheduleItem.Bottom = entranceTime + spacer + exitTime;
                                    }

                                    if (filter.ViewType == CalendarTableColumnViewType.ScheduleTopHeight)
                                    {
                                        scheduleItem.Bottom = entranceTime + Environment.NewLine + exitTime;
                                    }
                                }
                            }

                            // The dictionary indexer throws KeyNotFoundException unless the
                            // company has a colour defined for every work time type that can reach
                            // here.
                            var rcpColor = rcpColors[workTimeType];
                            var rcpFontColor = new HexColor(rcpColor).GetAutoFontColor();

                            if (isAdmin)
                            {
                                scheduleItem.BottomBackgroundColor = rcpColor;
                                scheduleItem.BottomFontColor = rcpFontColor;
                            }

                            // Non-admin rows are compared with the scheduled duration. Meeting or
                            // exceeding it gives the type colour, a total of zero gives one fixed
                            // colour, and any value in between gives another. With 8:00 scheduled
                            // and 6:30 worked, the in-between colour is used.
                            if (markTimeRed && dayTime is not null && !isAdmin)
                            {
                                if (dayTime <= valueTimeSpan)
                                {
                                    scheduleItem.BottomBackgroundColor = rcpColor;
                                    scheduleItem.BottomFontColor = rcpFontColor;

                                    // The extra border is added when the day's rows are all
                                    // absence imports or none of them are. A day that mixes
                                    // absence rows with other rows keeps no border.
                                    var containerWorktimesWithFromAbsence = userWorkTimes.Any(delegate(WorkTimeCacheModel s)
                                    {
                                        return s.Origin == WorkTimeOrigin.AbsenceFromErpSystem;
                                    });

                                    var containerWorktimesWithWork = userWorkTimes.Any(delegate(WorkTimeCacheModel s)
                                    {
                                        return s.Origin != WorkTimeOrigin.AbsenceFromErpSystem;
                                    });

                                    if (!containerWorktimesWithFromAbsence || !containerWorktimesWithWork)
                                    {
                                        scheduleItem.BottomBorder = Constants.Borders.GetBorder("#ffa07a", "1px");
                                    }
                                }
                                else if (valueTimeSpan == TimeSpan.Zero)
                                {
                                    scheduleItem.BottomBackgroundColor = "#03A9F4";
                                    scheduleItem.BottomFontColor = new HexColor("#03A9F4").GetAutoFontColor();
                                }
                                else
                                {
                                    scheduleItem.BottomBackgroundColor = "#FF9800";
                                    scheduleItem.BottomFontColor = "#000000";
                                }
                            }

                            if (!string.IsNullOrWhiteSpace(backgroundColor))
                            {
                                scheduleItem.BottomBackgroundColor = backgroundColor;
                                scheduleItem.BottomFontColor = new HexColor(backgroundColor).GetAutoFontColor();
                            }
                        }
                    }

                    // Applications are skipped entirely on days hidden by the schedule filter with
                    // cleared colours, so they neither render nor count.
                    var applications = displayScheduleColor
                        ? userApplicationCache.GetBetweenDates(currentDate, currentDate).OrderByDescending(x => x.Status).ThenBy(x => x.StartDate).ToList()
                        : [];

                    // A separate pooled builder collects the day's application lines, because sb
                    // is cleared for each application. It is returned to the pool in the finally
                    // block for this day.
                    var applicationsSb = StringBuilderPools.StringBuilderPool.Acquire();

                    try
                    {
                        var applicationsTooltip = applicationsSb.Builder;

                        foreach (var application in applications)
                        {
                            var applicationStatusColor = string.Empty;

                            var applicationId = application.ApplicationId;
                            // Definitions removed by the event or balance-only filters fall back
                            // to the cache here as well, so those applications still render.
                            var definition = definitions.FirstOrDefault(x => x.Id == applicationId) ?? _applicationCache.Find(applicationId);
                            var applicationStatus = application.Status;

                            var hasApplicationBorder = false;

                            // Statuses other than the five listed leave an empty border string.
                            switch (applicationStatus)
                            {
                                case ApplicationStatus.Nowy:
                                case ApplicationStatus.AkceptacjaZastepcy:
                                case ApplicationStatus.AkceptacjaPrzelozonego:
                                    applicationStatusColor = Constants.Borders.GetBorder("#FFFFFF", "1px");
                                    break;
                                case ApplicationStatus.Zaakceptowany:
                                    applicationStatusColor = Constants.Borders.GetBorder("#90EE90", "1px");
                                    break;
                                // Rejected and cancelled applications get a salmon border and
                                // crossed-out text.
                                case ApplicationStatus.Odrzucony or ApplicationStatus.Anulowany:
                                    hasApplicationBorder = true;
                                    applicationStatusColor = Constants.Borders.GetBorder("#ffa07a", "1px");
                                    break;
                            }

                            // sb is reused per application: cleared, filled with one line, then
                            // copied into applicationsTooltip at the end of the iteration.
                            sb.Builder.Clear();
                            sb.Builder.Append(application.StartDate.ToString("yyyy-MM-dd"));

                            // Multi-day applications show both dates. Timed ones add the start and
                            // end time and the worked duration in brackets.
                            if (application.StartDate != application.EndDate)
                            {
                                sb.Builder.Append(Constants.DotPrefix());
                                sb.Builder.Append(application.EndDate.ToString("yyyy-MM-dd"));
                            }

                            if (application.HasTime())
                            {
                                sb.Builder.Append(Constants.DotPrefix());
                                sb.Builder.Append(application.GetStartTimeString());
                                sb.Builder.Append(" - ");
                                sb.Builder.Append(application.GetEndTimeString());
                                sb.Builder.Append($" ({application.GetWorkTime(false).ToShortTime()}) ");
                            }

                            sb.Builder.Append(" - ");

                            // The translated definition name is the long name, and GetShortcut
                            // derives the default cell text from it. A non-blank definition
                            // shortcut replaces that text below.
                            var applicationName = translations.TryGetValue(definition.Name, out var dictionaryName)
                                ? dictionaryName
                                : definition.Name;

                            var name = applicationName.GetShortcut();

                            if (!string.IsNullOrWhiteSpace(definition.Shortcut))
                            {
                                var nameShortcut = definition.Shortcut;
                                // Definition shortcuts are cut to at most three characters to fit
                                // the cell, so "ABCDE" shows as "ABC".
                                name = nameShortcut.Length > 3 ? nameShortcut[..3] : nameShortcut;
                            }

                            var definitionName = applicationName;
                            var applicationColor = definition.Color?.Trim();

                            //Nieobecnoœci na innej gru¿ie
                            var isColleagueApplication = false;

                            // Absences the viewer should not see in detail are shown generically,
                            // under a fixed name, shortcut and blue. This applies to owners
                            // outside the viewer's structure whose definition conflicts with work
                            // time or appears on the company calendar and does not show its name
                            // there. It also applies to owners that appear in
                            // usersFromDepartmentIds but not in idsForExpression.
                            if ((!structureIds.Contains(application.OwnerId) && (definition.WorkTimeConflict || definition.IncludeInCompanyCalendar) && !definition.ShowNameOnCompanyCalendar) || usersFromDepartmentIds.Except(idsForExpression).Contains(application.OwnerId))
                            {
                                definitionName = language switch
                                {
                                    "en" => "Absence from work",
                                    "de" => "Abwesenheit von der Arbeit",
                                    "ru" => "Отсутствие на работе",
                                    "ua" => "Відсутність на роботі",
                                    _ => "Nieobecność w pracy"
                                };

                                name = language switch
                                {
                                    "en" => "Abs",
                                    "de" => "Abw",
                                    "ru" => "Отс",
                                    "ua" => "Від",
                                    _ => "Nie"
                                };
                                applicationColor = "#2196f3";
                                isColleagueApplication = true;
                            }

                            sb.Builder.Append(definitionName);

                            // Substantiation and its asterisk are left out for generic absences so
                            // the hidden reason does not leak through the tooltip.
                            if (!string.IsNullOrWhiteSpace(application.Substantiation) && !isColleagueApplication)
                            {
                                scheduleItem.Asterisk = true;
                                var substantiation = translations.TryGetValue(application.Substantiation, out var subs) ? subs : application.Substantiation;
                                sb.Builder.Append($" - {substantiation}");
                            }

                            // A deputy is named only when one is set and resolves to a non-blank
                            // display name. The label comes from the translations, with a
                            // per-language fallback.
                            if (!string.IsNullOrWhiteSpace(application.DeputyId))
                            {
                                var deputyUser = GetUserDetails(application.DeputyId, true);

                                if (deputyUser is not null && !string.IsNullOrWhiteSpace(deputyUser.DisplayName))
                                {
                                    var wskazanyZastepca = translations.TryGetValue("Wskazany zastępca", out var wska) ? wska : language switch
                                    {
                                        "en" => "Deputy indicated",
                                        "de" => "Stellvertreter angegeben",
                                        "ru" => "Указанный заместитель",
                                        "ua" => "Зазначений заступник",
                                        _ => "Wskazany zastępca"
                                    };

                                    sb.Builder.Append($" ({wskazanyZastepca}: {deputyUser.DisplayName})");
                                }
                            }

                            sb.Builder.AppendLine();
                            // applicationsTooltip is a different builder, so the finished line
                            // survives the next clear of sb.
                            applicationsTooltip.Append(sbHideTop);

                            // Every application id seen gets an entry, even when its time is never
                            // added. Columns that subtract or sum application types then find zero
                            // instead of nothing.
                            if (!otherUserHandHistory.ContainsKey(application.ApplicationId))
                            {
                                otherUserHandHistory.Add(application.ApplicationId, TimeSpan.Zero);
                            }

                            if (filter.ShowApplications)
                            {
                                // With several applications on one day, each one overwrites the
                                // cell text, border and colour. The last one in the
                                // status-then-start ordering decides what the cell shows, while
                                // every application adds a tooltip line.
                                scheduleItem.CrossText = hasApplicationBorder;
                                scheduleItem.Bottom = name;
                                scheduleItem.BottomBorder = applicationStatusColor;

                                if (!string.IsNullOrWhiteSpace(applicationColor))
                                {
                                    scheduleItem.BottomBackgroundColor = applicationColor;
                                    scheduleItem.BottomFontColor = new HexColor(applicationColor).GetAutoFontColor();
                                }

                                // Generic absences share one legend entry because the legend is
                                // keyed by the displayed name. HideApplicationLegend stops new
                                // entries.
                                if (!filter.HideApplicationLegend && !applicationLegends.Any(x => x.Fullname == definitionName))
                                {
                                    applicationLegends.Add(new TableLegend
                                    {
                                        Color = scheduleItem.BottomFontColor,
                                        BackgroundColor = scheduleItem.BottomBackgroundColor,
                                        Shortcut = name,
                                        Fullname = definitionName
                                    });
                                }
                            }

                            // Rejected and cancelled applications are not added to any time sum.
                            if (application.Status != ApplicationStatus.Odrzucony && application.Status != ApplicationStatus.Anulowany)
                            {
                                // GetWorkTime receives the day's scheduled duration, which can be
                                // null. A null result adds nothing, while the definition id was
                                // already added with zero above.
                                var workTime = application.GetWorkTime(dayTime);

                                if (workTime is not null)
                                {
                                    var applicationWorkTime = workTime.Value;
                                    otherUserHandHistory[applicationId] = otherUserHandHistory[applicationId].Add(applicationWorkTime);
                                    // A counted application always adds to the all-applications
                                    // sum. It then goes to exactly one of the conflicted or
                                    // non-conflicted sums, chosen by WorkTimeConflict.
                                    userHandHistory.AddAllApplicationsHours(calendarDay?.ScheduleHash, applicationWorkTime);

                                    if (definition.WorkTimeConflict)
                                    {
                                        // A negative application time lowers the balance sum as
                                        // well as the conflicting hours. ApplicationUserWorkTime
                                        // and WorkTimeOvertimeTime later add that sum to the
                                        // user's work time.
                                        if (applicationWorkTime < TimeSpan.Zero)
                                        {
                                            userHandHistory.AddDecreaseTimeBalance(calendarDay?.ScheduleHash, applicationWorkTime);
                                        }

                                        userHandHistory.AddConflictedApplicationsHours(calendarDay?.ScheduleHash, applicationWorkTime);
                                    }
                                    else
                                    {
                                        userHandHistory.AddNonConflictedApplicationsHours(calendarDay?.ScheduleHash, applicationWorkTime);
                                    }
                                }
                            }
                        }

                        // Application lines are appended after the work-time lines when both
                        // exist. Otherwise they become the whole tooltip.
                        if (applicationsTooltip.Length > 0)
                        {
                            scheduleItem.BottomTooltip = !string.IsNullOrEmpty(scheduleItem.BottomTooltip)
                                ? scheduleItem.BottomTooltip + applicationsTooltip
                                : applicationsTooltip.ToString();
                        }

                        // The layout switch runs after the applications. ScheduleBoth can
                        // therefore overwrite a Bottom set by work times or applications with the
                        // schedule end, or with an empty string.
                        if (filter.ShowSchedule)
                        {
                            switch (filter.ViewType)
                            {
                                case CalendarTableColumnViewType.ScheduleTopHeight:

                                    if (scheduleStart is not null && scheduleEnd is not null)
                                    {
                                        // Schedules flagged ScheduleOnlyWorkTime show the duration
                                        // instead of their start and end.
                                        if (calendarDay is not null && calendarDay.ScheduleOnlyWorkTime)
                                        {
                                            scheduleItem.Top = dayTime.ToShortTime();
                                        }
                                        else
                                        {
                                            scheduleItem.Top = scheduleStart.Value.ToShortTime() + Environment.NewLine + scheduleEnd.Value.ToShortTime();
                                        }
                                    }

                                    break;

                                case CalendarTableColumnViewType.ScheduleTopWidth:

                                    if (scheduleStart is not null && scheduleEnd is not null)
                                    {
                                        // calendarDay is not null here, because scheduleStart and
                                        // scheduleEnd are set only inside the calendar-day branch
                                        // above.
                                        if (calendarDay!.ScheduleOnlyWorkTime)
                                        {
                                            scheduleItem.Top = dayTime.ToShortTime();
                                        }
                                        else
                                        {
                                            scheduleItem.Top = scheduleStart.Value.ToShortTime() + " - " + scheduleEnd.Value.ToShortTime();
                                        }
                                    }

                                    break;

                                case CalendarTableColumnViewType.ScheduleBoth:

                                    if (scheduleStart is not null && scheduleEnd is not null)
                                    {
                                        if (calendarDay!.ScheduleOnlyWorkTime)
                                        {
                                            scheduleItem.Top = dayTime.ToShortTime();
                                            scheduleItem.Bottom = string.Empty;
                                        }
                                        else
                                        {
                                            scheduleItem.Top = scheduleStart.Value.ToShortTime();
                                            scheduleItem.Bottom = scheduleEnd.Value.ToShortTime();
                                        }
                                    }

                                    break;

                                case CalendarTableColumnViewType.Default:
                                    break;
                            }

                            // Hidden days lose both halves and both tooltips, including any
                            // work-time and application text built above.
                            if (hideScheduleColor)
                            {
                                scheduleItem.Top = null;
                                scheduleItem.Bottom = null;
                                scheduleItem.TopTooltip = null;
                                scheduleItem.BottomTooltip = null;
                            }
                            else
                            {
                                // Without a time layout, the top shows the schedule shortcut, or
                                // an empty string when there is none.
                                scheduleItem.Top = !string.IsNullOrEmpty(scheduleItem.Top) ? scheduleItem.Top : calendarDay?.ScheduleShortcut ?? "";
                            }
                        }

                        // Starts as a success with no message. That result is kept when the day is
                        // hidden by the schedule filter, so hidden days never show as invalid.
                        var calendarDayValidation = new DayValidation(string.Empty) { ValidatedSuccessfully = true };

                        if (displayScheduleColor)
                        {
                            // With ValidateWorkTimes on, ValidateDay checks the day against the
                            // work times when ShowRcp is on and the applications when
                            // ShowApplications is on, the latter limited to allowedDefinitions. A
                            // hidden input is passed as null. Otherwise the calendar-day check
                            // uses the scheme and the company warning configuration.
                            calendarDayValidation = filter.ValidateWorkTimes
                                ? _validationService.ValidateDay<UserApplicationCore>(companyId,
                                    filteredUser.Id, currentDate, sbHideTop, calendarDay, "; ",
                                    filter.ShowRcp ? userWorkTimes : null,
                                    filter.ShowApplications
                                        ? applications.GetByDefinitions(allowedDefinitions).Cast<UserApplicationCore>().ToList()
                                        : null)
                                : CalendarDayValidationService.Validate(userCalendarDays,
                                    currentDate, scheme, additionalParamsSettings.RcpWarningConfiguration, request.Filter.Language);
                        }

                        // Today and future days count as valid when work times are validated,
                        // because they cannot be complete yet. Admin users always count as valid.
                        var validationMarkedAsValid = filter.ValidateWorkTimes && currentDate > previousDate;

                        if (isAdmin)
                        {
                            validationMarkedAsValid = true;
                        }

                        // Whole-company and department schedule views never mark days invalid.
                        scheduleItem.Valid = validationMarkedAsValid ||
                                             calendarDayValidation.ValidatedSuccessfully ||
                                             filter.EntireCompanyScheduleToggle ||
                                             filter.DepartmentScheduleToggle;

                        // Overtime mode clears everything in the bottom half first, so work times
                        // and applications do not mix with the balance shown.
                        if (filter.OvertimeToggle)
                        {
                            scheduleItem.BottomBackgroundColor = null;
                            scheduleItem.BottomTooltip = null;
                            scheduleItem.Bottom = null;
                            scheduleItem.BottomBorder = null;
                            scheduleItem.BottomFontColor = null;

                            // The null-forgiving operators hold because OvertimeToggle is set
                            // here. In the classic mode userOvertimeBalance was loaded exactly
                            // when the toggle was on. In the application mode overtimeReports was
                            // loaded whenever that mode is active.
                            IOvertimeReport? overtimeDayBalance = !useUserApplicationOvertime
                                ? userOvertimeBalance!.Summary.FindOvertime(currentDate, true)
                                : overtimeReports!.GetOrAdd(filteredUser.Id, emptyOvertimeReport).FindBalances(DateOnly.FromDateTime(currentDate)).ToAggregate(currentDate.ToDateOnly());

                            // A day without an overtime entry keeps the bottom half cleared and
                            // empty.
                            if (overtimeDayBalance is not null)
                            {
                                // GetDescription returns the cell text in Item1 and the background
                                // colour in Item2. GetTooltip builds the longer text.
                                var info = overtimeDayBalance.GetDescription(filter.Language, _erpSystemSettings, true, true);
                                var description = overtimeDayBalance.GetTooltip(filter.Language, _erpSystemSettings, true, null, null, false);

                                scheduleItem.Bottom = info.Item1;
                                scheduleItem.BottomBackgroundColor = info.Item2;
                                scheduleItem.BottomFontColor = new HexColor(info.Item2).GetAutoFontColor();
                                scheduleItem.BottomTooltip = description;

                                if (useUserApplicationOvertime)
                                {
                                    // Collect entries for this day from the same per-user report.
                                    // Their tooltip is appended even when the list is empty.
                                    var collects = overtimeReports!.GetOrAdd(filteredUser.Id, emptyOvertimeReport).FindCollects(DateOnly.FromDateTime(currentDate)).ToList();
                                    var collectsTooltip = collects.GetTooltip(filter.Language, _erpSystemSettings, true, null, null, false);

                                    if (collects.Count > 0)
                                    {
                                        var collectInfo = collects[0].GetDescription(filter.Language, _erpSystemSettings, true, true);
                                        // Example: collects of 2:00 and 1:30 give 3:30.
                                        var collectedTime = collects.Aggregate(TimeSpan.Zero, (total, collect) => total.Add(collect.TimeCollectedFromUserApplication));

                                        // Collected time and its colour fill the cell only when
                                        // the balance did not already set them.
                                        scheduleItem.Bottom ??= collectedTime.ToShortTime();
                                        scheduleItem.BottomBackgroundColor ??= collectInfo.Item2;

                                        if (!string.IsNullOrEmpty(scheduleItem.BottomBackgroundColor))
                                        {
                                            scheduleItem.BottomFontColor = new HexColor(scheduleItem.BottomBackgroundColor).GetAutoFontColor();
                                        }
                                    }

                                    scheduleItem.BottomTooltip = scheduleItem.BottomTooltip + collectsTooltip + Environment.NewLine;
                                }
                            }
                        }

                        // An invalid day shows its error in the tooltip on red. The bottom shows
                        // "!" when it would otherwise be empty.
                        if (!scheduleItem.Valid)
                        {
                            if (!string.IsNullOrWhiteSpace(scheduleItem.BottomTooltip))
                            {
                                scheduleItem.BottomTooltip += Environment.NewLine;
                            }

                            scheduleItem.BottomTooltip += calendarDayValidation.ErrorMessage;
                            scheduleItem.BottomFontColor = "#FFFFFF";
                            scheduleItem.BottomBackgroundColor = "#d32f2f";

                            scheduleItem.Blink = request.Filter.IncorrectDataBlinking;

                            // In the billing-period view the whole cell, top included, also turns
                            // red.
                            if (request.Filter.BillingPeriodToggle)
                            {
                                scheduleItem.FontColor = "#FFFFFF";
                                scheduleItem.BackgroundColor = "#d32f2f";
                            }

                            if (string.IsNullOrWhiteSpace(scheduleItem.Bottom))
                            {
                                scheduleItem.Bottom = "!";
                            }
                        }

                        // Attendance errors always set blinking. The red "!" marker appears only
                        // when that filter is on.
                        if (scheduleItem.RcpError && currentDate < DateTime.Today)
                        {
                            if (request.Filter.ShowRcpErrors)
                            {
                                scheduleItem.BottomBackgroundColor = "#d32f2f";
                                scheduleItem.Bottom = "!";
                            }

                            scheduleItem.Blink = request.Filter.RcpErrorsBlinking;
                        }

                        item.Schedules.Add(scheduleItem);

                        // Month view pads each month row on its last day so rows line up. By
                        // weekday, placeholders go before and after. Otherwise the row is filled
                        // up to 31 cells.
                        if (filter.MonthViewInsteadOfUsers() && currentDate.IsLastDayOfMonth())
                        {
                            if (filter.YearSort == YearSort.ByDayOfWeek)
                            {
                                //Przed
                                var weeksCount = filterStartDate.CountOfCalendarWeeks();
                                var standardCount = 5;
                                // Leading placeholder cells align the first day of the month under
                                // its weekday column. For example, weeksCount 5 and DayOfWeekEu 2
                                // give (6 - 5) * 7 + 2 - 5 = 4 fake days. The count must not go
                                // negative, because Enumerable.Range throws on a negative count.
                                var range = (6 - weeksCount) * 7 + filterStartDate.DayOfWeekEu() - standardCount;
                                IEnumerable<TableScheduleItem> emptyColumns = Enumerable.Range(0, range).Select(delegate(int _)
                                {
                                    return TableScheduleItem.CreateFakeDay();
                                });

                                item.Schedules.InsertRange(0, emptyColumns);

                                //Po
                                range = 6 - filterStartDate.GetLastDayOfMonth().DayOfWeekEu();
                                IEnumerable<TableScheduleItem> emptyColumnsAfter = Enumerable.Range(0, range).Select(delegate(int _)
                                {
                                    return TableScheduleItem.CreateFakeDay();
                                });

                                item.Schedules.AddRange(emptyColumnsAfter);
                            }
                            else
                            {
                                //Uzupe³nienie miesiêca munday
                                for (var c = currentDate.Day; c < 31; c++)
                                {
                                    item.Schedules.Add(TableScheduleItem.CreateFakeDay());
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The pooled builder goes back to the pool for every day, even when an
                        // exception is thrown.
                        applicationsSb.Dispose();
                    }
                }

                // Configured columns align their content with this VerticalAlign value.
                var horizontalAlignmentField = "flex-end";
                var firstAdditionalField = false;

                // A user without scheme information gets an empty WorkSchemeDetails, so the
                // billing and plan columns read its default values.
                var userScheme = schemeDic.TryGetValue(filteredUser.Id, out var userScheme1) ? userScheme1 : new WorkSchemeDetails();
                // Missing time is monthly planned minus monthly current. For example, 160:00
                // planned and 150:00 worked give 10:00. A negative result means overtime, and then
                // the sum is left unset and reads as zero.
                var missingWorkTimeTicks = userScheme.PlannedHoursToWorkTicksFromMonth - userScheme.CurrentHoursToWorkTicksFromMonth;

                //Jezeli sa nadgodziny to nie licz, tylko zwróæ 0
                if (missingWorkTimeTicks >= 0)
                {
                    userHandHistory.SetOvertimeSum(null, missingWorkTimeTicks.TicksToTimeSpan());
                }

                // BillingPeriodToggle appends the fixed work-scheme columns. The configured column
                // passes below stop at their first check in this mode, so they do not render as
                // well.
                if (filter.BillingPeriodToggle)
                {
                    for (var i = 0; i < ApplicationUserWorkSchemeTableColumns.TableColumns.Count; i++)
                    {
                        var source = ApplicationUserWorkSchemeTableColumns.TableColumns[i];

                        var horizontalSchedule = new TableScheduleItem
                        {
                            BackgroundColor = "#E6F2FF",
                            FontColor = "#000000",
                            AdditionalColumn = true,
                            AdditionalColumnIndex = i
                        };

                        // Only the first additional column in the row gets the thick left
                        // separator. The flag is shared by the billing, overtime and configured
                        // column blocks.
                        if (!firstAdditionalField)
                        {
                            horizontalSchedule.BorderLeft = Constants.Borders.GetBorder("#000000", "2px");
                            firstAdditionalField = true;
                        }

                        switch (source.Item1)
                        {
                            case Keys.PatternPeriodTotalHoursToWorkPeriod:

                                horizontalSchedule.TopTooltip = Keys.PatternPeriodTotalHoursToWorkTooltipTop.Translate(_erpSystemSettings, request.Filter.Language);
                                horizontalSchedule.Top = userScheme.PlannedHoursToWorkTicks.TicksToTimeFormat();
                                horizontalSchedule.Bottom = userScheme.CurrentHoursToWorkTicks.TicksToTimeFormat();

                                // The period is valid when planned and current ticks are equal,
                                // and that case also picks the matching tooltip key. Planned below
                                // current selects the "greater" key, and planned above current
                                // selects the "smaller" key.
                                horizontalSchedule.Valid = userScheme.PlannedHoursToWorkTicks == userScheme.CurrentHoursToWorkTicks;

                                if (userScheme.PlannedHoursToWorkTicks == userScheme.CurrentHoursToWorkTicks)
                                {
                                    horizontalSchedule.BottomTooltip = Keys.PatternPeriodTotalHoursToWorkTooltipBottom.Translate(_erpSystemSettings, request.Filter.Language);
                                }
                                else if (userScheme.PlannedHoursToWorkTicks < userScheme.CurrentHoursToWorkTicks)
                                {
                                    horizontalSchedule.BottomTooltip = Keys.TheNumberOfHoursPlannedOnThePortalIsGreater.Translate(_erpSystemSettings, request.Filter.Language);
                                }
                                else if (userScheme.PlannedHoursToWorkTicks > userScheme.CurrentHoursToWorkTicks)
                                {
                                    horizontalSchedule.BottomTooltip = Keys.TheNumberOfHoursPlannedOnThePortalIsSmaller.Translate(_erpSystemSettings, request.Filter.Language);
                                }

                                horizontalSchedule.BackgroundColor = horizontalSchedule.Valid ? "#90EE90" : "#FF9800";

                                // With no planned hours there is nothing to compare, so the cell
                                // keeps no colour instead of green or orange.
                                if (userScheme.PlannedHoursToWorkTicks == 0)
                                {
                                    horizontalSchedule.BackgroundColor = null;
                                }

                                break;

                            // Same comparison as the period column, using the month's planned and
                            // current ticks instead.
                            case Keys.PatternPeriodTotalHoursToWorkMonth:

                                horizontalSchedule.TopTooltip = Keys.PatternPeriodTotalHoursToWorkTooltipTop.Translate(_erpSystemSettings, request.Filter.Language);
                                horizontalSchedule.Top = userScheme.PlannedHoursToWorkTicksFromMonth.TicksToTimeFormat();
                                horizontalSchedule.Bottom = userScheme.CurrentHoursToWorkTicksFromMonth.TicksToTimeFormat();

                                horizontalSchedule.Valid = userScheme.PlannedHoursToWorkTicksFromMonth == userScheme.CurrentHoursToWorkTicksFromMonth;

                                if (userScheme.PlannedHoursToWorkTicksFromMonth == userScheme.CurrentHoursToWorkTicksFromMonth)
                                {
                                    horizontalSchedule.BottomTooltip = Keys.PatternPeriodTotalHoursToWorkTooltipBottom.Translate(_erpSystemSettings, request.Filter.Language);
                                }
                                else if (userScheme.PlannedHoursToWorkTicksFromMonth < userScheme.CurrentHoursToWorkTicksFromMonth)
                                {
                                    horizontalSchedule.BottomTooltip = Keys.TheNumberOfHoursPlannedOnThePortalIsGreater.Translate(_erpSystemSettings, request.Filter.Language);
                                }
                                else if (userScheme.PlannedHoursToWorkTicksFromMonth > userScheme.CurrentHoursToWorkTicksFromMonth)
                                {
                                    horizontalSchedule.BottomTooltip = Keys.TheNumberOfHoursPlannedOnThePortalIsSmaller.Translate(_erpSystemSettings, request.Filter.Language);
                                }

                                horizontalSchedule.BackgroundColor = horizontalSchedule.Valid ? "#90EE90" : "#FF9800";

                                if (userScheme.PlannedHoursToWorkTicksFromMonth == 0)
                                {
                                    horizontalSchedule.BackgroundColor = null;
                                }

                                break;

                            case Keys.PatternPeriodLeftHours:

                                horizontalSchedule.HideTop = true;

                                // Time still to catch up is planned minus current over the billing
                                // period, floored at zero. For example, 170:00 planned and 165:00
                                // current give 5:00. With 165:00 planned and 170:00 current it
                                // gives 0:00.
                                var valueOvertimeToWork = userScheme.PlannedHoursToWorkTicks - userScheme.CurrentHoursToWorkTicks;
                                valueOvertimeToWork = valueOvertimeToWork < 0 ? 0 : valueOvertimeToWork;

                                horizontalSchedule.Bottom = valueOvertimeToWork.TicksToTimeFormat();
                                horizontalSchedule.Valid = valueOvertimeToWork == 0;
                                horizontalSchedule.BackgroundColor = horizontalSchedule.Valid ? "#E6F2FF" : "#ADD8E6";
                                horizontalSchedule.BottomTooltip = Keys.PatternPeriodLeftHours.Translate(_erpSystemSettings, request.Filter.Language);

                                break;

                            case Keys.PatternPeriodHoursOverTheLimit:

                                horizontalSchedule.HideTop = true;

                                var valueOvertimeToWork2 = userScheme.PlannedHoursToWorkTicks - userScheme.CurrentHoursToWorkTicks;
                                // The same difference with its sign flipped gives the surplus to
                                // work off. For example, 165:00 planned and 170:00 current give
                                // 5:00, and a shortfall gives 0:00.
                                valueOvertimeToWork2 *= -1;

                                if (valueOvertimeToWork2 < 0)
                                {
                                    valueOvertimeToWork2 = 0;
                                }

                                horizontalSchedule.Bottom = valueOvertimeToWork2.TicksToTimeFormat();
                                horizontalSchedule.Valid = valueOvertimeToWork2 == 0;
                                horizontalSchedule.BackgroundColor = horizontalSchedule.Valid ? "#E6F2FF" : "#ADD8E6";

                                horizontalSchedule.BottomTooltip = Keys.PatternPeriodHoursOverTheLimit.Translate(_erpSystemSettings, request.Filter.Language);

                                break;
                            // The holidays count is printed as a plain number, not as a time.
                            case Keys.PatternPeriodHolidays:

                                horizontalSchedule.HideTop = true;
                                horizontalSchedule.Bottom = userScheme.Holidays.ToString();
                                horizontalSchedule.BottomTooltip = Keys.PatternPeriodHolidays.Translate(_erpSystemSettings, request.Filter.Language);

                                horizontalSchedule.BackgroundColor = "#E6F2FF";

                                break;

                            default:
                                // Every key in ApplicationUserWorkSchemeTableColumns must have a
                                // case here, or the whole query throws.
                                throw new ArgumentOutOfRangeException();
                        }

                        item.Schedules.Add(horizontalSchedule);
                    }
                }

                //Dodatkowe kolumny OVERTIME
                if (filter.OvertimeToggle)
                {
                    // In application mode the balance columns show a snapshot at today's date,
                    // while the other columns sum over the displayed window.
                    var snapshotOvertimeBalance = useUserApplicationOvertime
                        ? await _overtimeCalculator.GetBalancePeriodBriefForDateAsync(companyId, filteredUser.Id, nowDate, cancellationToken)
                        : null;

                    var additionalColumnNames = useUserApplicationOvertime
                        ? OvertimeHelper.TableColumnsUserApplicationVariant
                        : OvertimeHelper.TableColumns;

                    // The range is the rendered window, half-open, so with additional weeks it
                    // includes the extra days. In year view it is the whole year.
                    var overtimeStartDate = DateOnly.FromDateTime(filterStartDate);
                    var overtimeEndDate = DateOnly.FromDateTime(filterEndDate);

                    // The indexer throws if the report has no entry for this user. The per-day
                    // code uses GetOrAdd with an empty report instead.
                    var extendedOvertimeBalanceDetails = useUserApplicationOvertime ? overtimeReports![filteredUser.Id] : null;

                    // Each fixed column gets one cell, in list order, with AdditionalColumnIndex
                    // set to its position.
                    for (var i = 0; i < additionalColumnNames.Count; i++)
                    {
                        var source = additionalColumnNames[i];

                        var overtimeSchedule = new TableScheduleItem
                        {
                            BackgroundColor = "#E6F2FF",
                            FontColor = "#000000",
                            HideTop = true,
                            AdditionalColumn = true,
                            AdditionalColumnIndex = i
                        };

                        if (!firstAdditionalField)
                        {
                            overtimeSchedule.BorderLeft = Constants.Borders.GetBorder("#000000", "2px");
                            firstAdditionalField = true;
                        }

                        switch (source.Item1)
                        {
                            // These two columns read the accumulator with a null hash, the same
                            // call a configured column makes when it has no schedule filter.
                            case Keys.WorkingTimeStandard:
                                overtimeSchedule.Bottom = userHandHistory.GetScheduleWorkTimeSum(null).ToShortTime();
                                break;

                            case Keys.HoursWorked:
                                overtimeSchedule.Bottom = userHandHistory.GetUserWorkTimeSum(null).ToShortTime();
                                break;

                            case Keys.OvertimeFromWorkedDays:
                                overtimeSchedule.Bottom =
                                    useUserApplicationOvertime
                                        ? SumForRange(extendedOvertimeBalanceDetails, overtimeStartDate, overtimeEndDate, b => b.TimeFromUserApplication).ToShortTime()
                                        : userOvertimeBalance!.Total.TotalFromWorkDays.ToShortTime();
                                break;

                            case Keys.OvertimeFromHolidays:
                                overtimeSchedule.Bottom =
                                    useUserApplicationOvertime
                                        ? SumForRange(extendedOvertimeBalanceDetails, overtimeStartDate, overtimeEndDate, b => b.TimeFromHolidayUserApplication).ToShortTime()
                                        : userOvertimeBalance!.Total.TotalFromHoliday.ToShortTime();
                                break;

                            // In application mode day counts are integers and flagged IntVal. In
                            // the classic mode the value is formatted with the invariant culture.
                            case Keys.DaysToCollect:
                                if (useUserApplicationOvertime)
                                {
                                    overtimeSchedule.Bottom = SumIntForRange(extendedOvertimeBalanceDetails, overtimeStartDate, overtimeEndDate, b => b.DaysFromUserApplication).ToString();
                                    overtimeSchedule.IntVal = true;
                                }
                                else
                                {
                                    overtimeSchedule.Bottom = userOvertimeBalance!.Total.TotalDays.ToString(CultureInfo.InvariantCulture);
                                }

                                break;

                            case Keys.BalanceOvertimeFromWorkedDays:
                                overtimeSchedule.BackgroundColor = "#ADD8E6";
                                overtimeSchedule.Bottom = useUserApplicationOvertime
                                    ? snapshotOvertimeBalance?.TimeFromUserApplication.ToShortTime() ?? TimeSpan.Zero.ToShortTime()
                                    : userOvertimeBalance!.OvertimeToCollectByWorker.ToShortTime();
                                break;

                            case Keys.BalanceOvertimeFromHolidays:
                                overtimeSchedule.BackgroundColor = "#ADD8E6";
                                overtimeSchedule.Bottom =
                                    useUserApplicationOvertime
                                        ? snapshotOvertimeBalance?.TimeFromHolidayUserApplication.ToShortTime() ?? TimeSpan.Zero.ToShortTime()
                                        : userOvertimeBalance!.WeekendHourBalance.ToShortTime();
                                break;

                            case Keys.BalanceDaysToCollect:
                                overtimeSchedule.BackgroundColor = "#ADD8E6";
                                if (useUserApplicationOvertime)
                                {
                                    overtimeSchedule.Bottom = snapshotOvertimeBalance?.DaysFromUserApplication.ToString() ?? "0";
                                    overtimeSchedule.IntVal = true;
                                }
                                else
                                {
                                    overtimeSchedule.Bottom = userOvertimeBalance!.DaysToCollect.ToString(CultureInfo.InvariantCulture);
                                }

                                break;

                            case Keys.ReceivedOvertimeFromWorkedDays:
                                overtimeSchedule.Bottom =
                                    useUserApplicationOvertime
                                        ? SumCollectsForRange(extendedOvertimeBalanceDetails, overtimeStartDate, overtimeEndDate, c => c.TimeCollectedFromUserApplication).ToShortTime()
                                        : userOvertimeBalance!.Total.ReceivedFromWorkDays.ToShortTime();
                                break;

                            case Keys.ReceivedOvertimeFromHolidays:
                                overtimeSchedule.Bottom =
                                    useUserApplicationOvertime
                                        ? SumCollectsForRange(extendedOvertimeBalanceDetails, overtimeStartDate, overtimeEndDate, c => c.HolidayTimeCollectedFromUserApplication).ToShortTime()
                                        : userOvertimeBalance!.Total.ReceivedFromHoliday.ToShortTime();
                                break;

                            case Keys.ReceivedDays:
                                if (useUserApplicationOvertime)
                                {
                                    overtimeSchedule.Bottom = SumCollectsIntForRange(extendedOvertimeBalanceDetails, overtimeStartDate, overtimeEndDate, d => d.DaysCollectedFromUserApplication).ToString();
                                    overtimeSchedule.IntVal = true;
                                }
                                else
                                {
                                    overtimeSchedule.Bottom = userOvertimeBalance!.Total.ReceivedDays.ToString(CultureInfo.InvariantCulture);
                                }

                                break;

                            // Application mode shows zero for the three transfer columns.
                            case Keys.TransferredFromWorkedDays:
                                overtimeSchedule.Bottom = useUserApplicationOvertime ? TimeSpan.Zero.ToShortTime() : userOvertimeBalance!.Summary.WorkedHoursTransferredHistory.ToShortTime();
                                break;

                            case Keys.TransferredFromHolidays:
                                overtimeSchedule.Bottom = useUserApplicationOvertime ? TimeSpan.Zero.ToShortTime() : userOvertimeBalance!.Summary.HolidayHoursTransferredHistory.ToShortTime();
                                break;

                            case Keys.TransferredDays:
                                overtimeSchedule.Bottom = useUserApplicationOvertime ? TimeSpan.Zero.ToShortTime() : userOvertimeBalance!.Summary.DaysTransferredHistory.ToString(CultureInfo.InvariantCulture);
                                break;

                            // Keys without a case produce an empty cell, unlike the billing
                            // columns, which throw.
                            default:
                                overtimeSchedule.Bottom = string.Empty;
                                break;
                        }

                        item.Schedules.Add(overtimeSchedule);
                    }
                }

                // overtimeBalance is set by the first pass when an OvertimeBalance column exists
                // and is read by the display pass. Otherwise it stays zero for the row.
                var overtimeBalance = TimeSpan.Zero;
                var columnValues = new Dictionary<int, TimeSpan>();

                // This first pass fills columnValues ahead of the display loop below. A Diff, sum
                // or subtraction column can then refer to these columns even when they come later
                // in Lp order. The display loop uses TryAdd, so values stored here win over any it
                // computes again.
                foreach (var column in tableConfigurations)
                {
                    if (filter.OvertimeToggle || filter.BillingPeriodToggle)
                    {
                        break;
                    }

                    // Both passes derive the hash the same way, so a column's precomputed value
                    // and its displayed value use the same filter.
                    var columnFilteredHash = patternPeriods.FirstOrDefault(x => x.Id == column.FilterScheduleId)?.Hash;

                    TimeSpan columnValue;

                    // Types not listed here reach continue and skip the Add. They get their value
                    // in the display loop, so columns evaluated earlier in Lp order cannot refer
                    // to them.
                    switch (column.BottomValue)
                    {
                        case CalendarTableConfigurationType.ScheduleSum:
                            columnValue = userHandHistory.GetScheduleWorkTimeSum(columnFilteredHash);
                            break;

                        case CalendarTableConfigurationType.ApplicationsWhichHasWorkTimeConflicted:
                            columnValue = userHandHistory.GetConflictedApplicationsHoursSum(columnFilteredHash);
                            break;
                        case CalendarTableConfigurationType.ApplicationsWhichHasNoWorkTimeConflicted:
                            columnValue = userHandHistory.GetNonConflictedApplicationsHoursSum(columnFilteredHash);
                            break;
                        case CalendarTableConfigurationType.AllApplications:
                            columnValue = userHandHistory.GetAllApplicationsHoursSum(columnFilteredHash);
                            break;

                        case CalendarTableConfigurationType.Overtime:
                            columnValue = userHandHistory.GetOvertimeSum(columnFilteredHash);
                            break;

                        case CalendarTableConfigurationType.OvertimeBalance:
                            if (useUserApplicationOvertime)
                            {
                                overtimeBalance = overtimeReports!.GetOrAdd(filteredUser.Id, emptyOvertimeReport).TotalTimeFromUserApplication;
                            }
                            else
                            {
                                // In the classic mode the balance is fetched per user through the
                                // mediator, dated to the first day of the requested month.
                                var balanceQuery = new GetUserOvertimeBalanceQuery(filteredUser.Id, new DateTime(request.Year, request.Month, 1).ToString("yyyy-MM-dd"), GetUserOvertimeBalanceQueryType.WorkHour);
                                var balance = await _mediator.Send(balanceQuery, cancellationToken);
                                // Balance is in hours. For example, 7.5 becomes a TimeSpan of 7
                                // hours 30 minutes.
                                overtimeBalance = TimeSpan.FromHours(balance.Balance);
                            }

                            columnValue = overtimeBalance;
                            break;

                        case CalendarTableConfigurationType.NightHoursFromSchedule:
                            columnValue = userHandHistory.GetNightHoursSum(columnFilteredHash);
                            break;

                        default:
                            continue;
                    }

                    columnValues.Add(column.Id, columnValue);
                }

                for (var i = 0; i < tableConfigurations.Length; i++)
                {
                    var column = tableConfigurations[i];

                    if (filter.OvertimeToggle || filter.BillingPeriodToggle)
                    {
                        break;
                    }

                    var columnFilteredHash = patternPeriods.FirstOrDefault(x => x.Id == column.FilterScheduleId)?.Hash;
                    // Scheduled sum for this column's hash. It is used by the top value, the
                    // schedule-sum column and both minus columns.
                    var scheduleWorkTimeSum = userHandHistory.GetScheduleWorkTimeSum(columnFilteredHash);

                    // Background comes from the configuration and the font colour is derived from
                    // it. HideTop is set when no top value is configured.
                    var horizontalScheduleVertical = new TableScheduleItem
                    {
                        BackgroundColor = column.BackgroundColor,
                        FontColor = new HexColor(column.BackgroundColor).GetAutoFontColor(),
                        HideTop = column.TopValue == CalendarTableConfigurationType.None,
                        VerticalAlign = horizontalAlignmentField,
                        AdditionalColumn = true,
                        AdditionalColumnIndex = i
                    };

                    if (!firstAdditionalField)
                    {
                        horizontalScheduleVertical.BorderLeft = Constants.Borders.GetBorder("#000000", "2px");
                        firstAdditionalField = true;
                    }

                    // The top value is empty unless the column is configured for scheduled time or
                    // the current month's plan.
                    horizontalScheduleVertical.Top = column.TopValue switch
                    {
                        CalendarTableConfigurationType.None => null,
                        CalendarTableConfigurationType.ScheduleSum => scheduleWorkTimeSum.ToShortTime(),
                        CalendarTableConfigurationType.WorkingTimeNormCurrentMonth => userScheme.PlannedHoursToWorkTicks.TicksToTimeFormat(),
                        _ => null
                    };

                    string? bottomValue;
                    TimeSpan calculatedValue;

                    switch (column.BottomValue)
                    {
                        case CalendarTableConfigurationType.None:
                            bottomValue = null;
                            break;

                        // The month's planned ticks are shown, and stored as a TimeSpan for
                        // columns that refer to this one.
                        case CalendarTableConfigurationType.MonthlyPlan:
                            var plannedTicks = userScheme.PlannedHoursToWorkTicksFromMonth;
                            bottomValue = plannedTicks.TicksToTimeFormat();
                            columnValues.TryAdd(column.Id, TimeSpan.FromTicks(plannedTicks));
                            break;

                        case CalendarTableConfigurationType.WorkTimeSumRemoteWork:
                            var remoteWorkTime = userHandHistory.GetUserRemoteWorkTimeSum(columnFilteredHash);
                            columnValues.TryAdd(column.Id, remoteWorkTime);
                            bottomValue = remoteWorkTime.ToShortTime();
                            break;

                        case CalendarTableConfigurationType.WorkTimeSum:
                            // The decrease sum holds negative application times, so adding it
                            // lowers the total. For example, 40:00 worked with a -2:00 application
                            // shows 38:00.
                            var userWorkTimeSum = userHandHistory.GetUserWorkTimeSum(columnFilteredHash)
                                .Add(userHandHistory.GetDecreaseTimeBalanceSum(columnFilteredHash));
                            bottomValue = userWorkTimeSum.ToShortTime();
                            columnValues.TryAdd(column.Id, userWorkTimeSum);

                            var userWorkTimeSumToday = userHandHistory.GetScheduleWorkTimeSumToday(columnFilteredHash);

                            // The work-time column is coloured only when some shift has already
                            // ended. It turns green when work plus conflicting applications cover
                            // the scheduled time so far, and orange otherwise.
                            if (userWorkTimeSumToday > TimeSpan.Zero)
                            {
                                var sumWorkTime = userHandHistory.GetConflictedApplicationsHoursSum(columnFilteredHash).Add(userHandHistory.GetUserWorkTimeSum(columnFilteredHash));

                                if (sumWorkTime >= userWorkTimeSumToday)
                                {
                                    horizontalScheduleVertical.BottomBackgroundColor = "#90EE90";
                                    horizontalScheduleVertical.BottomFontColor = new HexColor(horizontalScheduleVertical.BottomBackgroundColor).GetAutoFontColor();
                                }
                                else
                                {
                                    horizontalScheduleVertical.BottomBackgroundColor = "#FF9800";
                                    horizontalScheduleVertical.BottomFontColor = new HexColor(horizontalScheduleVertical.BottomBackgroundColor).GetAutoFontColor();
                                }
                            }

                            break;

                        case CalendarTableConfigurationType.ScheduleSum:
                            bottomValue = scheduleWorkTimeSum.ToShortTime();
                            columnValues.TryAdd(column.Id, scheduleWorkTimeSum);
                            break;

                        // Referenced columns without a stored value are ignored. With a schedule
                        // sum of 160:00 and referenced columns of 8:00 and 16:00, the cell shows
                        // 136:00.
                        case CalendarTableConfigurationType.ScheduleSumMinusSelectedColumns:
                            calculatedValue = scheduleWorkTimeSum;

                            foreach (var subConfigurationId in column.SubConfigurationIds)
                            {
                                if (columnValues.TryGetValue(subConfigurationId, out var subConfigurationValue))
                                {
                                    calculatedValue = calculatedValue.Subtract(subConfigurationValue);
                                }
                            }

                            bottomValue = calculatedValue.ToShortTime();
                            columnValues.TryAdd(column.Id, calculatedValue);
                            break;

                        // Definitions with no application in the window are missing from
                        // otherUserHandHistory and subtract nothing. Definitions that were seen
                        // subtract their total, which can be zero.
                        case CalendarTableConfigurationType.ScheduleSumMinusSelectedApplications:
                            calculatedValue = scheduleWorkTimeSum;

                            foreach (var subApplicationId in column.SubApplicationIds)
                            {
                                if (otherUserHandHistory.TryGetValue(subApplicationId, out var applicationValue))
                                {
                                    calculatedValue = calculatedValue.Subtract(applicationValue);
                                }
                            }

                            columnValues.TryAdd(column.Id, calculatedValue);
                            bottomValue = calculatedValue.ToShortTime();
                            break;

                        // Adds the stored values of the referenced columns, and missing ones count
                        // as nothing. With no references the cell shows 0:00.
                        case CalendarTableConfigurationType.SelectedColumnsSum:
                            calculatedValue = TimeSpan.Zero;

                            foreach (var subConfigurationId in column.SubConfigurationIds)
                            {
                                if (columnValues.TryGetValue(subConfigurationId, out var subConfigurationValue))
                                {
                                    calculatedValue = calculatedValue.Add(subConfigurationValue);
                                }
                            }

                            columnValues.TryAdd(column.Id, calculatedValue);
                            bottomValue = calculatedValue.ToShortTime();
                            break;

                        case CalendarTableConfigurationType.ApplicationsWhichHasWorkTimeConflicted:
                            var conflictedSum = userHandHistory.GetConflictedApplicationsHoursSum(columnFilteredHash);
                            bottomValue = conflictedSum.ToShortTime();
                            columnValues.TryAdd(column.Id, conflictedSum);
                            break;

                        case CalendarTableConfigurationType.ApplicationsWhichHasNoWorkTimeConflicted:
                            var nonConflictedSum = userHandHistory.GetNonConflictedApplicationsHoursSum(columnFilteredHash);
                            columnValues.TryAdd(column.Id, nonConflictedSum);
                            bottomValue = nonConflictedSum.ToShortTime();
                            break;

                        case CalendarTableConfigurationType.AllApplications:
                            var allApplicationsSum = userHandHistory.GetAllApplicationsHoursSum(columnFilteredHash);
                            columnValues.TryAdd(column.Id, allApplicationsSum);
                            bottomValue = allApplicationsSum.ToShortTime();
                            break;

                        case CalendarTableConfigurationType.Overtime:
                            var overtime = userHandHistory.GetConflictedApplicationsHoursSum(columnFilteredHash)
                                .Add(userHandHistory.GetUserWorkTimeSum(columnFilteredHash).Add(userHandHistory.GetDecreaseTimeBalanceSum(columnFilteredHash))) - scheduleWorkTimeSum;
                            var overtimeSum = userHandHistory.GetOvertimeSum(columnFilteredHash);
                            // The value stored for this column is GetOvertimeSum, while the cell
                            // shows work plus conflicting applications plus decreases minus
                            // scheduled time, clamped at zero. Columns that refer to this one use
                            // the stored value, not the shown one.
                            columnValues.TryAdd(column.Id, overtimeSum);
                            bottomValue = overtime >= TimeSpan.Zero
                                ? overtime.ToShortTime()
                                : TimeSpan.Zero.ToShortTime();
                            break;

                        case CalendarTableConfigurationType.OvertimeBalance:
                            columnValues.TryAdd(column.Id, overtimeBalance);
                            bottomValue = overtimeBalance.ToShortTime();
                            break;

                        case CalendarTableConfigurationType.NightHoursFromSchedule:
                            var nightHoursSum = userHandHistory.GetNightHoursSum(columnFilteredHash);
                            columnValues.TryAdd(column.Id, nightHoursSum);
                            bottomValue = nightHoursSum.ToShortTime();
                            break;

                        // Same lookup as the minus-applications column, but added up from zero.
                        case CalendarTableConfigurationType.SelectedApplicationsSum:
                            calculatedValue = TimeSpan.Zero;

                            foreach (var subApplicationId in column.SubApplicationIds)
                            {
                                if (otherUserHandHistory.TryGetValue(subApplicationId, out var applicationValue))
                                {
                                    calculatedValue = calculatedValue.Add(applicationValue);
                                }
                            }

                            columnValues.TryAdd(column.Id, calculatedValue);
                            bottomValue = calculatedValue.ToShortTime();
                            break;

                        case CalendarTableConfigurationType.SelectedColumnsSubtraction:
                            calculatedValue = TimeSpan.Zero;

                            // Without both references the cell shows zero and nothing is stored
                            // for this column, so columns that refer to it skip it.
                            if (column.SubtractionId is null || column.SubtractFromId is null)
                            {
                                bottomValue = TimeSpan.Zero.ToShortTime();
                                break;
                            }

                            // A Diff is computed only when both referenced columns already have a
                            // value. Otherwise the cell shows zero and zero is stored. With
                            // SubtractFrom 5:00 and Subtraction 7:00, the stored value is -2:00,
                            // while the cell shows 0:00 unless AllowNegativeNumbers is set.
                            if (columnValues.ContainsKey(column.SubtractFromId.Value) && columnValues.TryGetValue(column.SubtractionId.Value, out var subtraction))
                            {
                                var subtractFrom = columnValues[column.SubtractFromId.Value];
                                calculatedValue = subtractFrom.Subtract(subtraction);

                                if (subtractFrom < subtraction)
                                {
                                    bottomValue = column.AllowNegativeNumbers ? calculatedValue.ToShortTime() : TimeSpan.Zero.ToShortTime();
                                }
                                else
                                {
                                    bottomValue = calculatedValue.ToShortTime();
                                }
                            }
                            else
                            {
                                bottomValue = TimeSpan.Zero.ToShortTime();
                            }

                            // The signed difference is stored even when the cell shows zero. A
                            // later column that refers to this Diff gets the negative value.
                            columnValues.TryAdd(column.Id, calculatedValue);
                            break;

                        default:
                            bottomValue = null;
                            break;
                    }

                    // Types without a case leave the bottom empty. The top value is set
                    // independently of this switch.
                    horizontalScheduleVertical.Bottom = bottomValue;

                    item.Schedules.Add(horizontalScheduleVertical);
                }

                items.Add(item);

                if (filter.MonthViewInsteadOfUsers())
                {
                    // In month view the row is labelled with the translated name and the number of
                    // the month it rendered.
                    var translationKey = GetMonthKey(filterStartDate.Month);
                    item.MonthName = translationKey.Translate(_erpSystemSettings, filter.Language);
                    item.MonthNumber = $"{filterStartDate.Month}";

                    // Moves the window to the next month for the next duplicated row. After the
                    // loop these dates point past the last rendered month, and those are the
                    // values put into the result.
                    filterStartDate = filterStartDate.AddMonths(1);
                    filterEndDate = filterStartDate.AddMonths(1);
                }
            }

            // The total normally counts all matching users. The post-render filters below replace
            // it with the number of rows that survived.
            var count = userIds.Count;

            // Invalid rows are picked after rendering and paged here, and the total becomes their
            // number. ShowRcpErrors below filters this already paged list again.
            if (filter.ShowIncorrectData)
            {
                var itemsFiltered = items.Where(x => !x.Valid).ToList();

                count = itemsFiltered.Count;

                items = itemsFiltered.Skip(filter.Size * filter.Page).Take(filter.Size).ToList();
            }

            if (filter.ShowRcpErrors)
            {
                // Rows with attendance errors are found by their rendered colour: a non-empty
                // bottom cell on #d32f2f. Invalid-day cells use the same colour, so both kinds
                // match. Changing either colour changes what this filter returns.
                var itemsFiltered = items.Where(x => x.Schedules.Any(y => !string.IsNullOrEmpty(y.Bottom) && y.BottomBackgroundColor == "#d32f2f")).ToList();

                count = itemsFiltered.Count;

                items = itemsFiltered.Skip(filter.Size * filter.Page).Take(filter.Size).ToList();
            }

            // Each configured column becomes a header with its description and a key built from
            // its id.
            var columns = tableConfigurations.Select(x => new ValueTuple<string, string>(x.Description, $"dynamicDynamicAdditionalField_id_{x.Id}")).ToList();

            // Overtime and billing views replace the configured columns with their fixed column
            // lists.
            if (filter.OvertimeToggle || filter.BillingPeriodToggle)
            {
                // The configured headers are discarded. The fixed keys are translated into header
                // names in the same order as the cells added for them.
                columns = [];

                List<ValueTuple<Keys, string>> userColumns;

                if (filter.OvertimeToggle)
                {
                    userColumns = useUserApplicationOvertime ? OvertimeHelper.TableColumnsUserApplicationVariant : OvertimeHelper.TableColumns;
                }
                else if (filter.BillingPeriodToggle)
                {
                    userColumns = ApplicationUserWorkSchemeTableColumns.TableColumns;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }

                foreach (var (key, value) in userColumns)
                {
                    var translationValue = key.Translate(_erpSystemSettings, filter.Language);
                    columns.Add(new ValueTuple<string, string>(translationValue, value));
                }
            }

            if (items.Count == 0 && filter.Page != 0)
            {
                // Setting Page here changes request.Filter, so the re-sent request starts from the
                // first page with the same filter values.
                filter.Page = 0;
                // An empty page past the first restarts the whole query at page 0 through the
                // mediator. The second run has Page == 0, so this branch cannot fire again and the
                // recursion stops after one extra call.
                return await _mediator.Send(request, cancellationToken);
            }

            // StartDate and EndDate report the final window. Legends are sorted by name with the
            // Polish-culture ordering.
            var result = new TableQueryResult
            {
                ScheduleLegend = rcpLegends.OrderByPolishCulture(x => x.Fullname).ToList(),
                ApplicationLegend = applicationLegends.OrderByPolishCulture(x => x.Fullname).ToList(),
                BillingPeriodInterval = billingPeriodInterval,
                BillingPeriodStartDate = billingPeriodStartDate,
                StartDate = filterStartDate.ToUnixTimestamp(),
                EndDate = filterEndDate.ToUnixTimestamp(),
                ItemsCount = count,
                Array = items,
                Columns = columns.Select(c => new ColumnViewModel(c.Item1, c.Item2)).ToList(),
                SelectedUser = filter.MonthViewInsteadOfUsers() ? userDetails : null
            };

            // Passes the grouping, sort and view type on to the result's vertical summary
            // settings.
            result.SetVerticalSummaryParameters(filter.GroupBy, filter.YearSort, filter.ViewType);

            return result;
        }
        finally
        {
            // This also runs after the re-sent request in the empty-page branch, so the builder
            // stays checked out until that inner call returns.
            sb.Dispose();
        }

        // Deputies and the displayed users are resolved from different sources depending on the
        // view and on admin access.
        UserDetails? GetUserDetails(string userId, bool isDeputy)
        {
            if (isDeputy)
            {
                return filter.MonthViewInsteadOfUsers() ? _userStructureBuilder.User.GetUserDetails(userId, companyId) : _userStructureBuilder.User.GetUserDetails(userId, companyId);
            }

            return useAllTree ? _userStructureBuilder.User.GetUserDetails(userId, companyId) : _userStructureBuilder.User.GetUserDetails(userId, companyId);
        }
    }

    /// <summary>
    /// Adds up the aggregated daily balance for each day from 'from' up to but not including 'to'.
    /// If from is on or after to, the result is zero.
    /// </summary>
    private static TimeSpan SumForRange(UserApplicationOvertimePeriodBriefExtended report, DateOnly from, DateOnly to, Func<UserApplicationOvertimeBalance, TimeSpan> selector)
    {
        // Example: three days whose aggregated balances select 1:00, 0:00 and 2:30 give 3:30.
        var total = TimeSpan.Zero;
        for (DateOnly d = from; d < to; d = d.AddDays(1))
        {
            // Each day's balances are aggregated into one value before the selector reads it.
            var balance = report.FindBalances(d).ToAggregate(d);
            total += selector(balance);
        }
        return total;
    }

    /// <summary>
    /// Integer version of SumForRange with the same half-open day range.
    /// </summary>
    private static int SumIntForRange(UserApplicationOvertimePeriodBriefExtended report, DateOnly from, DateOnly to, Func<UserApplicationOvertimeBalance, int> selector)
    {
        var total = 0;
        // Same loop with integer totals. For example, three days with 1, 0 and 2 days give 3.
        for (DateOnly d = from; d < to; d = d.AddDays(1))
        {
            var balance = report.FindBalances(d).ToAggregate(d);
            total += selector(balance);
        }
        return total;
    }

    /// <summary>
    /// Adds up the selected value of every collect entry found for each day in the half-open range
    /// from 'from' to 'to'.
    /// </summary>
    private static TimeSpan SumCollectsForRange(UserApplicationOvertimePeriodBriefExtended report, DateOnly from, DateOnly to, Func<UserApplicationOvertimeCollect, TimeSpan> selector)
    {
        var total = TimeSpan.Zero;
        for (DateOnly d = from; d < to; d = d.AddDays(1))
        {
            // Collects are not aggregated, so the selector is applied to every entry of the day.
            // Two collects of 1:00 on one day add 2:00.
            foreach (var collect in report.FindCollects(d))
            {
                total += selector(collect);
            }
        }
        return total;
    }

    /// <summary>
    /// Integer version of SumCollectsForRange with the same half-open day range.
    /// </summary>
    private static int SumCollectsIntForRange(UserApplicationOvertimePeriodBriefExtended report, DateOnly from, DateOnly to, Func<UserApplicationOvertimeCollect, int> selector)
    {
        var total = 0;
        // Integer totals over the same loop. For example, a day with two collects of one day each
        // adds 2.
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
