using Domain.Abstractions;

namespace Domain.Resources;

/// <summary>
/// Asks for the resource operations stored on a request to be carried out; ResourceBlocked tells
/// whether they were already blocked at creation.
/// </summary>
public sealed class ExecuteResourceEvent(ICollection<IResourceOperation> operations, bool? resourceBlocked = null) : BaseEvent
{
    public ICollection<IResourceOperation> Operations { get; } = operations;
    public bool? ResourceBlocked { get; } = resourceBlocked;
}
