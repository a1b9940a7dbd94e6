/*
 * Exposes two exports through the mediator. One is an RCP export for the caller's company, guarded
 * by the import administration policy. The other is a work schedule export, gated only by an
 * x-export-token header that is checked against configuration.
 */
using Application.CaApplication.PatternPeriods.Queries;
using Application.CaApplication.WorkTimes.Queries.ExportRcp;
using Application.CaWebAPI.Services;
using Application.Core.Authorization;
using Application.Core.Exceptions;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Presentation.Controllers
{
    [Route("api/[controller]")]
    public class ExportController : CoreController
    {
        private IMediator _mediator;
        private readonly ILogger<ExportController> _logger;
        private readonly IConfiguration _configuration;

        public ExportController(IMediator mediator, ILogger<ExportController> logger, IConfiguration config)
        {
            _mediator = mediator;
            _logger = logger;
            _configuration = config;
        }

        [Authorize]
        [Authorize(Policy = AuthRoles.CanAdministrationImport)]
        [HttpGet("rcp")]
        public async Task<IActionResult> ExportRcp([FromQuery] DateTime? startDate)
        {
            try
            {
                // CompanyId comes from the caller, so the export covers only their company;
                // startDate may be null.
                var query = new ExportRcpQuery()
                {
                    StartDate = startDate,
                    CompanyId = GuidCompanyId
                };

                var response = await _mediator.Send(query);

                return Ok(response);
            }
            catch (Exception e)
            {
                // Any failure is logged by its message only and rethrown as a SepException
                // carrying the same message.
                _logger.LogError(e.Message);
                throw new SepException(e.Message);
            }
        }

        [HttpPost("work-schedules")]
        public async Task<IActionResult> ExportUsersSchedules([FromBody] ExportUserSchedulesQuery query)
        {
            // A missing header gives 401 before anything runs. A present header is checked by
            // IsExportTokenValid against configuration, and a false result also gives 401.
            if (HttpContext.Request.Headers.TryGetValue("x-export-token", out var tokenValue))
            {
                try
                {
                    var verificationResult = IsExportTokenValid(_configuration, tokenValue);

                    if (!verificationResult)
                    {
                        return Unauthorized(new { message = "Bad credentials" });
                    }

                    // The query from the body is sent only after the token passes.
                    var response = await _mediator.Send(query);

                    return Ok(response);
                }
                catch (Exception e)
                {
                    // Exceptions from both the token check and the query become a 400 with the
                    // exception message.
                    _logger.LogError(e.Message);
                    return BadRequest(e.Message);

                }
            }

            return Unauthorized(new { message = "x-export-token header is missing" });
        }
    }
}
