/*
 * Caches chat conversations together with their participants, keyed by conversation Id.
 * GetQueryDomain includes Participants so that MapToCacheModel, which copies each participant's
 * access, creation date and user id into a list of its own, reads loaded rows. The remaining
 * conversation fields are copied one to one.
 */
using Application.Abstractions;
using Application.Core.Solid.Cache;
using Application.Core.Repositories.Chat;
using Domain.Chats;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Cache;

internal sealed class ChatConversationCacheService(ILogger<ChatConversationCacheService> logger)
    : CacheService<ChatConversation, ChatConversationCacheModel>(logger)
{
    protected override string GetCacheName() => nameof(ChatConversationCacheService);

    public override IQueryable<ChatConversation> GetQueryDomain(IAppDbContext context) =>
        context.ChatConversations
            .Include(c => c.Participants)
            .AsQueryable();

    /// <summary>
    /// Dropping the Include in GetQueryDomain would leave Participants unloaded, so the cached list
    /// would not reflect the conversation's real participants.
    /// </summary>
    protected override ChatConversationCacheModel MapToCacheModel(ChatConversation domain) =>
        new()
        {
            Id = domain.Id,
            Participants = domain.Participants.Select(c => new ChatConversationParticipantCacheModel
            {
                Access = c.Access,
                CreatedDate = c.CreatedDate,
                UserId = c.UserId
            }).ToList(),
            Subtitle = domain.Subtitle,
            Title = domain.Title,
            PinTitleOwnerName = domain.PinTitleOwnerName,
            AllowAnonymous = domain.AllowAnonymous,
            CreatedDate = domain.CreatedDate,
            SubtitleLink = domain.SubtitleLink,
            Source = domain.Source,
            CompanyId = domain.CompanyId
        };

    protected override object GetCacheKey(ChatConversationCacheModel item) => item.Id;
}
