/*
 * Exposes country endpoints under api/country. Each action builds or forwards a command or query
 * to the Mediator and turns the outcome into an HTTP response. Every action needs an authenticated
 * caller, and all of them except the list also need the CanAdministration policy. Import is a
 * two-step pipeline: it fetches countries with one query, wraps each one as an import model, and
 * then sends the whole batch in a single import command.
 */
using Application.CaApplication.Countries.Commands.CreateCountry;
using Application.CaApplication.Countries.Commands.DeleteCountry;
using Application.CaApplication.Countries.Commands.ImportCountries;
using Application.CaApplication.Countries.Commands.UpdateCountry;
using Application.CaApplication.Countries.Queries.GetCountries;
using Application.CaApplication.Countries.Queries.GetCountriesFromLeServer;
using Application.Core.Authorization;
using DevExtreme.AspNet.Data;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers
{
    [Authorize]
    [Route("api/[controller]")]
    public class CountryController : CoreController
    {
        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPost("import")]
        public async Task<IActionResult> Import()
        {
            // Each fetched item is wrapped in its own ImportCountryModel, and ToList materializes
            // the sequence before the import command is sent.
            var countries = (await Mediator.Send(new GetCountriesFromLeServerQuery())).Select(x =>
            {
                return new ImportCountryModel(x);
            }).ToList();

            await Mediator.Send(new ImportCountriesCommand(countries));

            return NoContent();
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]

        [HttpPost]
        public async Task<ActionResult<int>> Create([FromBody] CreateCountryCommand command)
        {
            var id = await Mediator.Send(command);
            return Ok(id);
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPut("{id}")]
        public async Task<ActionResult> Update(int id, [FromBody] UpdateCountryCommand command)
        {
            // The route id must match the id in the body. For example, PUT api/country/5 with Id 7
            // returns 400 and the command is never sent.
            if (id != command.Id)
            {
                return BadRequest("Invalid id");
            }

            await Mediator.Send(command);

            return NoContent();
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]

        [HttpDelete("{id}")]
        public async Task<ActionResult> Remove(int id)
        {
            // The delete handler reports failure through its result rather than by throwing, so
            // its own status code and error list are passed straight to the caller.
            var result = await Mediator.Send(new DeleteCountryCommand(id));

            if (result.Failed)
            {
                return StatusCode((int)result.HttpStatusCode, result.Errors);
            }

            return Ok();
        }

        /// <summary>
        /// Any authenticated user may list countries, because this action has no administration
        /// policy.
        /// </summary>
        [Authorize]
        [HttpGet]
        public async Task<ActionResult<ICollection<CountryBrief>>> GetList()
        {
            var list = await Mediator.Send(new GetCountriesQuery());
            return Ok(list);
        }
    }
}
