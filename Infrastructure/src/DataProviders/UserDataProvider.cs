/*
 * Adapts the injected ICache to IDataProvider for CacheUser. GetAll returns what the cache's
 * GetCacheUsers gives back.
 */
using Application.Core.Container;
using Application.Core.Solid.Cache;
using Application.Core.Solid.UserEntities;

namespace Infrastructure.DataProviders;

internal sealed class UserDataProvider : IDataProvider<CacheUser>
{
    private readonly ICache _cache;

    public UserDataProvider(ICache userCache)
    {
        _cache = userCache;
    }

    public IEnumerable<CacheUser> GetAll() => _cache.GetCacheUsers();

    public Task<CacheUser> Find(Dictionary<string, object> args)
    {
        throw new NotImplementedException();
    }
}
