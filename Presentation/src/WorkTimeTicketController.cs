/*
 * Exposes work-time tickets under api/WorkTimeTicket. Each action binds a request object, forwards
 * it to Mediator and returns the handler's result, so the controller holds no state. Listing and
 * appending require the settlement-time-list policy, while the per-user lookup requires a
 * help-desk policy.
 */
using Application.Abstractions;
using Application.CaApplication.WorkTimeTickets.Commands.WorkTimeTicketAppend;
using Application.CaApplication.WorkTimeTickets.Queries.GetWorkTimeTickets;
using Application.CaApplication.WorkTimeTickets.Queries.GetWorkTimeTicketsByUserId;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public class WorkTimeTicketController : CoreController
{
    [Authorize(Policy = PolicyTypes.My82Rights._84_ListOfSettlementTime)]
    [HttpGet]
    public async Task<System.Collections.Generic.ICollection<WorkTimeTicketBrief>> GetTickets([FromQuery] GetWorkTimeTicketsQuery query)
    {
        return await Mediator.Send(query);
    }

    [Authorize(Policy = PolicyTypes.My82Rights._84_ListOfSettlementTime)]
    [HttpPost]
    public async Task<IActionResult> AppendNewTicket([FromBody] WorkTimeTicketAppendCommand command)
    {
        await Mediator.Send(command);
        // A successful append answers 204 with no body.
        return NoContent();
    }

    [Authorize(Policy = PolicyTypes.My82Rights._26d_HelpDeskSubjectMenu)]
    [HttpGet("by-user-id")]
    public async Task<System.Collections.Generic.ICollection<GetWorkTimeTicketsByUserIdBrief>> GetTicketsByUserId([FromQuery] GetWorkTimeTicketsByUserIdCommand command)
    {
        // The command is bound from the query string of a GET, and the handler's collection is
        // returned as is.
        return await Mediator.Send(command);
    }
}
