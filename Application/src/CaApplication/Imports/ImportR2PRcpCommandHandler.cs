/*
 * Imports RCP day rows for one company from an HTTP endpoint and passes them to the work-time
 * repository. Handle waits on the semaphore exposed by the ERP service, so it runs one at a time
 * with any other code that waits on the same semaphore. It releases the semaphore in finally,
 * whatever the outcome. The endpoint is built from the company's ERP API path when the
 * distribution setting is Gt and the company uses an external ERP integrator. Otherwise it comes
 * from the command and must not be blank. Any exception is logged and returned as a generic
 * failure Result.
 */
using System.Net.Http;
using Application.Abstractions;
using Application.Core;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;

namespace Application.CaApplication.Imports;

public sealed class ImportR2PRcpCommandHandler : ICommandHandler<ImportR2PRcpCommand>
{
    private IAppDbContext _context;

    private IErpService _erpService;

    private IWorkTimeRepository _workTimeRepository;

    private ILogger<ImportR2PRcpCommand> _logger;

    private IHttpClientService _clientService;

    /// <summary>
    /// Serves as both the error log entry and the failure message when no endpoint can be resolved.
    /// </summary>
    private const string R2PHttpPathIsEmpty = "R2P http path is empty";
    
    private readonly ErpSystemSettings _erpSystemSettings;

    public ImportR2PRcpCommandHandler(
        IOptions<ErpSystemSettings> erpSystemSettings,
        IAppDbContext context,
        IErpService erpService,
        IWorkTimeRepository workTimeRepository,
        ILogger<ImportR2PRcpCommand> logger,
        IHttpClientService clientService)
    {
        _context = context;
        _erpService = erpService;
        _workTimeRepository = workTimeRepository;
        _logger = logger;
        _clientService = clientService;
        _erpSystemSettings = erpSystemSettings.Value;
    }

    public async Task<Result> Handle(ImportR2PRcpCommand request, CancellationToken cancellationToken)
    {
        // Awaited before the try, so a cancelled wait throws without reaching the finally, and
        // Release only runs for a slot that was really taken.
        await _erpService.SemaphoreSlim.WaitAsync(cancellationToken);

        try
        {
            var companyId = request.CompanyId;
            var company = await _context.Companies.FirstOrDefaultAsync(x => x.Id == companyId, cancellationToken);
            var httpPath = request.HttpPath;
            
            // In this case the path from the command is ignored. A company ErpApiPath of "base"
            // gives "base/Import/RCP".
            if (_erpSystemSettings.Distribution == ErpDistribution.Gt && company.IntegratorType == IntegratorType.ExternalErp)
            {
                httpPath = $"{company.ErpApiPath}/Import/RCP";
            }
            else if (string.IsNullOrWhiteSpace(httpPath))
            {
                _logger.LogError(R2PHttpPathIsEmpty);

                return Result.Failure(R2PHttpPathIsEmpty);
            }
            
            var postBodyRequest = company.GetRequestBodyWorkTimePatternsDefinitions("YOUR_R2P_API_KEY");
            // The body is built from the company, and the response is read as a list of
            // TransportRcpModel that goes unchanged to the repository.
            var rcpDayRows = await _clientService.PostAsync<List<TransportRcpModel>>(httpPath, postBodyRequest, cancellationToken, HttpMethod.Post, 360);

            await _workTimeRepository.ImportDayMultipleRcpAsync(companyId, rcpDayRows, cancellationToken);

            return Result.Success();
        }
        catch (Exception exception)
        {
            // The caller only gets a generic message, so the exception details exist only in this
            // log entry.
            _logger.LogError(exception, "Import R2P not executed: {Message}", exception.Message);

            return Result.Failure("Something went wrong");
        }
        finally
        {
            _erpService.SemaphoreSlim.Release();
        }
    }
}
