/*
 * Adapts the user application cache of the cache manager to IDataProvider. GetAll returns the
 * manager's UserApplicationCache contents, read on every call.
 */
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;

namespace Infrastructure.DataProviders;

internal sealed class UserApplicationCacheProvider : IDataProvider<UserApplicationCacheModel>
{
    private readonly ICacheManager _cacheManager;

    public UserApplicationCacheProvider(ICacheManager cacheManager)
    {
        _cacheManager = cacheManager;
    }

    public IEnumerable<UserApplicationCacheModel> GetAll() => _cacheManager.UserApplicationCache.GetCache();

    public Task<UserApplicationCacheModel> Find(Dictionary<string, object> args)
    {
        throw new NotImplementedException();
    }
}
