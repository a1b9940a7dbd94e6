/*
 * Serves the parameters of HR item default value rules under
 * api/ApplicationHrItemDefaultValueRuleAdditionalParameter. Any authenticated user can list them,
 * but creating and removing need the CanAdministration policy. Each action only forwards a query
 * or command to the Mediator and returns its result, so validation and persistence happen in the
 * handlers.
 */
using Application.CaApplication.ApplicationHrItemParameters.Commands.CreateApplicationHrItemParameter;
using Application.CaApplication.ApplicationHrItemParameters.Commands.RemoveApplicationHrItemParameter;
using Application.CaApplication.ApplicationHrItemParameters.Queries.GetApplicationHrItemParameters;
using Application.Core.Authorization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public class ApplicationHrItemDefaultValueRuleAdditionalParameterController : CoreController
{
    /// <summary>
    ///     Возвращает список параметров правил заполнения НО.
    /// </summary>
    [Authorize]
    [HttpGet]
    public async Task<ICollection<ApplicationHrItemParameterBrief>> GetList([FromQuery] GetApplicationHrItemParametersQuery query)
    {
        // The whole query object is bound from the URL query string, so its filter fields come
        // straight from request parameters.
        return await Mediator.Send(query);
    }

    /// <summary>
    ///     Создает и возвращает <см name="id" /> параметра правила заполнения НО.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpPost]
    public async Task<int> Create([FromBody] CreateApplicationHrItemParameterCommand command)
    {
        return await Mediator.Send(command);
    }

    /// <summary>
    ///     Удаление параметра правила заполнения НО в заявке.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpDelete("{id}")]
    public async Task<IActionResult> Remove(int id)
    {
        await Mediator.Send(new RemoveApplicationHrItemParameterCommand(id));
        // On success the response is 204 with no body, since the command carries only the route
        // id.
        return NoContent();
    }
}
