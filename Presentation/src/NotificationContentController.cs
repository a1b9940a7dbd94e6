/*
 * Offers administrators one read of a notification's content by id: the route value goes into a
 * mediator query, and the brief it returns is the response.
 */
using Application.CaApplication.NotificationContents.Queries;
using Application.Core.Authorization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public class NotificationContentController : CoreController
{
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpGet("{notificationId}")]
    public async Task<NotificationContentBrief> GetById(int notificationId)
    {
        // A null brief from the handler comes back as 204 from ASP.NET Core, not 404.
        return await Mediator.Send(new GetNotificationContentByIdQuery(notificationId));
    }
}
