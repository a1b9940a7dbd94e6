/*
 * Caches chat messages keyed by Id, reading the ChatMessages set with no related data included.
 */
using Application.Abstractions;
using Application.Core.Solid.Cache;
using Application.Core.Repositories.Chat;
using Application.DomainExtensions;
using Domain;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Cache;

internal sealed class ChatMessageCacheService(ILogger<ChatMessageCacheService> logger)
    : CacheService<ChatMessage, ChatMessageCacheModel>(logger)
{
    protected override string GetCacheName() => nameof(ChatMessageCacheService);

    public override IQueryable<ChatMessage> GetQueryDomain(IAppDbContext context) =>
        context.ChatMessages.AsQueryable();

    /// <summary>
    /// The mapping is done by the ToCacheModel extension rather than in this class.
    /// </summary>
    protected override ChatMessageCacheModel MapToCacheModel(ChatMessage domain) => domain.ToCacheModel();

    protected override object GetCacheKey(ChatMessageCacheModel item) => item.Id;
}
