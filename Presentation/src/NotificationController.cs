/*
 * Offers administrators two notification endpoints: a list whose filters come from the query
 * string and go straight to the mediator, and a trigger that sends notifications through a
 * command.
 */
using Application.CaApplication.Notifications.Commands.SendNotifications;
using Application.CaApplication.Notifications.Queries.GetNotifications;
using Application.Core.Authorization;
using DevExtreme.AspNet.Data.ResponseModel;
using DevExtreme.AspNet.Data;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public class NotificationController : CoreController
{
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpGet]
    public async Task<List<NotificationBrief>> Get([FromQuery] GetNotificationsQuery query)
    {
        // The bound query object is itself the request, so every query-string field it exposes
        // reaches the handler unchanged.
        return await Mediator.Send(query);
    }

    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpPost("send")]
    public async Task<IActionResult> SendNotifications()
    {
        // default is passed as the command's single argument. The endpoint answers 204 whatever
        // the outcome, unless an exception is thrown.
        await Mediator.Send(new SendNotificationsCommand(default));
        
        return NoContent();
    }
}
