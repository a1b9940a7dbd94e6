/*
 * Exposes the HTTP endpoints of a setup wizard identified by an integer id. Each step (initial
 * data, database, security, SMTP, license, HR components, applications, payroll, synchronization)
 * has endpoints that pass straight to IWizardManager. Copying and exporting company data go
 * through Mediator instead. Every endpoint requires authentication except the HR template list.
 * Duplicate company names and license upload failures become 400 responses carrying the exception
 * message, and all other exceptions propagate.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using Application.CaApplication.Wizards.Commands.CopyDataWizardCommand;
using Application.CaApplication.Wizards.Queries.ExportWizardData;
using Application.Core.Attributes;
using Application.Core.Helpers.Exceptions;
using Application.Core.Solid.WizardEntities;
using Domain;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public class WizardController : CoreController
{
    private readonly IWizardManager _wizardManager;
    /// <summary>
    /// The settings value is taken once from IOptions at construction; its Distribution decides
    /// which integrators the database step accepts.
    /// </summary>
    private readonly ErpSystemSettings _erpSystemSettings;


    public WizardController(IWizardManager wizardManager, IOptions<ErpSystemSettings> erpSystemSettings)
    {
        _wizardManager = wizardManager;
        _erpSystemSettings = erpSystemSettings.Value;
    }

    [HttpPost("export-company-data")]
    public async Task<ActionResult> CopyCompanyData([FromBody] CopyDataWizardCommand request)
    {
        // POST and GET share the "export-company-data" route: POST runs the copy command and
        // answers 204 with no body, while GET returns the export item list.
        await Mediator.Send(request);
        return NoContent();
    }

    [HttpGet("export-company-data")]
    public async Task<ActionResult<List<ExportWizardDataItem>>> GetExportCompanyData([FromQuery] ExportWizardDataQuery query)
    {
        return await Mediator.Send(query);
    }

    [HttpGet("{id}/freeManagerWorkers/{managerId}")]
    public async Task<List<WizardStructureGroupUserDto>> GetWorkersToManagerAssign(int id, string managerId)
    {
        // The wizard id and manager id are passed through unchanged, so the manager decides which
        // workers count as free for that manager.
        return await _wizardManager.GetWorkersToAssignManager(id, managerId);
    }

    [HttpGet("{id}/freeWorkers")]
    public async Task<List<WizardStructureGroupUserDto>> GetWorkersWhoCanJoinGroup(int id)
    {
        return await _wizardManager.GetWorkersWhoCanJoinGroup(id);
    }

    [HttpGet("{id}/structure")]
    public async Task<IActionResult> GetStructure(int id)
    {
        var structure = await _wizardManager.GetStructure(id);
        return Ok(structure);
    }

    [HttpPut("{id}/hr")]
    public async Task<IActionResult> UpdateHrComponents(int id, [FromBody] List<TemplateResource> templateResources)
    {
        await _wizardManager.UpdateHr(id, templateResources);
        return NoContent();
    }

    [HttpPut("{id}/payroll")]
    public async Task<IActionResult> UpdatePayrollConfiguration(int id, [FromBody] object a)
    {
        await _wizardManager.UpdatePayrollData(id);
        return NoContent();
    }

    /// <summary>
    /// This overrides the class-level Authorize, so HR templates are the only wizard data readable
    /// without authentication.
    /// </summary>
    [AllowAnonymous]
    [HttpGet("{id}/template/hr")]
    public async Task<IActionResult> GetHrTemplates(int id)
    {
        var templates = await _wizardManager.GetHrComponentTemplates(id);
        return Ok(templates);
    }

    [HttpGet("{id}/template/applications")]
    public async Task<IActionResult> GetApplicationTemplates(int id)
    {
        var templates = await _wizardManager.GetApplicationTemplates(id);
        return Ok(templates);
    }
    

    [HttpGet("{id}/synchronization/status")]
    public async Task<IActionResult> GetSynchronizationStatus(int id)
    {
        var synchronizationStatus = await _wizardManager.GetSynchronizationStatus(id);
        return Ok(synchronizationStatus);
    }

    [HttpGet("{id}/synchronization/completed")]
    public async Task<IActionResult> SynchronizationCompleted(int id)
    {
        // The call is awaited before answering, so a 204 means the manager returned without
        // throwing.
        await _wizardManager.SynchronizationCompleted(id);
        return NoContent();
    }

    [HttpGet("{id}/synchronization/run")]
    public async Task<IActionResult> StartSynchronization(int id)
    {
        // Like the completed endpoint, this is reached with GET and answers 204 only after
        // StartSynchronization finishes.
        await _wizardManager.StartSynchronization(id);
        return NoContent();
    }

    [HttpPut("{id}/complete")]
    public async Task<IActionResult> Complete(int id)
    {
        // CompleteWizard yields a Guid, which is wrapped in an anonymous object so the response
        // body is an object with a Guid property rather than a bare value.
        var guid = await _wizardManager.CompleteWizard(id);
        return Ok(new
        {
            Guid = guid
        });
    }

    [HttpPut("{id}/applications")]
    public async Task<IActionResult> UpdateApplications(int id, [FromBody] List<TemplateResource> templateResources)
    {
        await _wizardManager.UpdateApplications(id, templateResources);
        return NoContent();
    }

    [AutoTrim]
    [HttpPut("{id}/smtp")]
    public async Task<IActionResult> UpdateSmtpData(int id, [FromBody] WizardSmtpData dto)
    {
        await _wizardManager.UpdateSmtpData(id, dto);
        return NoContent();
    }

    [HttpGet("{id}/smtp")]
    public async Task<IActionResult> GetSmtpData(int id)
    {
        var dto = await _wizardManager.GetSmtpData(id);
        return Ok(dto);
    }

    [HttpPut("{id}/license")]
    public async Task<IActionResult> UploadLicense(int id, IFormFile file)
    {
        try
        {
            // The caller's UserId from the base controller is passed with the uploaded form file,
            // so the manager can record who uploaded the license.
            await _wizardManager.UploadLicense(id, file, UserId);
            return NoContent();
        }
        catch (UploadLicenceException e)
        {
            // Only UploadLicenceException is turned into a 400; any other failure during the
            // upload escapes this action.
            return BadRequest(e.Message);
        }
    }

    [HttpGet("{id}/license")]
    public async Task<IActionResult> GetLicenseData(int id)
    {
        var license = await _wizardManager.GetLicenseData(id);
        return Ok(license);
    }

    [HttpGet]
    public async Task<IActionResult> GetAll()
    {
        var wizards = await _wizardManager.GetAll();
        return Ok(wizards);
    }

    [HttpPost]
    public async Task<IActionResult> Create([FromBody] WizardInitialDataDto dto)
    {
        try
        {
            // On success the new wizard's id is returned with 200; a company name already in use
            // gives 400 with the exception message.
            var id = await _wizardManager.Create(dto);
            return Ok(id);
        }
        catch (CompanyNameAlreadyExistsException e)
        {
            return BadRequest(e.Message);
        }
    }

    [HttpGet("{id}/db")]
    public async Task<IActionResult> GetDbConfiguration(int id)
    {
        var dto = await _wizardManager.GetDbConfiguration(id);
        return Ok(dto);
    }

    [AutoTrim]
    [HttpPut("{id}/db")]
    public async Task<IActionResult> UpdateDbConfiguration(int id, [FromBody] WizardDbConfigurationDto dto)
    {
        // The integrator is checked against the configured distribution before the manager is
        // called, so a rejected integrator never reaches the stored database configuration; the
        // 400 body is an object with a data property.
        if (!ErpIntegratorDomain.Validate(dto.Integrator, _erpSystemSettings.Distribution))
        {
            return BadRequest(new
            {
	            data = "Invalid type of integrator"
            });
        }
        await _wizardManager.UpdateDbConfiguration(id, dto);
        return NoContent();
    }

    [HttpGet("{id}/security")]
    public async Task<IActionResult> GetSecurityData(int id)
    {
        var dto = await _wizardManager.GetSecurityData(id);
        return Ok(dto);
    }

    [AutoTrim]
    [HttpPut("{id}/security")]
    public async Task<IActionResult> UpdateSecurityData(int id, [FromBody] WizardSecurityDto dto)
    {
        await _wizardManager.UpdateSecurityData(id, dto);
        return NoContent();
    }

    [HttpGet("{id}/initialData")]
    public async Task<IActionResult> GetInitialData(int id)
    {
        var dto = await _wizardManager.GetInitialData(id);
        return Ok(dto);
    }

    [AutoTrim]
    [HttpPut("{id}/initialData")]
    public async Task<IActionResult> UpdateInitialData(int id, [FromBody] WizardInitialDataDto dto)
    {
        try
        {
            // Updating initial data can also collide with an existing company name, and that case
            // is handled the same way as in Create.
            await _wizardManager.UpdateInitialData(id, dto);
            return NoContent();
        }
        catch (CompanyNameAlreadyExistsException e)
        {
            return BadRequest(e.Message);
        }
    }

    [HttpDelete("{id}")]
    public async Task<IActionResult> Remove(int id)
    {
        await _wizardManager.Remove(id);
        return NoContent();
    }
}
