using Application.Abstractions;
using Application.CaApplication.ApplicationHrItemDefaultValueRules.Commands.CreateApplicationHrItemDefaultValueRule;
using Application.CaApplication.ApplicationHrItemDefaultValueRules.Commands.RemoveAllApplicationHrItemDefaultValueRules;
using Application.CaApplication.ApplicationHrItemDefaultValueRules.Queries.GetApplicationHrItemDefaultValueRules;
using Application.Core.Authorization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public class ApplicationHrItemDefaultValueRuleController : CoreController
{
    /// <summary>
    ///     Возвращает значения по умолчанию элемента.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpGet("{applicationId}")]
    public async Task<ICollection<ApplicationHrItemDefaultValueRuleBrief>> GetValues(int applicationId)
    {
        return await Mediator.Send(new GetApplicationHrItemDefaultValueRulesQuery(applicationId));
    }

    /// <summary>
    /// Replaces the whole set of default-value rules for one element of an application.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpPost("{applicationId}/{elementId}")]
    public async Task<IActionResult> CreateValues(int applicationId, int elementId, [FromBody] ICollection<CreateApplicationHrItemDefaultValueRuleCommand> commands, [FromServices] IAppDbContext context)
    {
        // Existing rules for the element are removed first, so the body replaces them instead of
        // adding to them. An empty body leaves the element with no rules. All of it is one
        // transaction: a command that fails leaves the old rules in place.
        await using var transaction = await context.Database.BeginTransactionAsync();
        await Mediator.Send(new RemoveAllApplicationHrItemDefaultValueRulesCommand(applicationId, elementId));
        // Commands run one at a time in body order, each awaited before the next starts.
        foreach (var createApplicationHrItemDefaultValueRuleCommand in commands)
            await Mediator.Send(createApplicationHrItemDefaultValueRuleCommand);
        await transaction.CommitAsync();

        return NoContent();
    }
}
