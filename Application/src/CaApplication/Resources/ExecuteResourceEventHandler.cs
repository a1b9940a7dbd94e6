/*
 * Runs the operations carried by an accepted application, sending each through MediatR in list
 * order and awaiting each before the next. Every operation is passed to AsApplicationOperation
 * before its type is checked. Operation types without a case are not sent. The results of the
 * sends are not inspected.
 */
using Domain.Abstractions;
using Domain.ToRemove.ResourceCommands;
using Domain.Common;
using Domain.Resources;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Resources;

public sealed class ExecuteResourceEventHandler : INotificationHandler<ExecuteResourceEvent>
{
    private readonly ISender sender;
    private readonly ILogger<ExecuteResourceEventHandler> logger;

    public ExecuteResourceEventHandler(ISender sender, ILogger<ExecuteResourceEventHandler> logger)
    {
        this.sender = sender;
        this.logger = logger;
    }

    public async Task Handle(ExecuteResourceEvent notification, CancellationToken cancellationToken)
    {
        logger.LogInformation("Application accepted and resource command executed");

        // A failing send stops the loop, so later operations in the list are not sent.
        foreach (var operation in notification.Operations)
        {
            operation.AsApplicationOperation();

            switch (operation)
            {
                case CreateResourceCommand command:
                    await sender.Send(command, cancellationToken);
                    break;

                case EditResourceCommand command:
                    await sender.Send(command, cancellationToken);
                    break;

                case RemoveResourceCommand command:
                    await sender.Send(command, cancellationToken);
                    break;

                case AddToResourceCommand command:
                    await sender.Send(command, cancellationToken);
                    break;

                case ResourceTransferToWorkerCommand command:
                    // A null ResourceBlocked reads as false, so the transfer is sent. Only an
                    // explicit true skips both transfer directions; create, edit, remove and
                    // add-to commands are sent regardless.
                    if (!notification.ResourceBlocked.GetValueOrDefault())
                        await sender.Send(command, cancellationToken);
                    break;

                case ResourceTransferFromWorkerCommand command:
                    if (!notification.ResourceBlocked.GetValueOrDefault())
                        await sender.Send(command, cancellationToken);
                    break;
            }
        }
    }
}
