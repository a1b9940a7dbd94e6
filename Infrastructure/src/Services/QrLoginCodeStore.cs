/*
 * Keeps QR login entries in the memory cache under a prefixed key that expires at a fixed time
 * after storing, and removes each entry when it is consumed.
 */
using Application.Abstractions;
using Microsoft.Extensions.Caching.Memory;

namespace Infrastructure.Services;

internal sealed class QrLoginCodeStore : IQrLoginCodeStore
{
    private readonly IMemoryCache _cache;
    private readonly Lock _sync = new();

    public QrLoginCodeStore(IMemoryCache cache)
    {
        _cache = cache;
    }

    public void Store(string code, QrLoginCodeEntry entry, TimeSpan ttl)
    {
        var key = CacheKey(code);
        _cache.Set(key, entry, new MemoryCacheEntryOptions
        {
            AbsoluteExpirationRelativeToNow = ttl
        });
    }

    public bool TryConsume(string code, out QrLoginCodeEntry? entry)
    {
        // The lock makes the lookup and the removal one step, so two concurrent calls with the
        // same code can't both receive the entry.
        lock (_sync)
        {
            var key = CacheKey(code);

            if (_cache.TryGetValue(key, out QrLoginCodeEntry? found) && found is not null)
            {
                _cache.Remove(key);
                entry = found;
                return true;
            }
        }

        entry = null;
        return false;
    }

    private static string CacheKey(string code) => $"qr-login:{code}";
}
