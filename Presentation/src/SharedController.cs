/*
 * Exposes one mediator query that returns action briefs for a range-acceptance dialog. It can be
 * reached by GET with the parameters in the query string or by POST with them in the body. Both
 * forms send the same query type to the mediator and return its result unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Application.CaApplication.Shared.Queries.GetRangeAcceptanceActionDialogData;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers
{
    [Authorize]
    [Route("api/[controller]")]
    [ApiController]
    public class SharedController : CoreController
    { 
        [HttpGet("range-acceptance-data")]
        public async Task<ICollection<ActionBrief>> GetRangeAcceptanceData(
            [FromQuery] GetRangeAcceptanceActionDialogDataQuery query)
        {
            return await Mediator.Send(query);
        }
        
        [HttpPost("range-acceptance-data")]
        public async Task<ICollection<ActionBrief>> PostRangeAcceptanceData(
            [FromBody] GetRangeAcceptanceActionDialogDataQuery query)
        {
            return await Mediator.Send(query);
        }
    }
}
