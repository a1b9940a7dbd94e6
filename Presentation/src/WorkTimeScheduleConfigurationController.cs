using Application.CaApplication.WorkTimeScheduleConfigurations.Commands.UpdateWorkTimeScheduleConfiguration;
using Application.CaApplication.WorkTimeScheduleConfigurations.Queries.GetWorkTimeScheduleConfiguration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public class WorkTimeScheduleConfigurationController : CoreController
{
    [Authorize(Policy = "84")]
    [HttpPut]
    public async Task<IActionResult> Update([FromBody]UpdateWorkTimeScheduleConfigurationCommand command)
    {
        await Mediator.Send(command);

        return NoContent();
    }
    
    [Authorize(Policy = "84")]
    [HttpGet]
    public async Task<WorkTimeScheduleConfigurationBrief> Get([FromQuery] GetWorkTimeScheduleConfigurationQuery query)
    {
        return await Mediator.Send(query);
    }
}
