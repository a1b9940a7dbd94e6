/*
 * Per-company settings for importing work times: the import type, and source settings for a
 * database query, a file path, a reader list or a remote endpoint with login, password, base URL
 * and audience. The flags change how imported rows are handled.
 */
using System.ComponentModel.DataAnnotations;
using Domain.Abstractions;
using Domain.Enums;

namespace Domain;

/// <summary>
/// Stores the main information regarding importing work times.
/// </summary>
public class WorkTimeImportConfiguration : BaseEntity
{
    public string? Description { get; set; }
    /// <summary>
    /// Id of the company to which this configuration belongs.
    /// </summary>
    public Guid CompanyId { get; set; }
    public WorkTimeImportType Type { get; set; }
    public string? AcceptedFileFormats { get; set; }
    public string? ConnectionString { get; set; }
    public string? Sql { get; set; }
    public string? FilePath { get; set; }
    /// <summary>
    /// The two nullable index values are independent; either can be left unset.
    /// </summary>
    public int? UserIdIndexStart { get; set; }
    public int? UserIdIndexLength { get; set; }
    public DateTime? ImportStartDate { get; set; }
    public bool EnableTicketLogs { get; set; }
    public bool AllowEmptyEntrance { get; set; }
    public bool DisableMultipleWorkTimes { get; set; }
    public bool DisableRounds { get; set; }
    public string? ReaderIds { get; set; }
    public int? ImportStartEventId { get; set; }
    /// <summary>
    /// MaxLength(256) on these four strings limits the column length and is checked by
    /// data-annotation validation.
    /// </summary>
    [MaxLength(256)]
    public string? Login { get; set; }
    [MaxLength(256)]
    public string? Password { get; set; }
    [MaxLength(256)]
    public string? BaseUrl { get; set; }
    [MaxLength(256)]
    public string? Audience { get; set; }
}
