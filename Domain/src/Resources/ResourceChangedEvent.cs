using Domain.Abstractions;
using Domain.Enums;

namespace Domain.Resources;

/// <summary>
/// Raised after an operation on a resource; transfers also carry the holder's record and the total
/// quantity held.
/// </summary>
public sealed class ResourceChangedEvent(
    ResourceOperationType operationType,
    Resource resource,
    UserResource? userResource = null,
    int? userResourceSum = null) : BaseEvent
{
    public ResourceOperationType OperationType { get; } = operationType;
    public Resource Resource { get; } = resource;
    public UserResource? UserResource { get; } = userResource;
    public int? UserResourceSum { get; } = userResourceSum;
}
