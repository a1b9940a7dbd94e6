/*
 * Exposes the cache manager's work-time cache through IDataProvider. GetAll reads WorkTimeCache
 * from the manager on every call.
 */
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;

namespace Infrastructure.DataProviders;

internal sealed class WorkTimeCacheProvider : IDataProvider<WorkTimeCacheModel>
{
    private readonly ICacheManager _cacheManager;

    public WorkTimeCacheProvider(ICacheManager cacheManager)
    {
        _cacheManager = cacheManager;
    }

    public IEnumerable<WorkTimeCacheModel> GetAll() => _cacheManager.WorkTimeCache.GetCache();

    public Task<WorkTimeCacheModel> Find(Dictionary<string, object> args)
    {
        throw new NotImplementedException();
    }
}
