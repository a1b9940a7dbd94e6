/*
 * Keeps one List<T> inside a private MemoryCache under the name from GetCacheName. Subclasses
 * supply that name and a key extractor, GetKey. Lookups take MemoryCacheLock for reading, while
 * Add and Remove take it for writing. FindUnsafe takes no lock, so it is only for callers already
 * holding MemoryCacheLock.
 */
using System.Collections.Generic;
using System.Threading;
using Application.Core.Exceptions;
using Microsoft.Extensions.Caching.Memory;

namespace Application.Core.Container;

public abstract class LocalCache<T>
{
    private readonly MemoryCache _cache = new MemoryCache(new MemoryCacheOptions());
    protected readonly ReaderWriterLockSlim MemoryCacheLock = new ReaderWriterLockSlim();

    protected LocalCache()
    {
        // GetCacheName runs here, during base construction, so an override must not rely on fields
        // set in the derived constructor.
        InitializeCache();
    }

    protected List<T> GetCache()
    {
        return _cache.Get<List<T>>(GetCacheName());
    }

    public bool Contains<TKey>(TKey key)
    {
        MemoryCacheLock.EnterReadLock();
        try
        {
            // The cast unboxes GetKey's result, so TKey must be the exact key type. A boxed int
            // with TKey long throws InvalidCastException.
            return _cache.Get<List<T>>(GetCacheName()).Any(c => ((TKey)GetKey(c)).Equals(key));
        }
        finally
        {
            MemoryCacheLock.ExitReadLock();
        }
    }

    protected T Find<TKey>(TKey key)
    {
        MemoryCacheLock.EnterReadLock();
        try
        {
            return FindUnsafe(key);
        }
        finally { MemoryCacheLock.ExitReadLock(); }
    }

    public void Remove<TKey>(TKey key)
    {
        MemoryCacheLock.EnterWriteLock();
        try
        {
            var cache = GetCache();
            cache.RemoveAll(c => ((TKey)GetKey(c)).Equals(key));
        }
        finally { MemoryCacheLock.ExitWriteLock(); }
    }

    protected T FindUnsafe<TKey>(TKey key)
    {
        var item = GetCache().FirstOrDefault(c => ((TKey)GetKey(c)).Equals(key));

        // No match throws CacheItemNotFoundException instead of returning null.
        if (item == null)
            throw new CacheItemNotFoundException<TKey>(key);

        return item;
    }

    private void InitializeCache()
    {
        MemoryCacheLock.EnterWriteLock();
        try
        {
            _cache.Set(GetCacheName(), new List<T>());
        }
        finally { MemoryCacheLock.ExitWriteLock(); }
    }

    protected void Add(T item)
    {
        MemoryCacheLock.EnterWriteLock();
        try
        {
            GetCache().Add(item);
        }
        finally { MemoryCacheLock.ExitWriteLock(); }
    }

    protected abstract string GetCacheName();
    protected abstract object GetKey(T item);
}
