/*
 * Declares a cache that holds TCache models built from TDomain entities, read from an
 * IAppDbContext. Consumers observe it through load, update and removal events. Reads are bracketed
 * by StartReadLock and ExitReadLock, which callers must pair themselves. Loading can be narrowed
 * by an expression over TDomain, and an optional predicate picks cached entries to drop.
 */
using System.Linq.Expressions;
using Application.Abstractions;

namespace Application.Core.Solid.Cache;

public interface ICacheService<TDomain, TCache> : ICacheMain
{
    bool Loaded { get; }

    event CacheServiceLoadedHandler CacheLoaded;
    event CacheServiceUpdateHandler CacheUpdated;
    event CacheServiceUpdateHandler CacheRemoved;

    void StartReadLock();
    void ExitReadLock();
    IEnumerable<TCache> Where(Func<TCache, bool> condition);
    Task LoadByCondition(Expression<Func<TDomain, bool>> condition, IAppDbContext context, bool notifyListeners = true, CancellationToken cancellationToken = default(CancellationToken));
    Task LoadByCondition(Expression<Func<TDomain, bool>> condition, Predicate<TCache> cacheRemovePredicate, IAppDbContext context, bool notifyListeners = true, CancellationToken cancellationToken = default(CancellationToken));
    void LoadFromModel(TCache cache);
    /// <summary>
    /// Removal accepts keys of any type, and notifyListeners defaults to true here. Load on
    /// ICacheMain defaults it to false.
    /// </summary>
    Task RemoveFromCacheRange<T>(ICollection<T> keys, bool notifyListeners = true);
    Task RemoveFromCache<T>(T key, bool notifyListeners = true);
    List<TCache> GetCache();
    List<TDest> GetCache<TDest>(Func<List<TCache>, List<TDest>> filter);
    TCache Find<TKey>(TKey key);

    void AddSafe(TCache item);
    void AddSafeRange(ICollection<TCache> items);
    void UpdateEntity(TCache cacheModel, IAppDbContext context);
    void UpdateEntityRange(IEnumerable<TCache> cacheModels, IAppDbContext context);
    void DeleteEntity(TCache cache, IAppDbContext context);
    void DeleteEntityRange(IEnumerable<TCache> cacheModels, IAppDbContext context);
    Task RemoveDeleted();
    IQueryable<TDomain> GetQueryDomain(IAppDbContext context);
}
