/*
 * Delegates used by cache events and post-mapping hooks. Update handlers receive affected ids as
 * untyped objects.
 */
namespace Application.Core.Solid.Cache;

public delegate void CacheServiceAfterMapAction<TCache>(List<TCache> mappedObjects);
public delegate Task CacheServiceLoadedHandler();
public delegate Task CacheServiceUpdateHandler(List<object> ids);

public enum CacheQueryType
{
    IncludeAll,
    SelectQuery,
    None
}
