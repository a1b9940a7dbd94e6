using Domain.Abstractions;

namespace Domain.Resources;

/// <summary>
/// Raised when custom fields are taken off a resource type; carries the ids of the removed fields.
/// </summary>
public sealed class ResourceTypeAdditionalFieldsRemovedEvent(int resourceTypeId, int[] fieldIds) : BaseEvent
{
    public int ResourceTypeId { get; } = resourceTypeId;
    public int[] FieldIds { get; } = fieldIds;
}
