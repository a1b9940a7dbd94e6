/*
 * Undoes the worker transfers of a cancelled or rejected application. Each transfer command is
 * reversed through Revert, and the reverse command is marked with AsApplicationOperation and sent.
 * Other operation types are left untouched.
 */
using Domain.ToRemove.ResourceCommands;
using Domain.Resources;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Resources;

public sealed class ReleaseBlockedResourceEventHandler : INotificationHandler<ReleaseBlockedResourceEvent>
{
    private readonly ISender sender;
    private readonly ILogger<ReleaseBlockedResourceEventHandler> logger;

    public ReleaseBlockedResourceEventHandler(ISender sender, ILogger<ReleaseBlockedResourceEventHandler> logger)
    {
        this.sender = sender;
        this.logger = logger;
    }

    public async Task Handle(ReleaseBlockedResourceEvent notification, CancellationToken cancellationToken)
    {
        logger.LogInformation("Application cancelled or rejected, releasing blocked resources");

        foreach (var operation in notification.Operations)
        {
            switch (operation)
            {
                case ResourceTransferToWorkerCommand command:
                    // The pattern match fails if Revert returns null or a command of another type,
                    // and then nothing is sent for this operation.
                    if (command.Revert() is ResourceTransferFromWorkerCommand revertToWorker)
                    {
                        // The reversed command is marked, not the original one.
                        revertToWorker.AsApplicationOperation();
                        await sender.Send(revertToWorker, cancellationToken);
                    }
                    break;

                case ResourceTransferFromWorkerCommand command:
                    // Mirrors the case above: a from-worker transfer is reversed into a to-worker
                    // transfer.
                    if (command.Revert() is ResourceTransferToWorkerCommand revertFromWorker)
                    {
                        revertFromWorker.AsApplicationOperation();
                        await sender.Send(revertFromWorker, cancellationToken);
                    }
                    break;
            }
        }
    }
}
