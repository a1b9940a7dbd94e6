/*
 * Describes one column's summary cell with top and bottom labels, minute totals, hour values
 * computed from them, a tooltip and optional styling.
 */
using System.Text.Json.Serialization;

namespace Application.CaApplication.Calendar.Queries;

public class TableVerticalSummary
{
    public long? ColumnIndex { get; set; }

    public int? AdditionalColumnIndex { get; set; }

    public string? Top { get; set; }
    public double TopMinutes { get; set; }
    /// <summary>
    /// Computed from the minutes on every read, for example 90 minutes gives 1.5 hours. BottomHours
    /// works the same way.
    /// </summary>
    public double TopHours => TimeSpan.FromMinutes(TopMinutes).TotalHours;
    public string? Bottom { get; set; }
    public double BottomMinutes { get; set; }
    public double BottomHours => TimeSpan.FromMinutes(BottomMinutes).TotalHours;
    public bool HideTop { get; set; }
    public string ToolTip { get; set; }

    /// <summary>
    /// Left out of serialized JSON when null. BorderLeft is handled the same way.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? BackgroundColor { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? BorderLeft { get; set; }
}
