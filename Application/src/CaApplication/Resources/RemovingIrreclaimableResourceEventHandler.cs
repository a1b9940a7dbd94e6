/*
 * Removes a resource that cannot be reclaimed from a user in two awaited steps. First the quantity
 * is transferred back from the worker, then the same quantity is removed from the resource. Either
 * failure throws with the first error.
 */
using Domain.ToRemove.ResourceCommands;
using Domain.Resources;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Resources;

public sealed class RemovingIrreclaimableResourceEventHandler : INotificationHandler<RemovingIrreclaimableResourceEvent>
{
    private readonly ISender sender;
    private readonly ILogger<ReleaseBlockedResourceEventHandler> logger;

    public RemovingIrreclaimableResourceEventHandler(ISender sender, ILogger<ReleaseBlockedResourceEventHandler> logger)
    {
        this.sender = sender;
        this.logger = logger;
    }

    public async Task Handle(RemovingIrreclaimableResourceEvent notification, CancellationToken cancellationToken)
    {
        logger.LogInformation("Removing irreclaimable resource");

        var command = notification.Command;
        var transferCommand = new ResourceTransferFromWorkerCommand(command.ResourceId, command.UserId, command.Quantity);
        transferCommand.AsApplicationOperation();
        var transferResult = await sender.Send(transferCommand, cancellationToken);

        // If the transfer fails, the exception stops the handler before the removal is sent, so
        // the quantity is never removed without first being transferred back.
        if (transferResult.Failed)
            throw new Exception($"Failed to remove irreclaimable resource: [{transferResult.FirstError}]");

        // The quantity matches the transferred amount; the third argument is left at its default
        // value.
        var removeCommand = new RemoveResourceCommand(command.ResourceId, command.Quantity, default);
        removeCommand.AsApplicationOperation();
        var removeResult = await sender.Send(removeCommand, cancellationToken);

        if (removeResult.Failed)
            throw new Exception($"Failed to remove irreclaimable resource: [{removeResult.FirstError}]");
    }
}
