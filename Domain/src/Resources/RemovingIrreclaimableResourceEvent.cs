using Domain.Abstractions;
using Domain.ToRemove.ResourceCommands;

namespace Domain.Resources;

/// <summary>
/// Raised when resources are written off as irreclaimable; carries the command.
/// </summary>
public sealed class RemovingIrreclaimableResourceEvent(RemoveIrreclaimableResourceCommand command) : BaseEvent
{
    public RemoveIrreclaimableResourceCommand Command { get; } = command;
}
