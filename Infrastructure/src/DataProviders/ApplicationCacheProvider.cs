/*
 * Adapts the application cache held by the cache manager to the IDataProvider contract. GetAll
 * reads the manager's ApplicationCache on every call.
 */
using Application.Core.Solid.Cache;
using Domain;

namespace Infrastructure.DataProviders;

internal sealed class ApplicationCacheProvider : IDataProvider<ApplicationBase>
{
    private readonly ICacheManager _cacheManager;

    public ApplicationCacheProvider(ICacheManager cacheManager)
    {
        _cacheManager = cacheManager;
    }

    public IEnumerable<ApplicationBase> GetAll() => _cacheManager.ApplicationCache.GetCache();

    public Task<ApplicationBase> Find(Dictionary<string, object> args)
    {
        throw new NotImplementedException();
    }
}
