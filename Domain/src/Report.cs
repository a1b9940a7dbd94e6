/*
 * Defines a report with a translatable name, description and category, plus an origin, type and
 * feature. It also holds an optional pivot summary type and company, a user filter, and
 * collections of role accesses, group accesses, items and predefined column settings. IsPredefined
 * returns true for the plain Predefined origin and for the five control-specific predefined
 * origins, and false for any other. ReportAccess, ReportAccessGroup and ReportItem are the child
 * entities those collections hold.
 */
using Domain.Abstractions;
using Domain.Enums;
using lanreRex.Translate.Attributes;

namespace Domain;

public class Report : BaseAuditableEntity
{
    [AutoTranslate]
    public string Name { get; set; } = null!;
    [AutoTranslate]
    public string? Description { get; set; }
    [AutoTranslate]
    public string? Category { get; set; }
    public ReportOrigin Origin { get; set; }
    public ReportType Type { get; set; }
    public ReportFeature Feature { get; set; }
    /// <summary>
    /// Rodzaj sumowania z kontroli DxPivotGridControl.
    /// </summary>
    public DxPivotGridSummaryType? SummaryType { get; set; }
    public Guid? CompanyId { get; set; }
    public Company? Company { get; set; }
    public UserFilterType UserFilter { get; set; }
    
    public ICollection<ReportAccess> Accesses { get; set; } = [];
    /// <summary>
    /// AccessGroups is nullable and has no initializer, unlike the other three collections, so code
    /// that reads it must handle null.
    /// </summary>
    public ICollection<ReportAccessGroup>? AccessGroups { get; set; }
    public List<ReportItem> Items { get; set; } = [];
    public List<PredefinedReportColumnsConfiguration> PredefinedReportColumnsConfigurations { get; set; } = [];

    public bool IsPredefined() =>
        Origin is 
            ReportOrigin.Predefined 
            or ReportOrigin.PredefinedGridControl
            or ReportOrigin.PredefinedDxPivotGridControl
            or ReportOrigin.PredefinedDxTreeListControl
            or ReportOrigin.PredefinedDxChartControl
            or ReportOrigin.PredefinedGcPivotGridControl;
}

public class ReportAccess : BaseEntity
{
    public int RoleId { get; set; }
    public ReportAccessRoleType AccessRoleType { get; set; }
}

public class ReportAccessGroup : BaseEntity
{
    public int GroupId { get; set; }
    /// <summary>
    /// Group is declared non-null but holds null until something assigns it.
    /// </summary>
    public Group Group { get; set; } = null!;

    public ReportAccessGroup(int groupId)
    {
        GroupId = groupId;
    }
    /// <summary>
    /// This constructor leaves GroupId at 0.
    /// </summary>
    public ReportAccessGroup(){}
}


public class ReportItem : BaseEntity
{
    /// <summary>
    /// Each item refers to an HrComponent by id, with an optional parent component id and group
    /// index.
    /// </summary>
    public int HrComponentId { get; set; }
    public int? HrComponentParentId { get; set; }
    public int? GroupIndex { get; set; }
    public bool Hidden { get; set; }
    public ReportItemType Type { get; set; }
    public bool ChartValue { get; set; }
}
