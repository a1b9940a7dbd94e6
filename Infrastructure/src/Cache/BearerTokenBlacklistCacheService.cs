/*
 * Fills a cache of blacklisted bearer tokens from the whole BearerTokenBlacklist table. Each row
 * becomes a small cache model holding only its Id, Token and CreatedDate, keyed by Id.
 */
using System.Linq;
using Application.Abstractions;
using Application.Core.Repositories.Blacklist;
using Application.Core.Solid.Cache;
using Domain;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Cache;

/// <summary>
/// Кэш blacklist'а.
/// </summary>
internal sealed class BearerTokenBlacklistCacheService : CacheService<BearerTokenBlacklist, BearerTokenBlacklistCacheModel>
{
    public BearerTokenBlacklistCacheService(ILogger<BearerTokenBlacklistCacheService> logger) : base(logger)
    {
    }

    protected override string GetCacheName() => "BearerTokenBlacklistCacheService";

    public override IQueryable<BearerTokenBlacklist> GetQueryDomain(IAppDbContext context)
    {
        // No filter is applied, so every blacklist row, old or new, is part of the cache query.
        return context.BearerTokenBlacklist.AsQueryable();
    }

    /// <summary>
    /// Only these three fields are copied into a new model.
    /// </summary>
    protected override BearerTokenBlacklistCacheModel MapToCacheModel(BearerTokenBlacklist domain) => new()
    {
        Id = domain.Id,
        Token = domain.Token,
        CreatedDate = domain.CreatedDate
    };

    protected override object GetCacheKey(BearerTokenBlacklistCacheModel item) => item.Id;
}
