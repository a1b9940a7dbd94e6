/*
 * Immutable command moving a quantity of a resource with respect to a worker, whose Revert builds
 * the matching ResourceTransferToWorkerCommand.
 */
using Domain.Abstractions;
using Domain.TempAbstractions.Messaging;

namespace Domain.ToRemove.ResourceCommands;

public record ResourceTransferFromWorkerCommand(int ResourceId, 
                                                string WorkerId, 
                                                int Quantity, 
                                                bool RemoveIrreclaimable = false) : ResourceApplicationOperation, ICommand, IResourceTransferCommand
{
    /// <summary>
    /// The reverse command takes a null return date and does not carry RemoveIrreclaimable over.
    /// </summary>
    public IResourceTransferCommand Revert() => new ResourceTransferToWorkerCommand(ResourceId, WorkerId, Quantity, null);
}
