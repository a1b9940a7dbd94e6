/*
 * Exposes HTTP endpoints for user applications, each guarded by its own authorization policy, and
 * turns every request into a command or query sent through Mediator. Most update actions compare
 * the route id with the id inside the bound command and refuse with Forbid before anything is
 * sent. Others copy the route id into the command themselves. File results are wrapped in
 * FileContentResult with a download name. The overtime components lookup goes through a per-user
 * cache rather than straight to Mediator.
 */
using Application.CaApplication.ApplicationApproves.Queries.ExportApproves;
using Application.CaApplication.UserApplications.Commands.ApproveUserApplication;
using Application.CaApplication.UserApplications.Commands.CancelUserApplication;
using Application.CaApplication.UserApplications.Commands.ChangeUserApplicationDate;
using Application.CaApplication.UserApplications.Commands.CreateUserApplication;
using Application.CaApplication.UserApplications.Commands.CreateUserApplicationReport;
using Application.CaApplication.UserApplications.Commands.RejectUserApplication;
using Application.CaApplication.UserApplications.Commands.RequestUserApplicationCancel;
using Application.CaApplication.UserApplications.Commands.UpdateUserApplicationSubstantiation;
using Application.CaApplication.UserApplications.Queries.GetPublicUserApplicationDetails;
using Application.CaApplication.UserApplications.Queries.GetUserApplicationDetails;
using Application.CaApplication.UserApplications.Queries.GetUserApplicationLatest;
using Application.CaApplication.UserApplications.Queries.GetUserApplicationList;
using Application.Common.Models;
using Application.Core.Authorization;
using Domain;
using Domain.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Presentation.Caching;

namespace Presentation.Controllers;

[Authorize]
public partial class UserApplicationController : CoreController
{
    [Authorize(Policy = AuthRoles.CanApplication)]
    [HttpPost]
    [Consumes("application/json")]
    public async Task<ActionResult<int>> Create(CreateUserApplicationCommand command)
    {
        // Replaces any ForUserId the client sent with the caller's own id, so the new application
        // belongs to the signed-in user; if ApplicationUserId is null, .Value throws instead.
        command.ForUserId = ApplicationUserId!.Value;
        return await Mediator.Send(command);
    }

    [Authorize(Policy = AuthRoles.CanApplicationErpEmailNotify)]
    [HttpPut("{id}/Approve")]
    public async Task<ActionResult> Approve(int id, ApproveUserApplicationCommand command)
    {
        // The route id and the body id must match: PUT 5/Approve with UserApplicationId 7 returns
        // 403 and the command is never sent. Reject, Cancel, RequestCancel, Update, DeductLeave
        // and SubstitutionRequest repeat this guard.
        if (id != command.UserApplicationId) return Forbid();

        await Mediator.Send(command);

        // Any value the handler returns is discarded; success is a 204 with no body.
        return NoContent();
    }

    [Authorize(Policy = AuthRoles.CanApplicationErpEmailNotify)]
    [HttpPut("{id}/Reject")]
    public async Task<ActionResult> Reject(int id, RejectUserApplicationCommand command)
    {
        if (id != command.UserApplicationId) return Forbid();

        await Mediator.Send(command);

        return NoContent();
    }

    [Authorize(Policy = AuthRoles.CanApplicationAccept)]
    [HttpPut("{id}/Cancel")]
    public async Task<ActionResult> Cancel(int id, CancelUserApplicationCommand command)
    {
        if (id != command.UserApplicationId) return Forbid();

        await Mediator.Send(command);

        return NoContent();
    }

    [Authorize(Policy = AuthRoles.CanApplicationAcceptForceAdmin)]
    [HttpPut("{id}/RequestCancel")]
    public async Task<ActionResult> RequestCancel(int id, RequestUserApplicationCancelCommand command)
    {
        if (id != command.UserApplicationId) return Forbid();

        await Mediator.Send(command);

        return NoContent();
    }

    [Authorize(Policy = AuthRoles.CanSalaryPayrollCard)]
    [HttpGet("{id}/Details")]
    public async Task<ActionResult<UserApplicationViewModel>> Read(int id)
    {
        // The route id is the only input, and the query result becomes the response body through
        // ActionResult's implicit conversion.
        return await Mediator.Send(new GetUserApplicationDetailsQuery(id));
    }

    [Authorize(Policy = AuthRoles.CanApplicationCancelAccepted)]
    [HttpGet("{id}/public-details")]
    public async Task<ActionResult<UserApplicationPublicViewModel>> ReadPublic(int id)
    {
        return await Mediator.Send(new GetPublicUserApplicationDetailsQuery(id));
    }

    /// <summary>
    /// Binds the whole substantiation command from the body and checks its Id against the route,
    /// while UpdateSubstantiation below builds the same command type from the route id and a
    /// validated model.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanApplicationQrAdd)]
    [HttpPut("{id}")]
    public async Task<ActionResult> Update(int id, UpdateUserApplicationSubstantiationCommand command)
    {
        if (id != command.Id) return Forbid();

        await Mediator.Send(command);

        return NoContent();
    }

    [Authorize(Policy = AuthRoles.CanApplicationQrAdd)]
    [HttpPut("{id}/DeductLeave")]
    public async Task<ActionResult> DeductLeave(int id, UpdateUserApplicationIsPayrollDeductionCommand command)
    {
        if (id != command.UserApplicationId) return Forbid();

        await Mediator.Send(command);

        return NoContent();
    }

    [Authorize(Policy = AuthRoles.CanSalaryPayrollCardPeriodSort)]
    [HttpPut("{id}/SubstitutionRequest")]
    public async Task<ActionResult> SubstitutionRequest(int id, UpdateSubstitutionRequestCommand command)
    {
        if (id != command.UserApplicationId) return Forbid();

        await Mediator.Send(command);

        return NoContent();
    }

    [Authorize(Policy = AuthRoles.CanApplicationCancelAccepted)]
    [HttpGet("Table")]
    public async Task<ActionResult<List<UserApplicationListViewModel>>> GetTable(int applicationTypeId, int limit)
    {
        // applicationTypeId and limit are passed to the query unchanged; no default or range is
        // applied here.
        return await Mediator.Send(new GetUserApplicationListQuery
        {
            ApplicationTypeId = applicationTypeId,
            Limit = limit,
        });
    }

    [Authorize(Policy = AuthRoles.CanCalendarWorkTimeRemove)]
    [HttpGet("Print/{id}/{lang}")]
    public async Task<ActionResult<byte[]>> ReportPrint(int id, int lang)
    {
        // The lang integer is cast straight to Language, so whatever number arrives in the route
        // reaches the query as that enum value.
        var result = await Mediator.Send(new PrintUserApplicationsQuery()
        {
            UserApplicationId = id,
            Lang = (Language)lang
        });

        // FileContentResult with FileDownloadName sends the bytes as a file download with the
        // handler's content type and name, not as a serialized byte array.
        var file = new FileContentResult(result.PdfContent, result.ContentType);
        file.FileDownloadName = result.FileName;
        return file;
    }

    [Authorize(Policy = AuthRoles.CanSalaryPayrollCardPeriodSort)]
    [HttpGet("{id}/Latest")]
    public async Task<ActionResult<List<UserApplicationViewModel>>> GetLatest(int id)
    {
        return await Mediator.Send(new GetUserApplicationLatestQuery()
        {
            UserApplicationId = id
        });
    }

    /// <summary>
    /// ActionName makes the action's name ApplicationApproveAct while the path segment stays
    /// ExportProcessedApplications; the query object is bound from the query string.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanApplicationView)]
    [HttpGet("ExportProcessedApplications"), ActionName("ApplicationApproveAct")]
    public async Task<ActionResult<byte[]>> ExportProcessedApplications([FromQuery] ExportApprovesQuery query)
    {
        var result = await Mediator.Send(query);
        var file = new FileContentResult(result.FileContent, result.ContentType);
        file.FileDownloadName = result.FileName;
        return file;
    }

    [Authorize(Policy = AuthRoles.CanSalaryPayrollCardOrder)]
    [HttpPut("{id}/ChangeDates")]
    public async Task<ActionResult> ChangeDates(int id, ChangeDatesModel model)
    {

        // Builds the command from the route id plus the bound dates and optional time strings, and
        // answers 200 OK rather than 204.
        await Mediator.Send(new ChangeUserApplicationDateCommand(id, model.StartDate, model.EndDate, model.TimeStart, model.TimeEnd));
        return Ok();
    }

    /// <summary>
    /// formData is bound from the multipart form, and the id comes from the report/{id} route.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanSalaryPayrollCardOrder)]
    [HttpPost("report/{id}")]
    public async Task<ActionResult> ChangeReport(int id, [FromForm] CreateUserApplicationReportFormData formData)
    {
        // The command gets the bound formData and takes the first uploaded file straight from the
        // request form.
        CreateUserApplicationReportCommand command = new(id, formData)
        {
            File = HttpContext.Request.Form?.Files[0]
        };

        await Mediator.Send(command);
        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanApplication)]
    [HttpPost("training/{id}")]
    public async Task<ActionResult> CreateTraining(CreateUserApplicationTrainingCommand command, int id)
    {
        await Mediator.Send(command);
        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanApplicationQrAdd)]
    [HttpPut("{id}/substantiation")]
    public async Task<IActionResult> UpdateSubstantiation(int id, [FromBody] UpdateSubstantiationModel model, CancellationToken token)
    {
        // Only the substantiation text comes from the body; the application id is taken from the
        // route.
        UpdateUserApplicationSubstantiationCommand command = new(id, model.Substantiation);
        // The request's cancellation token is forwarded to Mediator.Send, unlike in the other
        // actions here.
        await Mediator.Send(command, token);

        return NoContent();
    }

    /// <summary>
    /// The body limit of 125829120 bytes is 120 MiB (120 × 1,048,576), and UploadAddUat uses the
    /// same limit. IgnoreApi keeps the action out of the API description.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanApplication)]
    [RequestSizeLimit(125829120)]
    [HttpPost("uat-file/{userApplicationId}")]
    [ApiExplorerSettings(IgnoreApi = true)]
    public Task<int> UploadUat([FromForm] UploadUatFileCommand command, int userApplicationId) => Mediator.Send(command with { UserApplicationId = userApplicationId });

    [Authorize(Policy = AuthRoles.CanApplicationAccept)]
    [HttpDelete("uat-file/{userApplicationId}")]
    public Task DeleteUat(DeleteUatCommand command, int userApplicationId) => Mediator.Send(command with { UserApplicationId = userApplicationId });

    [Authorize(Policy = AuthRoles.CanApplication)]
    [RequestSizeLimit(125829120)]
    [HttpPost("uat-file/{userApplicationId}/add")]
    [ApiExplorerSettings(IgnoreApi = true)]
    public Task UploadAddUat([FromForm] AddUatFileCommand command, int userApplicationId) => Mediator.Send(command with { UserApplicationId = userApplicationId });

    [Authorize(Policy = AuthRoles.CanSalaryPayrollCardOrder)]
    [HttpGet("payroll")]
    public Task<List<ApplicationPayrollViewModel>> GetApplicationPayroll([FromQuery] GetApplicationPayrollQuery query) => Mediator.Send(query);

    /// <summary>
    /// Either the Bearer or the Bearer-Download authentication scheme is accepted here and on both
    /// file download actions below.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanSalaryPayrollCard, AuthenticationSchemes = "Bearer,Bearer-Download")]
    [HttpGet("uat-file/download/{userApplicationId}/list")]
    public Task<List<UserApplicationUatFile>> DownloadUatSintResponse(int userApplicationId) => Mediator.Send(new DownloadUatSintResponseQuery(userApplicationId));

    [Authorize(Policy = AuthRoles.CanSalaryPayrollCard, AuthenticationSchemes = "Bearer,Bearer-Download")]
    [HttpGet("uat-file/download/{fileName}.xml")]
    public Task<DatabaseFileResponse> DownloadUatXmlFile(string fileName) => Mediator.Send(new DownloadUatXmlFileQuery(fileName));

    [Authorize(Policy = AuthRoles.CanSalaryPayrollCard, AuthenticationSchemes = "Bearer,Bearer-Download")]
    [HttpGet("uat-file/download/{fileName}.xsd")]
    public Task<DatabaseFileResponse> DownloadUatXsdFile(string fileName) => Mediator.Send(new DownloadUatXsdFileQuery(fileName));

    [Authorize(Policy = AuthRoles.CanSalaryPayrollCard)]
    [HttpGet("overtime-components")]
    public Task<OvertimeComponentsViewModel> GetOvertimeComponents() => Cacher.GetOrAdd((UserAccessCacheKey)new CacheKey("cacheOvertimeComponentTag", [], ApplicationUserId!.Value), () => Mediator.Send(new GetOvertimeComponentsQuery()), x => x.SlidingExpiration(2).AbsoluteExpiration(new TimeSpan(4, 2, 0), 240).Tags(new string[1] { "cacheOvertimeComponentTag" }));

    [Authorize(Policy = AuthRoles.CanSalaryPayrollCard)]
    [HttpPost("generate-table")]
    public Task<List<List<string>>> RenderApplicationTable(RenderApplicationTableQuery query) => Mediator.Send(query);
}
