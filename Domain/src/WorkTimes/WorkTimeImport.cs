/*
 * Per-company import state for a module. LastModified, StartDate and LastKey record progress. An
 * import configuration can be attached through either of two nullable reference pairs.
 */
using System.ComponentModel.DataAnnotations;
using Domain.Abstractions;
using Domain.Enums;

namespace Domain.WorkTimes;

public class WorkTimeImport
{
    public int Id { get; set; }
    /// <summary>
    /// Required on a non-nullable enum never fails, since the property always has a value.
    /// </summary>
    [Required]
    public RcpModule Module { get; set; }
    public DateTime LastModified { get; set; }
    public WorkTimeImportConfiguration? Configuration { get; set; }
    public int? ConfigurationId { get; set; }
    public DateTime? StartDate { get; set; }
    /// <summary>
    /// Last key read from the service for REST + Offset... value.
    /// </summary>
    public string? LastKey { get; set; }
    public Guid CompanyId { get; set; }
    public int? ImportConfigurationId { get; set; }
    public WorkTimeImportConfiguration? ImportConfiguration { get; set; }
    public string? AdditionalData { get; set; }
}
