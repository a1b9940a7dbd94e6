/*
 * Manages card readers for work time schedule configurations: create, delete by id and list. All
 * three require the CanAdministration policy and are forwarded to Mediator.
 */
using Application.CaApplication.WorkTimeScheduleConfigurationCardReaders.Commands.CreateWorkTimeCardReader;
using Application.CaApplication.WorkTimeScheduleConfigurationCardReaders.Commands.RemoveWorkTimeCardReader;
using Application.CaApplication.WorkTimeScheduleConfigurationCardReaders.Queries.GetWorkTimeCardReaders;
using Application.Core.Authorization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public class WorkTimeScheduleConfigurationCardReaderController : CoreController
{
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpPost]
    public async Task<IActionResult> CreateCardReader([FromBody] CreateWorkTimeScheduleConfigurationCardReaderCommand command)
    {
        // Whatever the handler returns is not read, so the client gets only a 204.
        await Mediator.Send(command);

        return NoContent();
    }

    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpDelete("{id}")]
    public async Task<IActionResult> DeleteCardReader(int id)
    {
        // The route id is wrapped into the remove command, and the response is 204 once the
        // handler finishes.
        await Mediator.Send(new RemoveWorkTimeCardReaderCommand(id));

        return NoContent();
    }

    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpGet]
    public async Task<IEnumerable<WorkTimeCardReaderBrief>> GetCardReaders()
    {
        // The list comes straight from the query handler with no filtering here.
        return await Mediator.Send(new GetWorkTimeCardReadersQuery());
    }
}
