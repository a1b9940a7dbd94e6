/*
 * ASP.NET Core API controller that hands each request to a mediator command and returns 204 with
 * no body once the command completes. The PUT endpoint sends a JSON-bound HR-value update for a
 * user application, and the POST endpoint builds an attachment-upload command from route values
 * plus a form file. Both need the CanApplication policy on top of the class-level authentication.
 */
using Application.CaApplication.UserApplicationHrValueAttachments.Commands.UploadUserApplicationHrValueAttachment;
using Application.CaApplication.UserApplicationHrValues.Commands.UpdateUserApplicationHrValue;
using Application.Core.Authorization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers;
[Authorize]
[Route("api/[controller]")]
[ApiController]
public class UserApplicationHrValueController : CoreController
{
    [Authorize(Policy = AuthRoles.CanApplication)]
    [HttpPut("{userApplicationId}")]
    public async Task<ActionResult> UpdateApplicationHrValues(int userApplicationId, [FromBody] UpdateUserApplicationHrValueCommand command)
    {
        // The route id must match the body id; a mismatch returns 403 before anything is changed.
        if (userApplicationId != command.UserApplicationId) return Forbid();

        await Mediator.Send(command);

        return NoContent();
    }

    /// <summary>
    /// Excluded from API explorer output, so generated API docs omit this multipart endpoint.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanApplication)]
    [ApiExplorerSettings(IgnoreApi = true)]
    [HttpPost("attachment/{userApplicationId}/{attachmentDefinitionId}/{hrComponentModelId}/{hrComponentModeParentId}/{order}")]
    public async Task<ActionResult> UploadAttachment(
        int userApplicationId,
        int attachmentDefinitionId,
        int hrComponentModelId,
        int hrComponentModeParentId,
        int order,
        [FromForm] IFormFile file
        )
    {
        // The route segment hrComponentModeParentId fills HrComponentModelParentId; the two
        // spellings must stay paired.
        UploadUserApplicationHrValueAttachmentCommand c = new()
        {
            File = file,
            AttachmentDefinitionId = attachmentDefinitionId,
            HrComponentModelId = hrComponentModelId,
            UserApplicationId = userApplicationId,
            HrComponentModelParentId = hrComponentModeParentId,
            Order = order
        };

        await Mediator.Send(c);

        return NoContent();
    }
}
