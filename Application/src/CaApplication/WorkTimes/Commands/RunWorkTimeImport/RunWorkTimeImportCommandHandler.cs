/*
 * Runs a work-time import for one company when it is sent as a MediatR command. Handle sets the
 * company and the id of the user named "admin" on the current-user service, then calls the
 * background manager's general Run for the company. After that it loads every import configuration
 * stored for that company and handles them one at a time. Each configuration's Type picks either a
 * background-manager method or a MediatR sub-command, and the fields that type needs are checked
 * first. A missing field logs an error and skips only that configuration, while an unknown type
 * throws and ends the whole run.
 */
using Application.Abstractions;
using Application.Core.BackgroundTasks;
using Application.CaApplication.Imports;
using Domain;
using Domain.Enums;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Application.CaApplication.WorkTimes.Commands.RunWorkTimeImport;

/// <summary>
/// Handles RunWorkTimeImportCommand and returns no value; all of its work is done through the
/// injected services, in the order Handle fixes.
/// </summary>
public class RunWorkTimeImportCommandHandler : IRequestHandler<RunWorkTimeImportCommand>
{
    private readonly ICurrentUserService _currentUserService;
    private readonly IAppDbContext _context;
    private readonly IBackgroundWorkTimeManager _backgroundWorkTimeManager;
    private readonly ILogger<RunWorkTimeImportCommandHandler> _logger;
    /// <summary>
    /// Dispatches the Graffiti and R2P imports as separate MediatR commands, while all other types
    /// go through _backgroundWorkTimeManager.
    /// </summary>
    private readonly ISender _sender;
    /// <summary>
    /// Used only to put ProductName into the log messages of the Lorvomex branch.
    /// </summary>
    private readonly ErpSystemSettings _erpSystemSettings;
    public RunWorkTimeImportCommandHandler(ICurrentUserService currentUserService, 
        IAppDbContext context, 
        IBackgroundWorkTimeManager backgroundWorkTimeManager, 
        ILogger<RunWorkTimeImportCommandHandler> logger,
        ISender sender,
        IOptions<ErpSystemSettings> erpSystemSettings)
    {
        _currentUserService = currentUserService;
        _context = context;
        _backgroundWorkTimeManager = backgroundWorkTimeManager;
        _logger = logger;
        _sender = sender;
        // The options value is read once here, so the handler keeps the settings that were in
        // place when it was built.
        _erpSystemSettings = erpSystemSettings.Value;
    }

    /// <summary>
    /// Order matters: the company and user are set on the shared current-user service before any
    /// import runs. The run without a type comes first, then the typed configurations.
    /// </summary>
    public async Task Handle(RunWorkTimeImportCommand request, CancellationToken cancellationToken)
    {
        // The company id is set before the user lookup, so it is already on the service when the
        // query runs.
        _currentUserService.SetCompanyId(request.CompanyId);
        // FirstAsync throws if no user is named "admin", so Handle stops before either import
        // runs. The projection loads only Id and UserName.
        var user = await _context.Users.Select(x => new { x.Id, x.UserName })
            .FirstAsync(c => c.UserName == "admin", cancellationToken);
        _currentUserService.SetUserId(user.Id);
        // This call is not given the cancellation token, so cancelling the request does not reach
        // this step.
        await RunOldConfiguration(request.CompanyId);
        await RunNewConfiguration(request.CompanyId, cancellationToken);
        return;
    }

    /// <summary>
    /// Dispatches each stored configuration of the company by its Type. Configurations run one
    /// after another, and each import is awaited before the next begins.
    /// </summary>
    private async Task RunNewConfiguration(Guid companyId, CancellationToken cancellationToken)
    {
        // The projection loads only the columns the switch reads, and ToListAsync finishes the
        // query before the first import starts.
        var configurations = await _context.WorkTimeImportConfigurations
            .Where(x => x.CompanyId == companyId)
            .Select(x => new
            {
                x.Id,
                x.AllowEmptyEntrance,
                x.ConnectionString,
                x.EnableTicketLogs,
                x.Sql,
                x.Type,
                x.FilePath,
                x.UserIdIndexLength,
                x.UserIdIndexStart,
                x.DisableMultipleWorkTimes,
                x.ImportStartEventId,
                x.DisableRounds,
                x.ReaderIds,
                x.AcceptedFileFormats,
                x.Login,
                x.Password,
                x.BaseUrl,
                x.Audience,
            }).ToListAsync(cancellationToken);

        // An exception from any import or from the default case leaves the loop. Configurations
        // handled before it have already run, and the ones after it do not run.
        foreach (var configuration in configurations)
        {
            switch (configuration.Type)
            {
                case WorkTimeImportType.Paradox:
                    // IsNullOrWhiteSpace treats a path that holds only spaces the same as a null
                    // or empty one.
                    if (string.IsNullOrWhiteSpace(configuration.FilePath))
                    {
                        _logger.LogError("Paradox format file path is empty");
                        // Inside a switch that sits in a foreach, continue moves to the next
                        // configuration and skips the import call below.
                        continue;
                    }
                    // A null ImportStartEventId is passed as 0.
                    await _backgroundWorkTimeManager.RunParadox(
                        companyId, 
                        configuration.ImportStartEventId ?? 0, 
                        configuration.ReaderIds, 
                        configuration.FilePath, 
                        configuration.DisableMultipleWorkTimes, 
                        configuration.DisableRounds,                        
                        configuration.AllowEmptyEntrance,
                        configuration.EnableTicketLogs,
                        configuration.Id);
                    break;
                case WorkTimeImportType.Wasp:
                    if (string.IsNullOrWhiteSpace(configuration.ConnectionString))
                    {
                        _logger.LogError("Wasp RCP connection string is empty");
                        continue;
                    }
                    await _backgroundWorkTimeManager.RunWaspRcp(
                        companyId,
                        configuration.ConnectionString,
                        configuration.AllowEmptyEntrance,
                        configuration.EnableTicketLogs,
                        configuration.Id);
                    break;
                // UniKd always passes false and RcpModule.Protege here, whatever the configuration
                // holds.
                case WorkTimeImportType.UniKd:
                    if (string.IsNullOrWhiteSpace(configuration.ConnectionString))
                    {
                        _logger.LogError("UniKd connection string is empty");
                        continue;
                    }
                    await _backgroundWorkTimeManager.RunUniKd(
                        companyId,
                        configuration.Sql,
                        configuration.ConnectionString,
                        configuration.AllowEmptyEntrance,
                        configuration.EnableTicketLogs,
                        false,
                        RcpModule.Protege,
                        configuration.Id);
                    break;
                case WorkTimeImportType.UnicardSql:
                    if (string.IsNullOrWhiteSpace(configuration.ConnectionString))
                    {
                        _logger.LogError("Wasp RCP connection string is empty");
                        continue;
                    }
                    await _backgroundWorkTimeManager.RunUnicardSQLRcp(
                        companyId,
                        configuration.Sql,
                        configuration.ConnectionString,
                        configuration.AllowEmptyEntrance,                        
                        configuration.EnableTicketLogs,
                        configuration.Id);
                    break;
                case WorkTimeImportType.UnicardCsv:
                    if (string.IsNullOrWhiteSpace(configuration.FilePath))
                    {
                        _logger.LogError("Unicadr CSV file path is empty");
                        continue;
                    }

                    // Both index values must be present, because .Value on a null int? throws
                    // InvalidOperationException at the call below.
                    if (configuration.UserIdIndexLength == null)
                    {
                        _logger.LogError("Unicard CSV UserIdIndexLength is empty");
                        continue;
                    }

                    if (configuration.UserIdIndexStart == null)
                    {
                        _logger.LogError("Unicard CSV UserIdIndexStart is empty");
                        continue;
                    }

                    // For the file-based types (Unicard CSV, SmartTime, Lorvomex and Regitech),
                    // configuration.Id is not passed to the manager.
                    await _backgroundWorkTimeManager.RunUnicardCsv(
                        companyId,
                        configuration.FilePath,
                        configuration.UserIdIndexStart.Value,
                        configuration.UserIdIndexLength.Value,
                        configuration.AcceptedFileFormats,
                        configuration.AllowEmptyEntrance,                        
                        configuration.EnableTicketLogs);
                break;
                case WorkTimeImportType.Protege:
                    if (string.IsNullOrWhiteSpace(configuration.ConnectionString))
                    {
                        _logger.LogError("Protege RCP connection string is empty");
                        continue;
                    }
                    await _backgroundWorkTimeManager.RunProtegeRcp(
                        companyId,
                        configuration.ConnectionString,
                        configuration.AllowEmptyEntrance,
                        configuration.EnableTicketLogs,
                        configuration.Id);
                    break;
                case WorkTimeImportType.SmartTime:
                    if (string.IsNullOrWhiteSpace(configuration.FilePath))
                    {
                        _logger.LogError("SmartTime file path is empty");
                        continue;
                    }

                    if (configuration.UserIdIndexLength == null)
                    {
                        _logger.LogError("SmartTime UserIdIndexLength is empty");
                        continue;
                    }

                    if (configuration.UserIdIndexStart == null)
                    {
                        _logger.LogError("SmartTime UserIdIndexStart is empty");
                        continue;
                    }

                    await _backgroundWorkTimeManager.RunSmartTimeTxt(
                        companyId,
                        configuration.FilePath,
                        configuration.UserIdIndexStart.Value,
                        configuration.UserIdIndexLength.Value,
                        configuration.AcceptedFileFormats,
                        configuration.AllowEmptyEntrance,                        
                        configuration.EnableTicketLogs);
                    break;
                // Its log messages take the product name from ErpSystemSettings instead of a fixed
                // name.
                case WorkTimeImportType.Lorvomex:
                    if (string.IsNullOrWhiteSpace(configuration.FilePath))
                    {
                        _logger.LogError($"{_erpSystemSettings.ProductName} format file path is empty");
                        continue;
                    }

                    if (configuration.UserIdIndexLength == null)
                    {
                        _logger.LogError($"{_erpSystemSettings.ProductName} format UserIdIndexLength is empty");
                        continue;
                    }

                    if (configuration.UserIdIndexStart == null)
                    {
                        _logger.LogError($"{_erpSystemSettings.ProductName} format UserIdIndexStart is empty");
                        continue;
                    }

                    await _backgroundWorkTimeManager.RunLorvomexFormat(
                        companyId,
                        configuration.FilePath,
                        configuration.UserIdIndexStart.Value,
                        configuration.UserIdIndexLength.Value,
                        configuration.AcceptedFileFormats,
                        configuration.AllowEmptyEntrance,                        
                        configuration.EnableTicketLogs);
                    break;
                case WorkTimeImportType.Regitech:
                    if (string.IsNullOrWhiteSpace(configuration.FilePath))
                    {
                        _logger.LogError("Regitech file path is empty");
                        continue;
                    }
                    await _backgroundWorkTimeManager.RunRegitech(
                        companyId,
                        configuration.FilePath,
                        configuration.AcceptedFileFormats,
                        configuration.AllowEmptyEntrance,                        
                        configuration.EnableTicketLogs);
                    break;
                case WorkTimeImportType.Skalmex:
                    if (string.IsNullOrWhiteSpace(configuration.ConnectionString))
                    {
                        _logger.LogError("Skalmex RCP connection string is empty");
                        continue;
                    }
                    await _backgroundWorkTimeManager.RunSkalmexSQLRcp(
                        companyId,
                        configuration.ConnectionString,
                        configuration.AllowEmptyEntrance,                        
                        configuration.EnableTicketLogs,
                        configuration.Id);
                    break;
                case WorkTimeImportType.RcpMaster:
                    if (string.IsNullOrWhiteSpace(configuration.ConnectionString))
                    {
                        _logger.LogError("RCP Master connection string is empty");
                        continue;
                    }
                    await _backgroundWorkTimeManager.RunRcpMasterSQLRcp(
                        companyId,
                        configuration.ConnectionString,
                        configuration.AllowEmptyEntrance,
                        configuration.EnableTicketLogs,
                        configuration.Id);
                    break;
                // Graffiti checks ConnectionString, which its log message calls the http path, and
                // sends it with the company id as a sub-command. It passes the cancellation token.
                case WorkTimeImportType.Graffiti:
                    if (string.IsNullOrWhiteSpace(configuration.ConnectionString))
                    {
                        _logger.LogError("Graffiti http path is empty");
                        continue;
                    }
                    await _sender.Send(new ImportGraffitiRcpCommand(configuration.ConnectionString, companyId), cancellationToken);
                    break;
                case WorkTimeImportType.Query:
                    // Query uses IsNullOrEmpty and not IsNullOrWhiteSpace, so a connection string
                    // or SQL text made only of spaces passes this check. Both values are required.
                    if (string.IsNullOrEmpty(configuration.ConnectionString) || string.IsNullOrEmpty(configuration.Sql))
                    {
                        _logger.LogError("The query configuration is missing parameters");
                        continue;
                    }
                    await _backgroundWorkTimeManager.RunSQLQueryRcp(
                        companyId,
                        configuration.ConnectionString,
                        configuration.Sql,
                        configuration.AllowEmptyEntrance,
                        configuration.EnableTicketLogs,
                        configuration.Id);
                    break;
                case WorkTimeImportType.RTAMS:
                    if (string.IsNullOrWhiteSpace(configuration.ConnectionString))
                    {
                        _logger.LogError("RAMS/TAMS connection string is empty");
                        continue;
                    }
                    await _backgroundWorkTimeManager.RunRTAMSSqlRcp(
                        companyId,
                        configuration.ConnectionString,
                        configuration.AllowEmptyEntrance,
                        configuration.EnableTicketLogs,
                        configuration.Id);
                    break;
                case WorkTimeImportType.Impero:
                    // Only BaseUrl is checked. Login, Password and Audience are passed as stored,
                    // even when empty. Impero passes AllowEmptyEntrance but not EnableTicketLogs.
                    if (string.IsNullOrWhiteSpace(configuration.BaseUrl))
                    {
                        _logger.LogError("Impero API base url is empty");
                        continue;
                    }
                    await _backgroundWorkTimeManager.RunRcpImperoRest(
                        companyId,
                        configuration.BaseUrl,
                        configuration.Login,
                        configuration.Password,
                        configuration.AllowEmptyEntrance,
                        configuration.Audience,
                        configuration.Id);
                    break;
                // R2P has no check before it runs, so ConnectionString is forwarded to the
                // sub-command even when it is null or empty.
                case WorkTimeImportType.R2P:
                    await _sender.Send(new ImportR2PRcpCommand(configuration.ConnectionString, companyId), cancellationToken);
                    break;
                // Any Type value that has no case here throws and stops the rest of the loop. The
                // exception propagates out of Handle.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// Calls the manager's Run with only the company id; no cancellation token or configuration
    /// data is passed.
    /// </summary>
    private async Task RunOldConfiguration(Guid companyId)
    {
        await _backgroundWorkTimeManager.Run(companyId);
    }
}
