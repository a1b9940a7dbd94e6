/*
 * Keeps one in-memory list of cache models per subclass, stored in a private MemoryCache under
 * GetCacheName and guarded by a single ReaderWriterLockSlim. Load replaces the whole list from the
 * query given by GetQueryDomain, and LoadByCondition replaces only the entries whose keys it
 * reloads. CacheQueryType picks how rows become cache models: either MapToCacheModel over
 * untracked entities, or the GetQuerySelectOnly projection. Readers get copies or filtered
 * snapshots taken under the read lock. Add and remove methods take the write lock, release it, and
 * only then raise CacheUpdated or CacheRemoved.
 */
using System.Data;
using System.Linq.Expressions;
using Domain.Helpers;
using Microsoft.Extensions.Caching.Memory;
using Application.Abstractions;
using Application.Core.Exceptions;
using Domain.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Diagnostics;

namespace Application.Core.Solid.Cache;

/// <summary>
/// Subclasses must supply the name, key and domain query. Only one of GetQuerySelectOnly or
/// MapToCacheModel has to be overridden, matching CacheQueryType, since the base versions throw.
/// </summary>
public abstract class CacheService<TDomain, TCache>(
    ILogger<CacheService<TDomain, TCache>> logger) : ICacheService<TDomain, TCache>, ICacheMain
where TDomain : class
{
    protected readonly ILogger<CacheService<TDomain, TCache>> Logger = logger;
    /// <summary>
    /// IncludeAll maps entities through MapToCacheModel and SelectQuery uses GetQuerySelectOnly.
    /// With None, Load stores an empty list and LoadByCondition does nothing; any other value
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    protected CacheQueryType CacheQueryType;

    /// <summary>
    /// The list inside _cache is changed in place, so every use of UnsafeCache must hold this lock.
    /// </summary>
    private readonly ReaderWriterLockSlim _memoryCacheLock = new();
    private readonly MemoryCache _cache = new(new MemoryCacheOptions());

    protected abstract string GetCacheName();
    /// <summary>
    /// Keys are matched with object.Equals on boxed values, so a cached int key 5 never matches a
    /// lookup with long 5.
    /// </summary>
    protected abstract object GetCacheKey(TCache item);
    public abstract IQueryable<TDomain> GetQueryDomain(IAppDbContext context);
    protected virtual IQueryable<TCache> GetQuerySelectOnly(IQueryable<TDomain> query)
        => throw new NotImplementedException();

    protected virtual TCache MapToCacheModel(TDomain domain)
        => throw new NotImplementedException();
    public virtual void UpdateEntity(TCache cacheModel, IAppDbContext context)
        => throw new NotImplementedException();
    public virtual void UpdateEntityRange(IEnumerable<TCache> cacheModels, IAppDbContext context)
        => throw new NotImplementedException();
    public virtual void DeleteEntity(TCache cacheModel, IAppDbContext context)
        => throw new NotImplementedException();
    public virtual void DeleteEntityRange(IEnumerable<TCache> cacheModels, IAppDbContext context)
        => throw new NotImplementedException();
    public virtual Task RemoveDeleted()
        => Task.CompletedTask;
    /// <summary>
    /// Returning false makes Load exit early, leaving Loaded unset and raising no CacheLoaded.
    /// </summary>
    protected virtual bool CanLoad()
        => true;

    /// <summary>
    /// Only Load sets this, and nothing resets it.
    /// </summary>
    public bool Loaded { get; private set; }
    public event CacheServiceLoadedHandler? CacheLoaded;
    public event CacheServiceUpdateHandler? CacheUpdated;
    public event CacheServiceUpdateHandler? CacheRemoved;

    /// <summary>
    /// On mapping model user could modify certain properties.
    /// </summary>
    public event CacheServiceAfterMapAction<TCache>? AfterMap;

    /// <summary>
    /// WARNING: RUNS ON UNSAFE LIST
    /// </summary>
    /// <param name="condition"></param>
    /// <returns></returns>
    public IEnumerable<TCache> Where(Func<TCache, bool> condition)
    {
        _memoryCacheLock.EnterReadLock();
        try
        {
            // The filtered result is materialized while the read lock is held, so callers get a
            // snapshot.
            return OrderBy(UnsafeCache.Where(condition)).ToList();
        }
        finally
        {
            _memoryCacheLock.ExitReadLock();
        }
    }

    protected virtual IEnumerable<TCache> OrderBy(IEnumerable<TCache> list)
        => list;

    /// <summary>
    /// DON'T OVERRIDE IF YOU DON'T NEED TO
    /// </summary>
    /// <param name="items"></param>
    protected virtual Task NotifySignalRListeners(List<TCache> items)
        => Task.CompletedTask;
    /// <summary>
    /// Each cached key is unboxed to T, so T must equal the key's runtime type or the cast throws
    /// InvalidCastException.
    /// </summary>
    protected void UpdateRange<T>(ICollection<T> keysToRemove, List<TCache> itemsToAdd)
    {
        _memoryCacheLock.EnterWriteLock();
        try
        {
            UnsafeCache.RemoveAll(c => keysToRemove.Contains((T)GetCacheKey(c)));
            UnsafeCache.AddRange(itemsToAdd);
        }
        finally
        {
            _memoryCacheLock.ExitWriteLock();
        }

        // Handlers run after the lock is released and receive every requested key, including keys
        // that were not cached.
        CacheUpdated?.Invoke(keysToRemove.Cast<object>().ToList());
    }


    public async Task RemoveFromCacheRange<T>(ICollection<T> keys, bool notifyListeners = true)
    {
        // An empty key set returns at once, without notifying listeners or raising CacheRemoved.
        if (keys.Count == 0)
        {
            return;
        }

        if (notifyListeners)
        {
            // Listeners see the items while they are still cached; the snapshot comes from
            // GetCache under its own read lock.
            var list = GetCache().Where(item => keys.Contains((T)GetCacheKey(item))).ToList();
            await NotifySignalRListeners(list);
        }

        _memoryCacheLock.EnterWriteLock();
        try
        {
            UnsafeCache.RemoveAll(c => keys.Contains((T)GetCacheKey(c)));
        }
        finally
        {
            _memoryCacheLock.ExitWriteLock();
        }

        CacheRemoved?.Invoke(keys.Cast<object>().ToList());
    }

    public async Task RemoveFromCache<T>(T key, bool notifyListeners = true)
    {
        if (notifyListeners)
        {
            var list = GetCache().Where(item => GetCacheKey(item).Equals(key)).ToList();
            await NotifySignalRListeners(list);
        }

        _memoryCacheLock.EnterWriteLock();
        try
        {
            UnsafeCache.RemoveAll(c => GetCacheKey(c).Equals(key));
        }
        finally
        {
            _memoryCacheLock.ExitWriteLock();
        }

        CacheRemoved?.Invoke([key]);
    }

    /// <summary>
    /// Duplicate keys are not checked, so adding an item whose key is already cached leaves two
    /// entries, and Find returns the earlier one.
    /// </summary>
    public void AddSafeRange(ICollection<TCache> items)
    {
        _memoryCacheLock.EnterWriteLock();
        try
        {
            UnsafeCache.AddRange(items);
        }
        finally
        {
            _memoryCacheLock.ExitWriteLock();
        }

        CacheUpdated?.Invoke(items.Select(GetCacheKey).ToList());
    }

    public void AddSafe(TCache item)
    {
        _memoryCacheLock.EnterWriteLock();
        try
        {
            UnsafeCache.Add(item);
        }
        finally
        {
            _memoryCacheLock.ExitWriteLock();
        }

        CacheUpdated?.Invoke([GetCacheKey(item)]);
    }
    /// <summary>
    /// Replaces the stored list object as a whole, so lists obtained earlier through UnsafeCache
    /// are no longer the cached one.
    /// </summary>
    private void SaveThreadSafe(List<TCache> list)
    {
        _memoryCacheLock.EnterWriteLock();
        try
        {
            _cache.Set(GetCacheName(), list);
        }
        finally
        {
            _memoryCacheLock.ExitWriteLock();
        }
    }
    /// <summary>
    /// Returns the live list, not a copy, creating and storing an empty one when the entry is
    /// missing; callers must already hold the lock.
    /// </summary>
    private List<TCache> UnsafeCache
    {
        get
        {
            if (_cache.Get<List<TCache>>(GetCacheName()) is not { } cachedList)
            {
                cachedList = [];
                _cache.Set(GetCacheName(), cachedList);
            }

            return cachedList;
        }
    }

    // Use when you wana do multiple ops on a cache, for safety
    public void StartReadLock()
    {
        _memoryCacheLock.EnterReadLock();
    }
    public void ExitReadLock()
    {
        _memoryCacheLock.ExitReadLock();
    }
    /// <summary>
    /// The filter gets the live list, which is only protected until the filter returns, so it
    /// should return new lists rather than that one.
    /// </summary>
    public List<TDest> GetCache<TDest>(Func<List<TCache>, List<TDest>> filter)
    {
        _memoryCacheLock.EnterReadLock();
        try
        {
            return filter(UnsafeCache);
        }
        finally
        {
            _memoryCacheLock.ExitReadLock();
        }
    }
    public List<TCache> GetCache()
    {
        _memoryCacheLock.EnterReadLock();
        try
        {
            // Returns a copy taken under the read lock, so concurrent writers cannot change it
            // while the caller enumerates it.
            return UnsafeCache.ToList();
        }
        finally
        {
            _memoryCacheLock.ExitReadLock();
        }
    }

    /// <summary>
    /// Lookup is a linear scan that returns the first matching key. A null key throws
    /// NoNullAllowedException, and no match throws CacheItemNotFoundException.
    /// </summary>
    public TCache Find<TKey>(TKey key)
    {
        if (key is null)
        {
            throw new NoNullAllowedException("Cache key  is null");
        }
        _memoryCacheLock.EnterReadLock();
        try
        {
            return (UnsafeCache.FirstOrDefault(c => GetCacheKey(c).Equals(key))
                    ?? throw new CacheItemNotFoundException<TKey>(key))!;

        }
        finally
        {
            _memoryCacheLock.ExitReadLock();
        }
    }

    public async Task LoadByCondition(Expression<Func<TDomain, bool>> condition,
        Predicate<TCache>? cacheRemovePredicate, IAppDbContext context, bool notifyListeners = true, CancellationToken cancellationToken = default)
    {
        await LoadByConditionAsync(condition, context, notifyListeners, cacheRemovePredicate, cancellationToken);
    }

    public async Task LoadByCondition(Expression<Func<TDomain, bool>> condition, IAppDbContext context,
        bool notifyListeners = true, CancellationToken cancellationToken = default)
    {
        await LoadByConditionAsync(condition, context, notifyListeners, null, cancellationToken);
    }
    /// <summary>
    /// The database query runs before any lock is taken. For example, with cached keys 1, 2 and 3,
    /// a load returning 2 and 4, and a predicate matching key 1, the list ends as 3, 2, 4.
    /// </summary>
    private async Task LoadByConditionAsync(Expression<Func<TDomain, bool>> condition, IAppDbContext context,
        bool notifyListeners = true, Predicate<TCache>? cacheRemovePredicate = null, CancellationToken cancellationToken = default)
    {
        IQueryable<TDomain> query;
        switch (CacheQueryType)
        {
            case CacheQueryType.IncludeAll:
            case CacheQueryType.SelectQuery:
                query = GetQueryDomain(context);
                query = query.Where(condition);
                List<TCache> items = await GetCacheModelObjects(query, cancellationToken);

                // Keys are computed outside the lock and reused both for removal and for the
                // CacheUpdated payload.
                var keys = items.Select(GetCacheKey).ToList();

                _memoryCacheLock.EnterWriteLock();
                try
                {
                    var list = UnsafeCache;
                    list.RemoveAll(c => keys.Contains(GetCacheKey(c)));
                    if (cacheRemovePredicate != null)
                    {
                        list.RemoveAll(cacheRemovePredicate);
                    }
                    list.AddRange(items);
                }
                catch (Exception e)
                {
                    // Errors inside the lock are logged, not rethrown; CacheUpdated still fires
                    // and listeners are still notified with the loaded items.
                    Logger.LogError($"Cache error: {e} [{GetCacheName()}]");
                }
                finally
                {
                    _memoryCacheLock.ExitWriteLock();
                }
                CacheUpdated?.Invoke(keys);

                if (notifyListeners)
                {
                    await NotifySignalRListeners(items);
                }
                break;
            case CacheQueryType.None:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Updates entity in the cache.
    /// </summary>
    /// <param name="cache"></param>
    public virtual void LoadFromModel(TCache cache)
    {
        // Removes every entry with this key, then appends the new model, so the item moves to the
        // end of the list. No event is raised.
        var key = GetCacheKey(cache);
        _memoryCacheLock.EnterWriteLock();

        UnsafeCache.RemoveAll(x => GetCacheKey(x).Equals(key));
        UnsafeCache.Add(cache);

        _memoryCacheLock.ExitWriteLock();
    }
    /// <summary>
    /// Unlike LoadByCondition, this discards the whole list and notifies listeners only when asked,
    /// since notifyListeners defaults to false.
    /// </summary>
    public async Task Load(IAppDbContext context, bool notifyListeners = false)
    {
        if (!CanLoad())
        {
            return;
        }
        var watch = new Stopwatch();
        watch.Start();

        List<TCache> list;
        switch (CacheQueryType)
        {
            case CacheQueryType.IncludeAll:
            case CacheQueryType.SelectQuery:
                var query = GetQueryDomain(context);
                list = await GetCacheModelObjects(query);
                SaveThreadSafe(list);

                if (notifyListeners)
                {
                    await NotifySignalRListeners(list);
                }
                break;
            case CacheQueryType.None:
                // With None, the cache is reset to an empty list and still counts as loaded.
                SaveThreadSafe([]);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        Loaded = true;
        CacheLoaded?.Invoke();

        // Elapsed time covers the query, the mapping, saving and listener notification.
        var time = watch.ElapsedMilliseconds.MillisecondsToTime();
        Logger.LogInformation($"Cache loaded ({time}) [{GetCacheName()}]");
    }

    /// <summary>
    /// Maps or projects the query into cache models. AfterMap handlers get the finished list before
    /// it is stored, so they can change its items.
    /// </summary>
    private async Task<List<TCache>> GetCacheModelObjects(IQueryable<TDomain> query, CancellationToken cancellationToken = default)
    {
        try
        {
            List<TCache> cache;
            switch (CacheQueryType)
            {
                case CacheQueryType.IncludeAll:
                    // The entities are only mapped into cache models, not saved back, so change
                    // tracking is switched off for this query.
                    query = query.AsNoTracking();
                    cache = await query.AsAsyncEnumerable().Select(MapToCacheModel).ToListAsync(cancellationToken);
                    break;
                case CacheQueryType.SelectQuery:
                    cache = await GetQuerySelectOnly(query).ToListAsync(cancellationToken);
                    break;
                // None never reaches here, because both callers handle it before calling.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            AfterMap?.Invoke(cache);
            return cache;
        }
        catch (Exception e)
        {
            // The exception is written to the console and rethrown unchanged, so callers still see
            // the original failure.
            Console.WriteLine(e);
            throw;
        }
    }
}

/// <summary>
/// An exception with a fixed message and no inner exception.
/// </summary>
public class InvalidDataProviderArguments() : Exception("Invalid Data Provider arguments.");
