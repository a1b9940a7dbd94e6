/*
 * Declares the handler for notifications that additional fields were removed from a resource type.
 * It stores the injected database context in a field for its use.
 */
using Domain.Resources;
using MediatR;
using Application.Abstractions;

namespace Application.CaApplication.Resources;

public sealed partial class ResourceTypeAdditionalFieldsRemovedEventHandler : INotificationHandler<ResourceTypeAdditionalFieldsRemovedEvent>
{
    private readonly IAppDbContext context;

    public ResourceTypeAdditionalFieldsRemovedEventHandler(IAppDbContext context)
    {
        this.context = context;
    }
}
