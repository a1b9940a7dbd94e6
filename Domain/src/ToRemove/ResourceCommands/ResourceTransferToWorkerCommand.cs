/*
 * Immutable command carrying a resource, worker, quantity and optional return date, whose Revert
 * builds the matching ResourceTransferFromWorkerCommand.
 */
using System;
using Domain.Abstractions;
using Domain.TempAbstractions.Messaging;

namespace Domain.ToRemove.ResourceCommands;

public sealed record ResourceTransferToWorkerCommand(int ResourceId,
                                                     string WorkerId,
                                                     int Quantity,
                                                     DateTime? ReturnDate = null) : ResourceApplicationOperation, ICommand, IResourceTransferCommand
{
    public IResourceTransferCommand Revert()
    {
        // The return date is dropped here, so reverting twice yields a command with the same
        // values but a null ReturnDate.
        return new ResourceTransferFromWorkerCommand(ResourceId, WorkerId, Quantity);
    }
}
