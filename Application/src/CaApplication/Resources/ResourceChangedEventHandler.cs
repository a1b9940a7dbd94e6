/*
 * Writes a resource log entry for each resource change and saves it to the database. When the
 * resource type reports a changed field, the company's cached resource types are evicted so the
 * next read reloads them.
 */
using Domain.Resources;
using MediatR;
using Microsoft.Extensions.Caching.Memory;
using Application.Abstractions;
using Domain.Helpers;

namespace Application.CaApplication.Resources;

public sealed class ResourceChangedEventHandler : INotificationHandler<ResourceChangedEvent>
{
    private readonly IAppDbContext context;
    private readonly IMemoryCache memoryCache;

    public ResourceChangedEventHandler(IAppDbContext context, IMemoryCache memoryCache)
    {
        this.context = context;
        this.memoryCache = memoryCache;
    }

    public async Task Handle(ResourceChangedEvent notification, CancellationToken cancellationToken)
    {
        var log = Domain.ResourceLog.Create(notification.OperationType, notification.Resource,
            notification.UserResource, notification.UserResourceSum);

        context.ResourceLogs.Add(log);
        // The cache is evicted only after the save succeeds; if saving throws, the cache entry
        // stays.
        await context.SaveChangesAsync(cancellationToken);

        // The cache key is built from the resource's CompanyId, so only that company's entry is
        // removed.
        if (notification.Resource.Type.IsFieldChanged())
            memoryCache.Remove(Constants.CacheKeys.ResourceTypesKey(notification.Resource.CompanyId));
    }
}
