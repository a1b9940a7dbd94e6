using Domain.Abstractions;

namespace Domain.Resources;

/// <summary>
/// Asks for the resources blocked by a cancelled or rejected request to be released.
/// </summary>
public sealed class ReleaseBlockedResourceEvent(ICollection<IResourceOperation> operations) : BaseEvent
{
    public ICollection<IResourceOperation> Operations { get; } = operations;
}
