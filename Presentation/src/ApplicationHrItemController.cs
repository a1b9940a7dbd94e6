/*
 * Exposes one GET endpoint under api/ApplicationHrItem, limited to the CanAdministration policy,
 * which returns the HR item DTOs of one application by sending a query through the Mediator
 * inherited from CoreController.
 */
using Application.CaApplication.ApplicationHrItems.Queries.GetApplicationHrItems;
using Application.Core.Authorization;
using Domain.ToRemove;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public class ApplicationHrItemController : CoreController
{

    /// <summary>
    ///     Возвращает список HR проверок.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpGet("{applicationId}")]
    public async Task<ICollection<ApplicationHrItemDto>> GetHrItems(int applicationId)
    {
        // The query gets the route id, the caller's UserId and a null third argument.
        return await Mediator.Send(new GetApplicationHrItemsQuery(applicationId, UserId, null));
    }
}
