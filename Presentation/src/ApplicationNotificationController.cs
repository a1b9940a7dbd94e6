/*
 * Provides read, create, update and delete endpoints for notifications under
 * api/ApplicationNotification, each passing a query or command to the Mediator. Reading by id
 * needs only authentication, while the other three need the CanAdministration policy. Create
 * returns the new id from its command handler, and update and delete answer 204 No Content.
 */
using Application.CaApplication.ApplicationNotifications.Commands.CreateApplicationNotification;
using Application.CaApplication.ApplicationNotifications.Commands.DeleteApplicationNotification;
using Application.CaApplication.ApplicationNotifications.Commands.UpdateApplicationNotification;
using Application.CaApplication.ApplicationNotifications.Queries.GetApplicationNotificationById;
using Application.Core.Authorization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public class ApplicationNotificationController : CoreController
{
    /// <summary>
    ///     Возвращает извещение по Id.
    /// </summary>
    [Authorize]
    [HttpGet("{id}")]
    public async Task<ApplicationNotificationBrief> GetById(int id)
    {
        return await Mediator.Send(new GetApplicationNotificationByIdQuery(id));
    }

    /// <summary>
    ///     Создает и возвращает <см name="id" /> извещения.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpPost]
    public async Task<int> Create([FromBody] CreateApplicationNotificationCommand command)
    {
        return await Mediator.Send(command);
    }

    /// <summary>
    ///     Изменение извещения по Id.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpPut("{id}")]
    public async Task<IActionResult> Update(int id, [FromBody] UpdateApplicationNotificationCommand command)
    {
        // The id is present both in the route and in the body. A mismatch is rejected with 400
        // before any command is sent, so the URL cannot name one notification while the body edits
        // another.
        if (id != command.Id)
        {
            return BadRequest("Invalid notification id.");
        }

        await Mediator.Send(command);
        return NoContent();
    }

    /// <summary>
    ///     Удаление извещения по Id.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpDelete("{id}")]
    public async Task<IActionResult> Delete(int id)
    {
        // Only the route id goes into the delete command, and no request body is read.
        await Mediator.Send(new DeleteApplicationNotificationCommand(id));
        return NoContent();
    }
}
