/*
 * Exposes three authorized endpoints that hand their bound query or command to the mediator and
 * return the handler's result as 200 OK.
 */
using System.Threading.Tasks;
using Application.Commands.ApplicationUsers;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers
{
    [Authorize]
    public partial class ApplicationUserController : CoreController
    {
        [HttpGet]
        public async Task<IActionResult> GetData([FromQuery] GetPracownicyDataQuery query)
        {
            var response = await Mediator.Send(query);
            // Only the Data property of the response reaches the client; the rest of the response
            // is dropped.
            return Ok(response.Data);
        }

        [HttpPut]
        public async Task<ActionResult<PutApplicationUserResponse>> PutApplicationUser(PutPracownikCommand command)
        {
            var response = await Mediator.Send(command);
            // Unlike GetData, the whole response object is returned.
            return Ok(response);
        }

        /// <summary>
        /// The PersonalData route suffix keeps this PUT from clashing with the unsuffixed PUT
        /// above.
        /// </summary>
        [HttpPut("PersonalData")]
        public async Task<ActionResult<PutApplicationUserPesonalData>> PutApplicationUserPersonalData(PutPracownikPersonalDataCommand command)
        {
            var response = await Mediator.Send(command);

            return Ok(response);
        }
    }
}
