/*
 * Starts data synchronization for the caller's company and reports on it. Most actions only hand
 * work to the job manager and return at once, so their response says nothing about the outcome.
 * The payroll action returns the started task's id as a string. The wait action exports schedules
 * and then runs a full synchronization inside the request, in that order.
 */
namespace Presentation.Controllers;

using System;
using System.Threading;
using System.Threading.Tasks;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Repositories;
using Application.Core.Repositories.Job;
using Application.CaApplication.Imports.Dto;
using Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization;
using Application.CaApplication.PatternPeriods.Queries;
using Application.Controllers;
using Domain.Common;
using Domain.Files;
using Domain.Helpers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

[Authorize]
[Route("api/[controller]")]
public class ImportController : CoreController
{
    private readonly IJobManager _jobManager;
    private readonly IImportRepository _importRepository;

    public ImportController(IJobManager jobManager, IImportRepository importRepository)
    {
        _jobManager = jobManager;
        _importRepository = importRepository;
    }

    [HttpGet("lastSuccessfulSynchronizationDate")]
    [Authorize(Policy = AuthRoles.CanAdministrationImport)]
    [Authorize]
    public IActionResult GetLastSuccessfulSynchronizationDate()
    {
        // When no successful synchronization is recorded, the null-conditional keeps date null
        // instead of failing the conversion.
        return Ok(new
        {
            date = _importRepository.GetLastSuccessfulSynchronizationDate(GuidCompanyId)?.ToUnixTimestamp()
        });
    }

    [HttpPost]
    [Authorize(Policy = AuthRoles.CanAdministrationImport)]
    public IActionResult StartImport([FromBody] ImportArgs args)
    {
        // An empty user list is refused; otherwise a changes-only synchronization is queued for
        // just the given users.
        if (args.UserIds.Count == 0)
        {
            return BadRequest();
        }

        _jobManager.EnqueueUserSynchronization(CompanyId, UserId, ReloadType.ChangesOnly, args.UserIds);
        return Ok();
    }


    [Authorize(Policy = AuthRoles.CanSalary)]
    [HttpGet("payroll")]
    public IActionResult ImportPayroll([FromQuery] ImportPayrollArgs args)
    {
        // The class policy admits salary users, but one of the two import rights is still needed,
        // and either one is enough.
        if (!CanSalaryPayrollCardImport() && !CanSalaryPayslipImport())
        {
            return Forbid();
        }

        try
        {
            // Start and end arrive as Unix timestamps and become DateTime values before the task
            // starts; any exception thrown while starting turns into a 400 carrying its message.
            var taskGuid = _jobManager.RunImportPayrollTask(GuidCompanyId,
                new UnixTimestamp(args.StartDate).ToDateTime(),
                new UnixTimestamp(args.EndDate).ToDateTime(),
                UserId);

            return Ok(taskGuid.ToString());
        }
        catch (Exception ex)
        {
            return BadRequest(ex.Message);
        }
    }

    [HttpGet("manually/{sourceLanguage}")]
    [Authorize(Policy = AuthRoles.CanAdministrationImport)]
    public IActionResult StartImport(string sourceLanguage, [FromQuery] SynchronizationRegion region, [FromQuery] bool? exportSchedulesFirst = null)
    {
        // exportSchedulesFirst stays null when the query omits it and is passed on unchanged.
        _jobManager.EnqueueFullSynchronization(GuidCompanyId, UserId, region, sourceLanguage, exportSchedulesFirst);
        return Ok();
    }

    [HttpGet("should-export-schedules")]
    [Authorize(Policy = AuthRoles.CanAdministrationImport)]
    public Task<IActionResult> ShouldExportSchedules(CancellationToken cancellationToken)
    {
        return this.FromResultAsync(Mediator.Send(new ShouldExportSchedulesQuery(), cancellationToken));
    }

    [HttpGet("manually/wait")]
    [Authorize(Policy = AuthRoles.CanAdministrationImport)]
    public async Task<IActionResult> StartImportWithNoTaskManager()
    {
        // Schedules are exported before the import, and a failed export ends the request, so the
        // full synchronization never runs after it.
        var exportResult = await Mediator.Send(new ExportSchedulesBeforeImportCommand(GuidCompanyId, SynchronizationRegion.All));
        if (exportResult.Failed)
        {
            return BadRequest(exportResult.FirstError);
        }

        // This synchronous path always uses all regions and the fixed language code pl, unlike the
        // queued manual import, which takes both from the request.
        await _importRepository.FullSynchronization(CompanyId, UserId, SynchronizationRegion.All, "pl");
        return NoContent();
    }
}
