/*
 * Serves the currency request log over HTTP: the query is bound from the query string and sent to
 * the mediator, and its result is returned unchanged.
 */
using Application.CaApplication.CurrencyRequestLogs.Queries.GetCurrencyRequestLogs;
using Application.Core.Authorization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public class CurrencyRequestLogController : CoreController
{
    /// <summary>
    /// Reading the request log needs policy "84", not just authentication.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpGet]
    public async Task<ICollection<CurrencyRequestLogBrief>> Get([FromQuery] GetCurrencyRequestLogsQuery query)
    {
        // Query values are not checked here, so any filtering or validation happens in the query's
        // handler.
        return await Mediator.Send(query);
    }
}
