using Domain.Resources;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Resources;

public sealed partial class ResourceTypeAdditionalFieldsRemovedEventHandler
{
    /// <summary>
    /// Deletes the removed fields of the resource type together with the values resources hold for
    /// them; the event is published before the save, so the same save writes the deletes.
    /// </summary>
    public async Task Handle(ResourceTypeAdditionalFieldsRemovedEvent notification, CancellationToken cancellationToken)
    {
        if (notification.FieldIds.Length == 0)
            return;

        var fieldIds = notification.FieldIds;

        var values = await context.AdditionalResourceFieldValues
            .Where(v => fieldIds.Contains(v.FieldId))
            .ToListAsync(cancellationToken);
        context.AdditionalResourceFieldValues.RemoveRange(values);

        var fields = await context.AdditionalResourceFields
            .Where(f => f.ResourceTypeId == notification.ResourceTypeId && fieldIds.Contains(f.Id))
            .ToListAsync(cancellationToken);
        context.AdditionalResourceFields.RemoveRange(fields);
    }
}
