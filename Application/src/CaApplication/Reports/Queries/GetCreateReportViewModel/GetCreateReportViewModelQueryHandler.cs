/*
 * Builds the view model for the report create and edit screen: the report's saved settings when an
 * id is given, the chooser tabs, the list of selectable columns, and the company's report
 * categories. Handle reads the current user's company and may load that company's report with its
 * items, accesses, access groups and predefined column settings, then copies them into the view
 * model. The report's feature, type, origin and items then feed GenerateTabs, which marks the
 * matching tab entry as selected, and GetAvailableElements, which places each column on a side and
 * orders the list. Columns come from a fixed helper list plus HR component attributes found
 * through the company's contact groups and resolved through the cache manager.
 */
using Application.Abstractions;
using Application.Core.Solid.Cache;
using Application.CaApplication.Reports.Common;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Reports.Queries.GetCreateReportViewModel;

/// <summary>
/// MediatR handler that only reads: it loads entities without tracking and never saves changes
/// through the context.
/// </summary>
public class GetCreateReportViewModelQueryHandler : IRequestHandler<GetCreateReportViewModelQuery, CreateReportViewModel>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    /// <summary>
    /// Supplies the HR component cache that GetAvailableElements uses to turn component ids from
    /// contact groups into names, types, value types and attributes.
    /// </summary>
    private readonly ICacheManager _cacheManager;

    public GetCreateReportViewModelQueryHandler(IAppDbContext context, ICurrentUserService currentUserService, ICacheManager cacheManager)
    {
        _context = context;
        _currentUserService = currentUserService;
        _cacheManager = cacheManager;
    }

    public async Task<CreateReportViewModel> Handle(GetCreateReportViewModelQuery request, CancellationToken cancellationToken)
    {
        // Assumes the current user belongs to a company. The report queries and the contact group
        // query below filter on this id, so rows of other companies are not read.
        var companyId = _currentUserService.CompanyId!.Value;
        var viewModel = new CreateReportViewModel();
        // These stay at their enum defaults for a new report. GenerateTabs then compares against
        // those defaults, and GetAvailableElements gets an empty item list, so every column keeps
        // its default side.
        ReportFeature feature = default;
        ReportType type = default;
        ReportOrigin origin = default;
        List<ReportItem> preselectedItems = [];

        if (request.ReportId != null)
        {
            // FirstAsync throws when no report has this id within the user's company, so an id
            // from another company fails instead of returning data. AsNoTracking fits because the
            // entities are only copied into the view model.
            var report = await _context.Reports
                .Include(x => x.Items)
                .Include(x => x.Accesses)
                .Include(x => x.AccessGroups)
                .Include(x => x.PredefinedReportColumnsConfigurations)
                .AsNoTracking()
                .FirstAsync(x => x.Id == request.ReportId && x.CompanyId == companyId, cancellationToken);

            // Role accesses are reshaped into ReportAccessRoleItem values, and access groups are
            // reduced to their group ids.
            viewModel.ReportName = report.Name;
            viewModel.ReportCategory = report.Category;
            viewModel.ReportDescription = report.Description;
            viewModel.Origin = report.Origin;
            viewModel.SummaryType = report.SummaryType;
            viewModel.UserFilter = report.UserFilter;
            viewModel.GroupIds = report.AccessGroups.Select(x => x.GroupId).ToList();
            viewModel.RoleAccesses = report.Accesses.Select(x => new ReportAccessRoleItem { RoleId = x.RoleId, AccessRoleType = x.AccessRoleType }).ToList();

            feature = report.Feature;
            type = report.Type;
            origin = report.Origin;
            // The stored items drive each element's side, grouping, chart flag, type and position
            // in GetAvailableElements.
            preselectedItems = report.Items;


            // Only predefined reports carry per-column hidden flags here. Column visibility for
            // custom reports comes from each item's Hidden flag in GetAvailableElements.
            if (report.IsPredefined())
            {
                // Maps each stored column name to its Hidden flag. ToDictionary throws if the same
                // column name is stored twice for this report.
                Dictionary<string, bool> visibilityConfig = report.PredefinedReportColumnsConfigurations.ToDictionary(x => x.ColumnName, x => x.Hidden);
                // Returns true only when the column is listed and marked hidden. A column with no
                // stored row counts as visible. Example: stored {UserName: true, EventName: false}
                // gives true for UserName and false for EventName and every other column. The
                // lookup uses the exact, case-sensitive name, and nameof keeps it in step with the
                // config's property names.
                static bool GetVisibility(string columnName, Dictionary<string, bool> x) => x.TryGetValue(columnName, out bool value) && value;

                // Each predefined origin builds its own config with one hidden flag per column,
                // passed in constructor argument order. Origins with no case here, such as
                // WorkTimeAllocation, yield null.
                IReportColumnsVisibility? visibility = report.Origin switch
                {
                    ReportOrigin.AttendanceList => new AttendanceListReportColumnsConfig(
                        GetVisibility(nameof(AttendanceListReportColumnsConfig.UserName), visibilityConfig),
                        GetVisibility(nameof(AttendanceListReportColumnsConfig.DisplayedStatus), visibilityConfig),
                        GetVisibility(nameof(AttendanceListReportColumnsConfig.EventName), visibilityConfig),
                        GetVisibility(nameof(AttendanceListReportColumnsConfig.ScheduleHours), visibilityConfig),
                        GetVisibility(nameof(AttendanceListReportColumnsConfig.WorkPlace), visibilityConfig),
                        GetVisibility(nameof(AttendanceListReportColumnsConfig.WorkTimes), visibilityConfig),
                        GetVisibility(nameof(AttendanceListReportColumnsConfig.WorkTimesBeforeRound), visibilityConfig),
                        GetVisibility(nameof(AttendanceListReportColumnsConfig.ScheduleEventName), visibilityConfig),
                        GetVisibility(nameof(AttendanceListReportColumnsConfig.Position), visibilityConfig),
                        GetVisibility(nameof(AttendanceListReportColumnsConfig.Departament), visibilityConfig)
                    ),
                    ReportOrigin.WorkTimeSchedule => new WorkTimeScheduleReportColumnsConfig(
                        GetVisibility(nameof(WorkTimeScheduleReportColumnsConfig.Day), visibilityConfig),
                        GetVisibility(nameof(WorkTimeScheduleReportColumnsConfig.UserDisplayName), visibilityConfig),
                        GetVisibility(nameof(WorkTimeScheduleReportColumnsConfig.UserDepartment), visibilityConfig),
                        GetVisibility(nameof(WorkTimeScheduleReportColumnsConfig.WorkTime), visibilityConfig),
                        GetVisibility(nameof(WorkTimeScheduleReportColumnsConfig.WorkTimeTotal), visibilityConfig),
                        GetVisibility(nameof(WorkTimeScheduleReportColumnsConfig.EmployeeId), visibilityConfig)
                    ),
                    ReportOrigin.Delegation => new DelegationReportColumnsConfig(
                        GetVisibility(nameof(DelegationReportColumnsConfig.User), visibilityConfig),
                        GetVisibility(nameof(DelegationReportColumnsConfig.Status), visibilityConfig),
                        GetVisibility(nameof(DelegationReportColumnsConfig.Project), visibilityConfig),
                        GetVisibility(nameof(DelegationReportColumnsConfig.Year), visibilityConfig),
                        GetVisibility(nameof(DelegationReportColumnsConfig.Month), visibilityConfig),
                        GetVisibility(nameof(DelegationReportColumnsConfig.DateFrom), visibilityConfig),
                        GetVisibility(nameof(DelegationReportColumnsConfig.DateTo), visibilityConfig),
                        GetVisibility(nameof(DelegationReportColumnsConfig.Goal), visibilityConfig),
                        GetVisibility(nameof(DelegationReportColumnsConfig.Reason), visibilityConfig),
                        GetVisibility(nameof(DelegationReportColumnsConfig.MeansOfCommunication), visibilityConfig),
                        GetVisibility(nameof(DelegationReportColumnsConfig.KmTraveled), visibilityConfig),
                        GetVisibility(nameof(DelegationReportColumnsConfig.CostPerTraveledKm), visibilityConfig),
                        GetVisibility(nameof(DelegationReportColumnsConfig.CostPerKmForPassengerCars), visibilityConfig),
                        GetVisibility(nameof(DelegationReportColumnsConfig.ToPay), visibilityConfig)
                    ),
                    ReportOrigin.VacationPlan => new Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig(
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.DisplayName), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.Department), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.ManagerAcceptance), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.VacationCurrentYear), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.VacationOverdueR1), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.VacationOverdueR2), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.VacationOverdueR3), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.TotalVacationLimit), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.EmploymentRate), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.January), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.February), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.March), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.April), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.May), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.June), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.July), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.August), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.September), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.October), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.November), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.December), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.TotalPlannedDays), visibilityConfig),
                        GetVisibility(nameof(Reports.Queries.GetVacationPlanReport.VacationPlanReportColumnsConfig.RemainingDays), visibilityConfig)
                    ),
                    ReportOrigin.NewsEngagement => new NewsEngagementReportColumnsConfig(
                        GetVisibility(nameof(NewsEngagementReportColumnsConfig.DepartmentName), visibilityConfig),
                        GetVisibility(nameof(NewsEngagementReportColumnsConfig.EngagedUsersCount), visibilityConfig),
                        GetVisibility(nameof(NewsEngagementReportColumnsConfig.TotalUsersCount), visibilityConfig),
                        GetVisibility(nameof(NewsEngagementReportColumnsConfig.EngagementPercent), visibilityConfig),
                        GetVisibility(nameof(NewsEngagementReportColumnsConfig.ClickedUsersCount), visibilityConfig),
                        GetVisibility(nameof(NewsEngagementReportColumnsConfig.ViewedWithoutClickUsersCount), visibilityConfig),
                        GetVisibility(nameof(NewsEngagementReportColumnsConfig.NotReadUsersCount), visibilityConfig)
                    ),
                    _ => null
                };

                // The null-forgiving operator only silences the compiler, so for an origin without
                // a case HiddenColumns ends up null.
                viewModel.HiddenColumns = visibility!;
            }
        }

        // Runs for both new and existing reports. A new report passes the default enums and an
        // empty item list.
        viewModel.Tabs = GenerateTabs(feature, type, origin);
        viewModel.Elements = await GetAvailableElements(cancellationToken, preselectedItems);

        // Reads the categories of all the company's reports, not just this one, so the screen can
        // offer the existing category names.
        var categories = await _context.Reports.Where(x => x.CompanyId == companyId).Select(x => x.Category!).ToListAsync(cancellationToken);

        // Duplicates are removed before sorting by Polish culture rules, which leaves one entry
        // per category.
        viewModel.Categories = categories.Distinct().OrderByPolishCulture(x => x).ToList();
        return viewModel;
    }

    /// <summary>
    /// Builds the full list of selectable columns. For each one it decides the starting side and
    /// the grouping, chart and type settings carried from the stored report items. Items are
    /// matched to elements by the pair HrComponentId and HrComponentParentId, with a null parent
    /// for top-level columns.
    /// </summary>
    private async Task<List<CreateReportElement>> GetAvailableElements(CancellationToken cancellationToken, List<ReportItem> preselectedItems)
    {
        var companyId = _currentUserService.CompanyId!.Value;

        // A stored item decides the side: hidden items go to HiddenColumns, others to
        // VisibleColumns. Without a stored item, a helper column keeps its own default side only
        // when there are no stored items at all. When a report with items is being edited, an
        // unused helper column goes to AvailableColumns. Example: a helper column whose default is
        // VisibleColumns stays visible on a new report but lands in available when editing a
        // report that lists other columns.
        CreateReportElementSide GenerateSide(int hrComponentId, int? hrComponentParentId, CreateReportElementSide defaultSide, bool fromColumnHelper = false)
        {
            var preselectedItem = preselectedItems.FirstOrDefault(x => x.HrComponentId == hrComponentId && x.HrComponentParentId == hrComponentParentId);
            
            if (preselectedItem == null && fromColumnHelper && preselectedItems.Count > 0)
            {
                return CreateReportElementSide.AvailableColumns;
            }
            
            return preselectedItem != null ? (preselectedItem.Hidden ? CreateReportElementSide.HiddenColumns : CreateReportElementSide.VisibleColumns) : defaultSide;
        }

        // Returns null when the element is not among the stored items. Callers then fall back to
        // the enum default for Type and leave Area null.
        ReportItemType? GetItemType(int hrComponentId, int? hrComponentParentId) =>
            preselectedItems.FirstOrDefault(x => x.HrComponentId == hrComponentId && x.HrComponentParentId == hrComponentParentId)?.Type;
        bool GetItemChartValue(int hrComponentId, int? hrComponentParentId) =>
            preselectedItems.FirstOrDefault(x => x.HrComponentId == hrComponentId && x.HrComponentParentId == hrComponentParentId)?.ChartValue ?? false;
        // An element counts as grouped when its stored item has any GroupIndex, including zero.
        bool GetItemGroup(int hrComponentId, int? hrComponentParentId)
        {
            var preselectedItem = preselectedItems.FirstOrDefault(x => x.HrComponentId == hrComponentId && x.HrComponentParentId == hrComponentParentId);
            return preselectedItem?.GroupIndex is not null;
        }

        // Fixed columns from the helper come first, and all of them have a null parent id.
        var result = new ReportColumnHelper().Columns
            .Select(c => new CreateReportElement
            {
                Name = c.Name,
                HrComponentId = c.Id,
                Side = GenerateSide(c.Id, null, c.Side, true),
                ColumnType = c.ReportColumnType,
                ParentName = c.Category,
                ValueType = c.ValueType,
                Grouped = GetItemGroup(c.Id, null),
                ChartValue = GetItemChartValue(c.Id, null),
                Type = GetItemType(c.Id, null) ?? default,
                Area = GetItemType(c.Id, null)?.ToAreaString()
            }).ToList();

        // Fetches only the component model ids of each of the company's contact groups. Names,
        // types and attributes come from the cache.
        var spots = await _context.HrComponentContactGroups.Where(x => x.CompanyId == companyId).Select(x => new
        {
            Elements = x.HrComponentContacts.Select(c => new
            {
                c.HrComponentModelId
            }).ToList()
        }).ToListAsync(cancellationToken);

        foreach (var element in spots.SelectMany(x => x.Elements))
        {
            // Each contact's model id is expected to resolve in the cache, because the result is
            // read directly.
            var item = _cacheManager.HrComponentCache.Find(element.HrComponentModelId);
            // A spot adds one element per attribute, with the spot as parent. The same attribute
            // under two spots therefore gives two elements, told apart by HrComponentParentId.
            if (item.Type == HrComponentType.Spot)
            {
                foreach (var spot in item.Attributes)
                {
                    var attribute = _cacheManager.HrComponentCache.Find(spot.AttributeId);
                    result.Add(new CreateReportElement
                    {
                        Name = attribute.Name,
                        ParentName = item.Name,
                        HrComponentId = attribute.Id,
                        HrComponentParentId = item.Id,
                        ValueType = attribute.ValueType,
                        ColumnType = ReportColumnType.HrComponent,
                        Side = GenerateSide(attribute.Id, item.Id, CreateReportElementSide.AvailableColumns),
                        Grouped = GetItemGroup(attribute.Id, item.Id),
                        ChartValue = GetItemChartValue(attribute.Id, item.Id),
                        Type = GetItemType(attribute.Id, item.Id) ?? default,
                        Area = GetItemType(attribute.Id, item.Id)?.ToAreaString(),
                    });
                }
            }

            // A standalone attribute is added with a null parent. Components of any other type add
            // nothing.
            if (item.Type == HrComponentType.Attribute)
            {
                result.Add(new CreateReportElement
                {
                    Name = item.Name,
                    HrComponentId = item.Id,
                    ValueType = item.ValueType,
                    ColumnType = ReportColumnType.HrComponent,
                    Side = GenerateSide(item.Id, null, CreateReportElementSide.AvailableColumns),
                    Grouped = GetItemGroup(item.Id, null),
                    ChartValue = GetItemChartValue(item.Id, null),
                    Type = GetItemType(item.Id, null) ?? default,
                    Area = GetItemType(item.Id, null)?.ToAreaString()
                });
            }
        }

        // Alphabetical order by name is the base order. The loop below then repositions the
        // elements that match stored items.
        result = result.OrderBy(x => x.Name).ToList();

        // Walks the stored items in their saved order and hands each matching element to Move with
        // the item's index i. An edited report can therefore show its saved columns in the order
        // they were stored. Stored items with no matching element, such as an attribute no longer
        // in any contact group, are skipped.
        for (var i = 0; i < preselectedItems.Count; i++)
        {
            var preselectedItem = preselectedItems[i];
            var item = result.FirstOrDefault(x => x.HrComponentId == preselectedItem.HrComponentId && x.HrComponentParentId == preselectedItem.HrComponentParentId);

            if (item != null)
            {
                result.Move(item, i);
            }
        }

        return result;
    }

    /// <summary>
    /// Returns two groups in a fixed order: custom tables that offer chart features, then
    /// predefined reports without features. An entry is Selected only when both the stored type and
    /// the stored origin match it.
    /// </summary>
    private List<CreateReportTab> GenerateTabs(ReportFeature preselectedFeature, ReportType preselectedType, ReportOrigin preselectedOrigin)
    {
        // These two feature objects are shared by reference between the custom entries. Their
        // Selected flag depends only on the stored feature, so it is the same wherever they
        // appear.
        var columnFeature = new CreateReportTabItemFeatures
        {
            Name = "Wykres kołowy",
            Icon = "pie_chart",
            Feature = ReportFeature.Column,
            Selected = preselectedFeature == ReportFeature.Column
        };
        var sumFeature = new CreateReportTabItemFeatures
        {
            Name = "Wykres kolumnowy",
            Icon = "bar_chart",
            Feature = ReportFeature.Sum,
            Selected = preselectedFeature == ReportFeature.Sum
        };
        List<CreateReportTab> tabs = [];
        var customGroup = new CreateReportTab
        {
            Name = "Własny",
            Items =
            [
                new CreateReportTabItem
                {
                    // Custom entries require origin Custom as well as the table type, so a
                    // predefined report never selects them.
                    Name = "Tabela",
                    Icon = "table",
                    Origin = ReportOrigin.Custom,
                    Type = ReportType.DxTable,
                    Selected = preselectedType == ReportType.DxTable && preselectedOrigin == ReportOrigin.Custom,
                    Features =
                    [
                        columnFeature
                    ]
                },
                new CreateReportTabItem
                {
                    Name = "Tabela przestawna",
                    Icon = "pivot_table_chart",
                    Origin = ReportOrigin.Custom,
                    Type = ReportType.DxPivotGrid,
                    Selected = preselectedType == ReportType.DxPivotGrid && preselectedOrigin == ReportOrigin.Custom,
                    Features =
                    [
                        columnFeature,
                        sumFeature
                    ]
                }
            ]
        };
        tabs.Add(customGroup);
        var predefinedGroup = new CreateReportTab
        {
            Name = "Predefiniowany",
            Items =
            [
                new CreateReportTabItem
                {
                    // All predefined entries share ReportType.Predefined and differ only by
                    // origin, so the stored origin alone picks which one is selected.
                    Name = "Lista obecności",
                    Icon = "pending_actions",
                    Origin = ReportOrigin.AttendanceList,
                    Type = ReportType.Predefined,
                    Selected = preselectedType == ReportType.Predefined && preselectedOrigin == ReportOrigin.AttendanceList,
                },
                new CreateReportTabItem
                {
                    Name = "Rozliczenie czasu pracy",
                    Icon = "work_history",
                    Origin = ReportOrigin.WorkTimeSchedule,
                    Type = ReportType.Predefined,
                    Selected = preselectedType == ReportType.Predefined && preselectedOrigin == ReportOrigin.WorkTimeSchedule,
                },
                new CreateReportTabItem
                {
                    Name = "Delegacje",
                    Icon = "card_travel",
                    Origin = ReportOrigin.Delegation,
                    Type = ReportType.Predefined,
                    Selected = preselectedType == ReportType.Predefined && preselectedOrigin == ReportOrigin.Delegation,
                },
                new CreateReportTabItem
                {
                    Name = "Alokacja czasu pracy",
                    Icon = "event",
                    Origin = ReportOrigin.WorkTimeAllocation,
                    Type = ReportType.Predefined,
                    Selected = preselectedType == ReportType.Predefined && preselectedOrigin == ReportOrigin.WorkTimeAllocation,
                },
                new CreateReportTabItem
                {
                    Name = "Plan urlopowy",
                    Icon = "beach_access",
                    Origin = ReportOrigin.VacationPlan,
                    Type = ReportType.Predefined,
                    Selected = preselectedType == ReportType.Predefined && preselectedOrigin == ReportOrigin.VacationPlan,
                },
                new CreateReportTabItem
                {
                    Name = "Zaangażowanie aktualności",
                    Icon = "article",
                    Origin = ReportOrigin.NewsEngagement,
                    Type = ReportType.Predefined,
                    Selected = preselectedType == ReportType.Predefined && preselectedOrigin == ReportOrigin.NewsEngagement,
                },
            ]
        };
        tabs.Add(predefinedGroup);
        return tabs;
    }
}
