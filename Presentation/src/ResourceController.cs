/*
 * ASP.NET Core controller that turns each HTTP request on resources, resource types, transfers,
 * logs and images into a command or query object and sends it through Mediator. Most actions hand
 * the awaited result to FromResultAsync to build the response. Create, additional values, the two
 * transfer actions and image download build their own status codes from the result's Failed,
 * Errors, StatusCode and Value members. Policies from Authorize attributes stack, so each action
 * needs CanResourcesView plus any policy declared on the action itself.
 */
using Application.CaApplication.Resources.Commands.Images;
using Application.CaApplication.Resources.Commands.Lock;
using Application.CaApplication.Resources.DTO;
using Application.CaApplication.Resources.Queries;
using Application.CaWebAPI.Resources;
using Application.Core.Authorization;
using Application.Core.Models.Dto;
using Domain.Common;
using Domain.Enums;
using Domain.ToRemove.ResourceCommands;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers
{
    /// <summary>
    /// The class-level policy applies to every action, including those with no attribute of their
    /// own, such as the type listing and the lock password check.
    /// </summary>
    [Route("api/{controller}")]
    [Authorize(Policy = AuthRoles.CanResourcesView)]
    public class ResourceController : CoreController
    {
        #region ResourceTypes

        [HttpGet("types")]
        public Task<IActionResult> GetResourceTypes([FromQuery] string name)
            => FromResultAsync(Mediator.Send(new GetResourceTypesQuery(name)));

        [Authorize(Policy = AuthRoles.CanResourcesTypeLock)]
        [HttpPost("types/lock")]
        public Task<IActionResult> LockResourceFields([FromBody] ResourceLockModel lockModel)
            => FromResultAsync(Mediator.Send(
                new ResourceTypeLockCommand(lockModel)));

        [Authorize(Policy = AuthRoles.CanResourcesTypeLock)]
        [HttpPost("types/unlock")]
        public Task<IActionResult> UnlockResourceFields([FromBody] ResourceLockModel lockModel)
            => FromResultAsync(Mediator.Send(
                    new ResourceTypeUnlockCommand(lockModel)));

        [Authorize(Policy = AuthRoles.CanResourcesTypeLock)]
        [HttpPost("types/lock/reset")]
        public Task<IActionResult> LockResetResourceFields([FromBody] ResourceLockModel lockModel)
            => FromResultAsync(Mediator.Send(
                    new ResourceTypeResetLockCommand(lockModel)));

        /// <summary>
        /// The int constraint means a non-numeric typeId does not match this route at all, so
        /// routing answers 404 and never reaches model binding.
        /// </summary>
        [HttpPost("types/lock/check/{typeId:int}")]
        public Task<IActionResult> CheckTypeLockPass(int typeId, [FromBody] ResourcePasswordModel password)
           => FromResultAsync(
                   Mediator.Send(
                       new ResourceTypeLockPasswordCheck(typeId, password)));
        #endregion

        [HttpGet("types/{typeId}/used-names")]
        public Task<IActionResult> GetResourceTypesUsedNames(int typeId)
            => FromResultAsync(Mediator.Send(new GetResourceTypeUsedNamesQuery(typeId)));

        [Authorize(Policy = AuthRoles.CanResourcesAdd)]
        [HttpPost]
        public async Task<IActionResult> CreateResource([FromBody] CreateResourceCommand resource)
        {
            // A failed create always answers 400, whatever status the result carries. On success
            // the answer is 201, with a Location header built from GetResourceById using
            // result.Value as the id, and that id as the body.
            var result = await Mediator.Send(resource);
            if (result.Failed)
                return BadRequest(new { errors = result.Errors });
            return CreatedAtAction("GetResourceById", "resource", new { id = result.Value }, result.Value);
        }

        [Authorize(Policy = AuthRoles.CanResourcesEdit)]
        [HttpPatch("{id:int}")]
        public Task<IActionResult> EditResource([FromRoute] int id, [FromBody] EditResourceCommand resource)
        {
            // The with expression copies the body record and replaces its Id, so the route id
            // always wins over any Id sent in the body.
            var command = resource with { Id = id };
            return FromResultAsync(Mediator.Send(command));
        }

        /// <summary>
        /// This shares the two-segment template with RemoveResource, and the HTTP verb alone
        /// decides which action runs.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanResourcesAdd)]
        [HttpPost("{resourceId}/{quantity}")]
        public Task<IActionResult> AddToResource(int resourceId, int quantity)
            => FromResultAsync(Mediator.Send(
                new AddToResourceCommand(resourceId, quantity)));

        [Authorize(Policy = AuthRoles.CanResourcesRemove)]
        [HttpDelete("{resourceId}/{quantity}")]
        public Task<IActionResult> RemoveResource(int resourceId, int quantity, [FromQuery] ResourceWithdrawalReason? withdrawalReason)
            => FromResultAsync(Mediator.Send(
                new RemoveResourceCommand(resourceId, quantity, withdrawalReason)));

        /// <summary>
        /// A third path segment sends the request here instead of to RemoveResource, and carries
        /// userId into the command.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanResourcesRemove)]
        [HttpDelete("{resourceId}/{quantity}/{userId}")]
        public Task<IActionResult> RemoveIrreclaimableResource(int resourceId, int quantity, string userId, [FromQuery] ResourceWithdrawalReason? withdrawalReason)
            => FromResultAsync(Mediator.Send(
                new RemoveIrreclaimableResourceCommand(resourceId, quantity, userId, withdrawalReason)));

        [HttpGet]
        public Task<IActionResult> GetResourceList()
            => FromResultAsync(Mediator.Send(GetResourceListQuery.Instance));

        /// <summary>
        /// owner is optional, and its absence passes null to the query.
        /// </summary>
        [HttpGet("{id}")]
        public Task<IActionResult> GetResourceById(int id, [FromQuery] string? owner)
            => FromResultAsync(Mediator.Send(new GetResourceByIdQuery(id, owner)));

        [Authorize(Policy = AuthRoles.CanResourcesTransfers)]
        [HttpGet("additional-values")]
        public async Task<IActionResult> GetAdditionalValues(GetResourceAdditionalValuesQuery query)
        {
            var result = await Mediator.Send(query);
            // A failure keeps the result's own status code. An empty Value list answers 204.
            // Otherwise the answer is 200 with the whole result object as the body, not just
            // Value.
            if (result.Failed)
                return StatusCode(result.StatusCode, new { errors = result.Errors });
            return result.Value.Count == 0 ? NoContent() : Ok(result);
        }

        [Authorize(Policy = AuthRoles.CanResourcesTransfers)]
        [HttpPost("to-worker")]
        public async Task<IActionResult> TransferToWorker([FromBody] ResourceTransferToWorkerCommand[] commands)
        {
            // The slots line up with the commands by index. Commands are sent one at a time in
            // request order, and a failed command does not stop the later ones.
            var results = new ResourceSuccessResponse[commands.Length];

            for (int i = 0; i < results.Length; i++)
            {
                var result = await Mediator.Send(commands[i]);
                results[i] = new ResourceSuccessResponse(commands[i].ResourceId, result.Succeeded, result.Errors);
            }

            // The answer is 200 when at least one transfer succeeded, with per-item Success flags
            // so partial failures show up. For example, with 3 commands and 1 success, All finds a
            // true Success, so the negation gives 200. It is 400 only when every item failed. An
            // empty array also gives 400, because All on an empty sequence is true.
            return !results.All(x => !x.Success)
                ? Ok(results)
                : BadRequest(new
                {
                    errors = results.Select(x => x.Errors).Distinct()
                });
        }

        [Authorize(Policy = AuthRoles.CanResourcesTransfers)]
        [HttpPost("from-worker")]
        public async Task<IActionResult> TransferFromWorker([FromBody] ResourceTransferFromWorkerCommand[] commands)
        {
            // Follows the same per-command sequence and the same 200/400 rule as TransferToWorker,
            // but for transfers back from a worker.
            var results = new ResourceSuccessResponse[commands.Length];

            for (int i = 0; i < results.Length; i++)
            {
                var result = await Mediator.Send(commands[i]);
                results[i] = new ResourceSuccessResponse(commands[i].ResourceId, result.Succeeded, result.Errors);
            }

            return !results.All(x => !x.Success)
                ? Ok(results)
                : BadRequest(new
                {
                    errors = results.Select(x => x.Errors).Distinct()
                });
        }

        #region ResourceUser

        [HttpGet("owned")]
        public Task<IActionResult> GetUserResourceList()
            => FromResultAsync(Mediator.Send(GetUserResourceListQuery.Instance));

        #endregion

        #region ResourceLog

        [Authorize(Policy = AuthRoles.CanResourcesTransfers)]
        [HttpGet("logs")]
        public Task<IActionResult> GetResourceLogs([FromQuery] Application.DevExtreme.DataSourceLoadOptions loadOptions)
            => FromResultAsync(Mediator.Send(new ResourceLogQuery(loadOptions)));

        [Authorize(Policy = AuthRoles.CanResourcesTransfers)]
        [HttpGet("logs/{logId}")]
        public Task<IActionResult> GetUserResourceStatus(int logId)
            => FromResultAsync(Mediator.Send(new GetResourceLogByIdQuery(logId)));

        /// <summary>
        /// Needs its own policy, CanResourcesTransfersAllUsers, on top of the view policy.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanResourcesTransfersAllUsers)]
        [HttpGet("users")]
        public Task<IActionResult> GetAllUsers()
            => FromResultAsync(Mediator.Send(new GetResourceAllUsersQuery()));

        #endregion ResourceLog

        #region ResornceImages
        /// <summary>
        /// Both Add and Edit policies must pass. asBaseImage defaults to false when the query
        /// string omits it.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanResourcesAdd)]
        [Authorize(Policy = AuthRoles.CanResourcesEdit)]
        [HttpPost("image/{resourceId}")]
        public Task<IActionResult> AddResourceImage(int resourceId, [FromBody] Base64File image, [FromQuery] bool asBaseImage=false)
            => FromResultAsync(Mediator.Send(new AddImageToResourceCommand(image, resourceId, asBaseImage)));

        [Authorize(Policy = AuthRoles.CanResourcesAdd)]
        [Authorize(Policy = AuthRoles.CanResourcesEdit)]
        [HttpDelete("image/{imageId}")]
        public Task<IActionResult> DeleteResourceImage(int imageId)
            => FromResultAsync(Mediator.Send(new RemoveImageFromResourceCommand(imageId)));

        [HttpGet("image/{imageId}")]
        public async Task<IActionResult> GetImageById(int imageId)
        {
            var result = await Mediator.Send(new GetResourceImageQuery(imageId));
            if (result.Failed)
                return StatusCode(result.StatusCode, new { errors = result.Errors });
            // Success returns the bytes in result.Value as a file response that is always labelled
            // image/webp. A failure returns the result's status code with its errors.
            return File(result.Value, "image/webp");
        }
        #endregion ResornceImages
    }
}
