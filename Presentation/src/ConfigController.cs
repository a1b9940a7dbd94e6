/*
 * Exposes one anonymous GET endpoint. It sends a GetFrontConfigQuery through MediatR and turns the
 * returned Result into an HTTP response through the base-class helper.
 */
using Application.CaApplication.Public.Queries.GetFrontConfig;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using MediatR;
using Microsoft.AspNetCore.Authorization;

namespace Presentation.Controllers
{
    [Route("api/[controller]")]
    public class ConfigController : CoreController
    {
        [AllowAnonymous]
        [HttpGet]
        public Task<IActionResult> GetFrontConfig(CancellationToken cancellationToken)
        {
            return FromResultAsync(Mediator.Send(new GetFrontConfigQuery(), cancellationToken));
        }
    }
}
