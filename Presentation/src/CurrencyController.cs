/*
 * Exposes currency endpoints under api/currency that forward queries and commands to the Mediator.
 * Import and both listing actions need the CanAdministration policy, while the two single-currency
 * lookups need only authentication and return 404 when the query yields null. The past-work-day
 * lookup validates and rewrites the requested day before it sends the query.
 */
using Application.CaApplication.Currencies.Commands.ImportCurrencies;
using Application.CaApplication.Currencies.Queries.GetCurrenciesByCode;
using Application.CaApplication.Currencies.Queries.GetCurrencyByDay;
using Application.CaApplication.Currencies.Queries.GetCurrencyCountries;
using Application.Core.Authorization;
using Domain.Helpers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers
{
    [Authorize]
    [Route("api/[controller]")]
    public class CurrencyController : CoreController
    {
        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPost("import")]
        public async Task<IActionResult> Import([FromBody] ImportCurrenciesCommand command)
        {
            await Mediator.Send(command);
            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpGet("grouped-by-code")]
        public async Task<ICollection<CurrencyCountryBrief>> GetGroupedByCode()
        {
            return await Mediator.Send(new GetCurrencyGroupedByCodeQuery());
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpGet]
        public async Task<ICollection<CurrencyByCodeBrief>> GetFilteredByCode([FromQuery] GetCurrenciesByCodeQuery query)
        {
            return await Mediator.Send(query);
        }

        [Authorize]
        [HttpGet("by-code-past-work-day")]
        public async Task<ActionResult<CurrencyByDayBrief>> GetCurrencyPastWorkDay([FromQuery] GetCurrencyByDayQuery query)
        {
            // Day must parse in yyyy-MM-dd format. If parsing yields null, the action returns 400
            // before any query is sent.
            var inputDateTime = query.Day.ToDateTime("yyyy-MM-dd");
            if (inputDateTime == null)
            {
                return BadRequest("Invalid day");
            }

            // The shifted date is formatted back to yyyy-MM-dd, so the query's Day keeps the same
            // string format the parser accepted.
            var pastFridayDate = inputDateTime.Value.GetPastWorkDay()
                .ToString("yyyy-MM-dd");

            // The with expression copies the record query and replaces only Day, so the
            // model-bound query object itself is not changed.
            var currency = await Mediator.Send(query with { Day = pastFridayDate });

            if (currency == null)
            {
                return NotFound();
            }

            return Ok(currency);
        }

        [Authorize]
        [HttpGet("by-code")]
        public async Task<ActionResult<CurrencyByDayBrief>> GetCurrency([FromQuery] GetCurrencyByDayQuery query)
        {
            // Unlike the past-work-day action, Day is sent here exactly as bound, without format
            // validation or date shifting.
            var currency = await Mediator.Send(query);

            if (currency == null)
            {
                return NotFound();
            }

            return Ok(currency);
        }
    }
}
