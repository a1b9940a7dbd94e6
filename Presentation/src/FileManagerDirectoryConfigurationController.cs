/*
 * Lists, creates, updates and deletes file manager directory settings by sending commands and
 * queries through the mediator. Listing needs only a signed-in user, while changes need the file
 * manager settings policy.
 */
using Application.CaApplication.FileManagerDirectoryConfigurations.Commands.CreateFileManagerDirectory;
using Application.CaApplication.FileManagerDirectoryConfigurations.Commands.DeleteFileManagerDirectory;
using Application.CaApplication.FileManagerDirectoryConfigurations.Commands.UpdateFileManagerDirectory;
using Application.CaApplication.FileManagerDirectoryConfigurations.Queries.GetFileManagerDirectories;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Errors;
using Application.Core.Helpers;
using Application.Core.Models.Dto;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Presentation.Controllers
{
    [Authorize]
    [Route("api/[controller]")]
    public class FileManagerDirectoryConfigurationController : CoreController
    {
        [Authorize]
        [HttpGet]
        public async Task<ActionResult<ICollection<FileManagerDirectoryBrief>>> GetDirectories()
        {
            var directories = await Mediator.Send(new GetFileManagerDirectoryQuery());
            return Ok(directories);
        }

        [Authorize(Policy = AuthRoles.CanFileManagerSettings)]
        [HttpPost]
        public async Task<ActionResult<int>> Create([FromBody] CreateFileManagerDirectoryCommand command)
        {
            try
            {
                // Any exception from creation becomes a 400 with its message; on success the new
                // directory id is returned.
                var directoryId = await Mediator.Send(command);
                return Ok(directoryId);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

        [Authorize(Policy = AuthRoles.CanFileManagerSettings)]
        [HttpPut("{id}")]
        public async Task<ActionResult> Update(int id, [FromBody] UpdateFileManagerDirectoryCommand command)
        {
            // The route id must equal the command's Id, so a body cannot change a different
            // directory than the URL names. For example, id 5 with Id 7 gives 400 and nothing is
            // sent.
            if (id != command.Id)
            {
                return BadRequest("Invalid directory id");
            }

            // Exceptions here are not caught, unlike in Create; success returns 204.
            await Mediator.Send(command);
            return NoContent();
        }

        [Authorize(Policy = AuthRoles.CanFileManagerSettings)]
        [HttpDelete("{id}")]
        public async Task<ActionResult> MarkAsDeleted(int id)
        {
            // The delete command is built from the route id alone, and the response is 204 with no
            // body.
            await Mediator.Send(new DeleteFileManagerDirectoryCommand(id));
            return NoContent();
        }
    }
}
