/*
 * Contract for queries that carry their own memory-cache key and cache entry options.
 */
namespace Application.CaApplication.Common.Interfaces;

public interface ICachedQuery
{
    string Key { get; }
    Microsoft.Extensions.Caching.Memory.MemoryCacheEntryOptions Options { get; }
}
