/*
 * Carries the settings for a new work-time import configuration. The handler trims the text
 * fields, parses ImportStartDate as yyyy-MM-dd and returns the new record's id. The company is not
 * part of the request; the handler takes it from the current user.
 */
using Domain.Enums;
using MediatR;

namespace Application.CaApplication.WorkTimeImportConfiguration.Commands.CreateWorkTimeImportConfiguration;

public record CreateWorkTimeImportConfigurationCommand : IRequest<int>
{
    public string? Description { get; set; }
    public WorkTimeImportType Type { get; set; }
    public string? ConnectionString { get; set; }
    public string? Sql { get; set; }
    public string? FilePath { get; set; }
    public int? UserIdIndexStart { get; set; }
    public int? UserIdIndexLength { get; set; }
    public string? ImportStartDate { get; set; }
    public bool EnableTicketLogs { get; set; }
    public bool AllowEmptyEntrance { get; set; }
    public bool DisableMultipleWorkTimes { get; set; }
    public bool DisableRounds { get; set; }
    public string? ReaderIds { get; set; }
    public int? ImportStartEventId { get; set; }

    public string? AcceptedFileFormats { get; set; }
    /// <summary>
    /// This field is required only when Type is IntegriumOfferSyncApi, and only then does it get a
    /// trailing slash.
    /// </summary>
    public string? BaseUrl { get; set; }
    public string? Login { get; set; }
    public string? Password { get; set; }
    public string? Audience { get; set; }
}
