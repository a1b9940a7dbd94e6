/*
 * Reads, saves and deletes event notification settings for each type through the mediator; every
 * action needs the notification administration policy set on the class.
 */
using Application.CaApplication.EventNotifications.Commands;
using Application.CaApplication.EventNotifications.Queries;
using Application.CaWebAPI.Services;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Helpers;
using Domain.Common;
using Domain.Enums;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace Presentation.Controllers
{

    [Authorize(Policy = AuthRoles.CanAdministrationNotification)]
    [Route("api/[controller]")]
    public class EventNotificationConfigController : CoreController
    {
        [HttpGet("{type}")]
        public Task<IActionResult> GetEventNotificationConfig(int type, CancellationToken cancellationToken)
        {
            // The int route value is cast straight to EventNotificationType, which never throws
            // for undefined values, and the query is scoped to the caller's company.
            var command = new EventNotificationConfigQuery((EventNotificationType)type, GuidCompanyId);
            return FromResultAsync(Mediator.Send(command, cancellationToken));
        }

        [HttpPut]
        public async Task<IActionResult> ManageEventNotificationConfig([FromBody] ManageEventNotificationCommand request, CancellationToken cancellationToken)
        {
            // The posted command is sent as it is, and its result is returned with 200.
            var result = await Mediator.Send(request, cancellationToken);
            return Ok(result);
        }

        [HttpDelete("{type}")]
        public async Task<IActionResult> DeleteEventNotificationConfig(EventNotificationType type, CancellationToken cancellationToken)
        {
            // Only the type is passed to the delete command; once the command completes, the
            // action returns 200 with no body.
            await Mediator.Send(new DeleteEventNotificationConfig(type), cancellationToken);
            return Ok();
        }
    }
}
