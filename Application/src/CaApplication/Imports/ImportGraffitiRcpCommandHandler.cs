/*
 * Imports RCP work-time records for one company by downloading a list of TransportRcpModel from
 * the HTTP path in the command and passing it, with the company id, to the work-time repository.
 * Any exception from the download or the import is only logged with its message, so no failure
 * reaches the caller.
 */
using Application.Core.Repositories.Calendar;
using Application.Core;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Application.CaApplication.Imports
{
    public class ImportGraffitiRcpCommandHandler(IWorkTimeRepository workTimeRepository,
    ILogger<ImportGraffitiRcpCommandHandler> logger, IHttpClientService clientService) : IRequestHandler<ImportGraffitiRcpCommand>
    {
        public async Task Handle(ImportGraffitiRcpCommand request, CancellationToken cancellationToken)
        {
            try
            {
                var basePath = request.HttpPath;
                var companyId = request.CompanyId;

                var result = await clientService.GetAsync<List<Core.Models.Dto.TransportRcpModel>>(basePath, cancellationToken);
                await workTimeRepository.ImportDaySingleRcpAsync(companyId, result, cancellationToken);
            }
            catch (Exception ex)
            {
                logger.LogError("ImportGraffiti not executed: {Message}", ex.Message);
            }
        }
    }
}
