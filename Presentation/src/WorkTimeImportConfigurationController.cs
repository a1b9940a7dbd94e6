/*
 * Provides create, update, remove, list and get-by-id for work time import configurations. Every
 * action requires the CanAdministration policy on top of the class-level authentication. Each
 * action forwards a command or query to Mediator and returns the handler's result directly. Create
 * yields an integer, Update and Remove return no body, and the list returns short briefs while
 * GetById returns the full brief.
 */
using Application.CaApplication.WorkTimeImportConfiguration.Commands.CreateWorkTimeImportConfiguration;
using Application.CaApplication.WorkTimeImportConfiguration.Commands.RemoveWorkTimeImportConfiguration;
using Application.CaApplication.WorkTimeImportConfiguration.Commands.UpdateWorkTimeImportConfiguration;
using Application.CaApplication.WorkTimeImportConfiguration.Queries.GetWorkTimeImportConfiguration;
using Application.CaApplication.WorkTimeImportConfiguration.Queries.GetWorkTimeImportConfigurations;
using Application.Core.Authorization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public class WorkTimeImportConfigurationController : CoreController
{
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpPost]
    public async Task<int> Create([FromBody]CreateWorkTimeImportConfigurationCommand command)
    {
        // The integer produced by the create handler becomes the response body.
        return await Mediator.Send(command);
    }

    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpPut]
    public async Task Update([FromBody] UpdateWorkTimeImportConfigurationCommand command)
    {
        // The configuration to update is identified inside the command body, since this route
        // carries no id.
        await Mediator.Send(command);
    }

    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpDelete("{id}")]
    public async Task Remove(int id)
    {
        // The route id is wrapped into the remove command, so removal needs no request body.
        await Mediator.Send(new RemoveWorkTimeImportConfigurationCommand(id));
    }

    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpGet]
    public async Task<ICollection<WorkTimeImportConfigurationShortBrief>> GetList()
    {
        return await Mediator.Send(new GetWorkTimeImportConfigurationsQuery());
    }

    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpGet("{id}")]
    public async Task<WorkTimeImportConfigurationBrief> GetById(int id)
    {
        // The id from the route is wrapped into the query, and the handler's brief is returned as
        // the response body.
        return await Mediator.Send(new GetWorkTimeImportConfigurationQuery(id));
    }
}
