/*
 * Two contexts take part. The injected tracking context is the one every CompleteAsync and
 * SaveChangesAsync saves. The second, a no-tracking context, is made through the factory on the
 * first use of AsNoTracking and reused after that.
 */
using Application.Abstractions;
using Application.Core.Solid.Cache;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Wrappers;

/// <summary>
/// Saves the scope's context, then reloads the named caches: the entry with the given id, or the
/// entries modified since the given date.
/// </summary>
public sealed class UnitOfWork(IAppDbContext context, ICacheManager cacheManager, IAppDbContextFactory contextFactory) : IUnitOfWork
{
    private IAppDbContext? _noTracking;

    public IAppDbContext AsNoTracking => _noTracking ??= CreateNoTracking();

    public Task CompleteAsync(CancellationToken cancellationToken = default) => context.SaveChangesAsync(cancellationToken);

    public async Task CompleteAsync<T>(T id, CacheType cache)
    {
        // The save comes first so the reload reads the rows just written. If the save throws, the
        // cache is not reloaded.
        await context.SaveChangesAsync();
        await cacheManager.ReloadCache(context, id, cache);
    }

    /// <summary>
    /// With no token argument, this save and reload cannot be cancelled.
    /// </summary>
    public Task CompleteAsync(DateTime modifiedDate, params CacheType[] cachesToReload) =>
        CompleteAsync(modifiedDate, CancellationToken.None, cachesToReload);

    public async Task CompleteAsync(DateTime modifiedDate, CancellationToken cancellationToken, params CacheType[] cachesToReload)
    {
        await context.SaveChangesAsync(cancellationToken);
        await cacheManager.ReloadCache(context, modifiedDate, cachesToReload);
    }

    public Task SaveChangesAsync(CancellationToken cancellationToken = default) => context.SaveChangesAsync(cancellationToken);

    private IAppDbContext CreateNoTracking()
    {
        // This is a separate instance from the factory, so its queries do not see unsaved changes
        // held by the tracking context.
        var noTracking = contextFactory.CreateDbContext();
        noTracking.ChangeTracker.QueryTrackingBehavior = QueryTrackingBehavior.NoTracking;
        return noTracking;
    }
}
