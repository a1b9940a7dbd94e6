using Application.CaApplication.Common.Interfaces;
using MediatR;
using Microsoft.Extensions.Caching.Memory;

namespace Application.CaApplication.Common.Behaviours;

/// <summary>
/// Answers an <see cref="ICachedQuery"/> from the memory cache under its key, and stores the
/// handler's answer there when the key is not yet cached.
/// </summary>
public class CachingBehaviour<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse> where TRequest : notnull
{
    private readonly IMemoryCache _cache;

    public CachingBehaviour(IMemoryCache cache)
    {
        _cache = cache;
    }

    public async Task<TResponse> Handle(TRequest request, RequestHandlerDelegate<TResponse> next, CancellationToken cancellationToken)
    {
        if (request is not ICachedQuery cachedQuery)
            return await next();

        if (_cache.TryGetValue(cachedQuery.Key, out TResponse cached))
            return cached;

        var response = await next();
        _cache.Set(cachedQuery.Key, response, cachedQuery.Options);
        return response;
    }
}
