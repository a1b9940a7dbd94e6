/*
 * Handles a MediatR command by evicting one entry, named by the command's key, from the in-memory
 * cache.
 */
using MediatR;
using Microsoft.Extensions.Caching.Memory;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.Common.Caching;

public sealed class ClearCacheByKeyCommandHandler(IMemoryCache memoryCache) : IRequestHandler<ClearCacheByKeyCommand>
{
    public Task Handle(ClearCacheByKeyCommand request, CancellationToken cancellationToken)
    {
        // Removing a key that is not cached does nothing.
        memoryCache.Remove(request.Key);
        return Task.CompletedTask;
    }
}
