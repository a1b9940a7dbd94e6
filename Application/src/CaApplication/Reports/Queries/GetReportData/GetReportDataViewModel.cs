/*
 * Carries one report's identity, kind, optional pivot summary type, column definitions and data
 * rows, each row a map of named values.
 */
using Domain.Enums;

namespace Application.CaApplication.Reports.Queries.GetReportData;

public class GetReportDataViewModel
{
    public int ReportId { get; set; }
    public string ReportName { get; set; }
    public ReportFeature ReportFeature { get; set; }
    public ReportOrigin ReportOrigin { get; set; }
    public ReportType ReportType { get; set; }
    public DxPivotGridSummaryType? SummaryType { get; set; }
    public List<ReportDataColumn> Columns { get; set; } = new();
    /// <summary>
    /// Rows start empty, and a row's values may be null.
    /// </summary>
    public List<Dictionary<string, object?>> DataSource { get; set; } = new();
}
