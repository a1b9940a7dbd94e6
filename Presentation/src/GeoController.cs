/*
 * Forwards address lookups to the geocoding broker client for the caller's company. It returns
 * coordinates for an address given in the route, and suggestions for partial input given in the
 * query string.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using MediatR;
using Application.CaApplication.Broker;

namespace Presentation.Controllers
{
    [Authorize]
    [Route("api/geo")]
    public class GeoController : CoreController
    {
        private readonly IGeocodingBrokerClient _geocodingBrokerClient;

        public GeoController(IGeocodingBrokerClient geocodingBrokerClient)
        {
            _geocodingBrokerClient = geocodingBrokerClient;
        }

        [HttpGet("{address}")]
        public Task<IActionResult> GetCoordinatesByRoute(string address, CancellationToken cancellationToken)
            => FromResultAsync(_geocodingBrokerClient.GetCoordinatesForCompanyAsync(address, GuidCompanyId, cancellationToken));

        /// <summary>
        /// ASP.NET Core routing ranks the literal autocomplete segment above the {address}
        /// parameter, so api/geo/autocomplete reaches this action.
        /// </summary>
        [HttpGet("autocomplete")]
        public Task<IActionResult> GetAutocompleteAsync([FromQuery] string input, CancellationToken cancellationToken)
            => FromResultAsync(_geocodingBrokerClient.GetAutoCompleteAdressesForCompanyAsync(input, GuidCompanyId, cancellationToken));
    }
}
