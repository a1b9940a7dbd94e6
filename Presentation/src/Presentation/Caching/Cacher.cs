using Microsoft.Extensions.Caching.Memory;

namespace Presentation.Caching;

/// <summary>
/// Keeps results of expensive queries in memory under a key, for as long as the options say.
/// </summary>
public static class Cacher
{
    private static readonly MemoryCache Cache = new(new MemoryCacheOptions());

    public static async Task<T> GetOrAdd<T>(UserAccessCacheKey key, Func<Task<T>> factory, Func<CacheOptions, CacheOptions> configure)
    {
        var name = key.ToString();
        if (Cache.TryGetValue(name, out T cached))
            return cached;

        var value = await factory();
        var options = configure(new CacheOptions());
        Cache.Set(name, value, new MemoryCacheEntryOptions
        {
            SlidingExpiration = options.Sliding,
            AbsoluteExpiration = options.Absolute
        });
        return value;
    }
}
