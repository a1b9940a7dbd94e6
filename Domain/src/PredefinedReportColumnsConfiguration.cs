/*
 * Marks a named column of a report as hidden or shown. ColumnName (at most 128 characters) and
 * Hidden must be set at initialization.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain;

public sealed class PredefinedReportColumnsConfiguration
{
    public int Id { get; set; }

    public int ReportId { get; set; }
    public Report Report { get; set; } = default!;

    [MaxLength(128)]
    [Required]
    public required string ColumnName { get; set; } = string.Empty;

    public required bool Hidden { get; set; }
}
