/*
 * Reads and updates the work time schedule configuration through Mediator, with both actions
 * requiring the CanAdministration policy.
 */
using Application.CaApplication.WorkTimeScheduleConfigurations.Commands.UpdateWorkTimeScheduleConfiguration;
using Application.CaApplication.WorkTimeScheduleConfigurations.Queries.GetWorkTimeScheduleConfiguration;
using Application.Core.Authorization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public class WorkTimeScheduleConfigurationController : CoreController
{
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpPut]
    public async Task<IActionResult> Update([FromBody]UpdateWorkTimeScheduleConfigurationCommand command)
    {
        // The response is 204 with no body once the update handler completes.
        await Mediator.Send(command);

        return NoContent();
    }
    
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpGet]
    public async Task<WorkTimeScheduleConfigurationBrief> Get([FromQuery] GetWorkTimeScheduleConfigurationQuery query)
    {
        // The query object is bound from the query string before it is sent, and the handler's
        // brief is returned as is.
        return await Mediator.Send(query);
    }
}
