/*
 * Serves an authenticated GET that returns the hub connections currently reported by the
 * connection service, mapped through AutoMapper into resource objects.
 */
using Application.Core;
using Application.Core.Container;
using Application.Core.Models;
using Application.Signalr;
using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers
{
    /// <summary>
    /// Applies to the whole controller, so unauthenticated requests are rejected before any action
    /// runs.
    /// </summary>
    [Authorize]
    [Route("api/[controller]")]
    public class ConnectionController : CoreController
    {
        #region Fields
        private readonly IMapper _mapper;
        private readonly IHubConnectionService _connectionService;
        private readonly ICache _cache;
        private readonly IRepositoryWrapper _repository;
        #endregion
        
        #region Ctor
        /// <summary>
        /// The mediator is not injected here because the base class resolves it lazily from the
        /// request scope.
        /// </summary>
        public ConnectionController(IMapper mapper, IHubConnectionService connectionService, ICache cache, IRepositoryWrapper repository)
        {
            _mapper = mapper;
            _connectionService = connectionService;
            _cache = cache;
            _repository = repository;
        }
        #endregion
        
        /// <summary>
        /// The route has no extra segment, so a GET on api/Connection reaches this action.
        /// </summary>
        [HttpGet]
        public IActionResult GetOnlineUsers()
        {
            // The list is read from the connection service on every request; this action reads
            // nothing from the cache or repository.
            List<HubConnection> response = _connectionService.GetConnections();
            
            // A null connection list yields an empty 200, not an error, so callers must accept a
            // body-less success.
            if (response == null)
            {
                return Ok();
            }
            
            // Maps to the response resource so hub connection objects are never serialized
            // directly.
            var resource = _mapper.Map<IEnumerable<HubConnection>, IEnumerable<HubConnectionResource>>(response);
            
            return Ok(resource);
        }
    }
}
