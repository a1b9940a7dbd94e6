/*
 * Exposes HTTP endpoints for broker news messages, broker settings and address geocoding. News
 * receipt and geocoding call the injected client services directly, while news removal and the
 * settings actions go through Mediator.Send, and every result returns via FromResultAsync. The
 * class has no authorization attribute, so each action carries its own: an API-key policy for
 * news, an administration policy for settings, and plain authentication for geocoding.
 */
using Application.CaApplication.Broker;
using Application.CaApplication.Broker.Commands;
using Application.CaApplication.Broker.Query;
using Application.Core.Authorization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers
{
    [Route("api/[controller]")]
    public class BrokerController : CoreController
    {
        private readonly IBrokerClientService _brokerClientService;
        private readonly IGeocodingBrokerClient _geocodingBrokerClient;

        public BrokerController(IBrokerClientService brokerClientService, IGeocodingBrokerClient geocodingBrokerClient)
        {
            _brokerClientService = brokerClientService;
            _geocodingBrokerClient = geocodingBrokerClient;
        }

        [Authorize(Policy = "BrokerApiKey")]
        [HttpPut("receive/news")]
        public Task<IActionResult> ReceiveMessages([FromBody] BrokerNewsMessage newsMessage, CancellationToken cancellationToken)
            => FromResultAsync(_brokerClientService.ReceiveMessage(newsMessage, cancellationToken));

        /// <summary>
        /// The :int constraint keeps a non-integer segment from matching this route. The request's
        /// cancellation token is forwarded to Mediator.Send.
        /// </summary>
        [Authorize(Policy = "BrokerApiKey")]
        [HttpDelete("remove/news/{newsId:int}")]
        public Task<IActionResult> RemoveMessages(int newsId, CancellationToken cancellationToken)
            => FromResultAsync(Mediator.Send(new BrokerNewsRemoveCommand(newsId), cancellationToken));

        /// <summary>
        /// Unlike the news endpoints, the two settings actions pass no cancellation token.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPut("config")]
        public Task<IActionResult> UpdateSettings([FromBody] BrokerUpdateSettingsCommand command)
            => FromResultAsync(Mediator.Send(command));
        
        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpGet("config")]
        public Task<IActionResult> GetSettings()
            => FromResultAsync(Mediator.Send(new BrokerGetSettingsQuery()));

        /// <summary>
        /// Authorize with no policy admits any authenticated caller, and address and nodeId are
        /// read from the query string.
        /// </summary>
        [Authorize]
        [HttpGet("geo")]
        public Task<IActionResult> GetCoordinates([FromQuery] string address, [FromQuery] Guid nodeId, CancellationToken cancellationToken)
            => FromResultAsync(_geocodingBrokerClient.GetCoordinatesAsync(address, nodeId, cancellationToken));
    }
}
