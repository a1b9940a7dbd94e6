/*
 * Creates chat conversations, invites participants and posts messages by writing through the EF
 * context and then updating the conversation and message caches. Reads such as GetConversation and
 * ParticipantExists are served from those caches only. Each write saves before it touches the
 * cache, so the cached copy is built from the saved entity. AddMessage also pushes each new
 * message to every connection of every participant through the SignalR hub. ParticipantInvite
 * depends on this order: it reloads the conversation into the cache before posting its join
 * message, so the invitee is among the recipients.
 */
using Application.Abstractions;
using Application.Core.Container;
using Application.Core.Models;
using Application.Core.Repositories.Chat;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Application.Signalr;
using Domain;
using Domain.Chats;
using Domain.Helpers;
using Microsoft.AspNetCore.SignalR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;

namespace Infrastructure.Managers;

internal sealed class ChatManager : IChatManager
{
    private readonly IAppDbContext _context;
    private readonly ICacheService<ChatConversation, ChatConversationCacheModel> _conversationCache;
    private readonly ICache _userCache;
    private readonly ICacheService<ChatMessage, ChatMessageCacheModel> _messageCache;
    private readonly IHubConnectionService _hub;
    private readonly ErpSystemSettings _erpSystemSettings;
    
    public ChatManager(IAppDbContext context,
        ICacheService<ChatConversation, ChatConversationCacheModel> conversationCache,
        Application.Core.Container.ICache userCache,
        ICacheService<ChatMessage, ChatMessageCacheModel> messageCache,
        IHubConnectionService hub,
        IOptions<ErpSystemSettings> erpSystemSettings)
    {
        _context = context;
        _conversationCache = conversationCache;
        _userCache = userCache;
        _messageCache = messageCache;
        _hub = hub;
        _erpSystemSettings = erpSystemSettings.Value;
    }
    
    public bool ParticipantExists(int conversationId, string participantId)
    {
        // Checks the cached participant list, so the result reflects only what was last loaded
        // into the conversation cache.
        return _conversationCache.Find(conversationId).Participants.Any(participant => participant.UserId == participantId);
    }

    public async Task ParticipantInvite(int conversationId, string participantId)
    {
        if (ParticipantExists(conversationId, participantId))
        {
            // Inviting the same user twice throws instead of adding a duplicate participant row.
            throw new Exception("Participant already invited");
        }
        await _context.ChatConversationParticipants.AddAsync(new ChatConversationParticipant()
        {
            Access = ParticipantAccess.Member,
            ConversationId = conversationId,
            UserId = participantId
        });
        await _context.SaveChangesAsync();
        
        // Reloads only this conversation from the context into the cache.
        await _conversationCache.LoadByCondition(conversation => conversation.Id == conversationId, _context, true);

        // A system message naming the invitee; it sets no UserId, so AddMessage sends it with a
        // null DisplayName.
        var message = new ChatMessage()
        {
            ConversationId = conversationId,
            MessageType = ChatMessageType.System,
            Message = ChatSystemMessages.ParticipantJoined,
            SystemMessageArgument = _userCache.Find(participantId).DisplayName
        };

        await AddMessage(message);
    }
    
    public async Task AddMessage(ChatMessage message)
    {
        // Saved before caching so that values set on save, such as a database-generated Id, appear
        // in the cache model and in the pushed view model.
        await _context.ChatMessages.AddAsync(message);
        await _context.SaveChangesAsync();

        var cacheMessage = message.ToCacheModel();
        _messageCache.AddSafe(cacheMessage);
        // A message without a UserId gets a null DisplayName here, whereas GetConversation shows
        // the product name for such messages.
        var viewModel = new ChatMessageViewModel()
        {
            Id = cacheMessage.Id,
            Message = cacheMessage.Message,
            Time = cacheMessage.Time,
            DisplayName = (!string.IsNullOrWhiteSpace(cacheMessage.UserId)) ? _userCache.Find(cacheMessage.UserId).DisplayName : null,
            MessageType = cacheMessage.MessageType,
            SystemMessageArgument = cacheMessage.SystemMessageArgument
        };
        
        var conversation = _conversationCache.Find(message.ConversationId);
        foreach (var participant in conversation.Participants)
        {
            // Connections are looked up by company id as a string plus user id; each participant,
            // the sender included, gets one messenger_add send covering all of their connections.
            var connectionsIds = _hub.GetConnectionIdsByUserId(conversation.CompanyId.ToString(), participant.UserId).ToList();
            await _hub.Clients.Clients(connectionsIds).SendAsync("messenger_add", viewModel);
        }
    }

    public ChatConversationViewModel GetConversation(int id, bool includeMessages = true)
    {
        var conversation = _conversationCache.Find(id);
        var model = new ChatConversationViewModel()
        {
            Id = conversation.Id,
            Source = conversation.Source,
            Subtitle = conversation.Subtitle,
            CreatedDate = conversation.CreatedDate.ToUnixTimestamp(),
            Title = conversation.Title,
            SubtitleLink = conversation.SubtitleLink,
            PinTitleOwnerName = conversation.PinTitleOwnerName
        };

        // When includeMessages is false, only the header fields are filled and Messages is left as
        // constructed.
        if (!includeMessages)
        {
            return model;
        }
            
        var messages = _messageCache.Where(c => c.ConversationId == id).ToList();

        // Display names are resolved once for the distinct user ids rather than once per message.
        var uniqueParticipants = messages.Select(c => c.UserId).Distinct().ToList();
        var usersFromMessages = _userCache.GetShortUsers(conversation.CompanyId, uniqueParticipants, false, false).Select(c => new { c.Id, c.DisplayName}).ToList();
        
        // A message whose UserId has no match, such as a system message, shows ProductName, or an
        // empty string if that is unset; Day is day.month.year with literal dots.
        model.Messages.AddRange(messages.Select(c => new ChatMessageViewModel()
        {
            Id = c.Id,
            Day = c.CreatedDate.ToString("dd.MM.yyyy"),
            Message = c.Message,
            Time = c.Time,
            DisplayName = usersFromMessages.FirstOrDefault(u => u.Id == c.UserId)?.DisplayName ?? _erpSystemSettings.ProductName ?? "",
            MessageType = c.MessageType,
            SystemMessageArgument = c.SystemMessageArgument
        }));

        return model;
    }

    public async Task<int> CreateConversation(Guid companyId, string userId, ChatConversationSource source, IEnumerable<ChatConversationParticipant> participants, bool allowAnonymous = false,
        string? subtitle = null, string? link = null)
    {
        var creator = _userCache.Find(userId);
        
        // The title starts empty; participants and the creation message are attached through
        // navigation collections, so one SaveChangesAsync stores them together.
        var conversation = new ChatConversation()
        {
            Title = string.Empty,
            CompanyId = companyId,
            Subtitle = subtitle,
            SubtitleLink = link,
            AllowAnonymous = allowAnonymous,
            Source = source
        };

        foreach (var participant in participants)
        {
            conversation.Participants.Add(participant);
        }

        // The creation message carries the creator's display name as its argument.
        var message = new ChatMessage()
        {
            MessageType = ChatMessageType.System,
            Message = ChatSystemMessages.ConversationCreated,
            SystemMessageArgument = creator.DisplayName
        };
        conversation.Messages.Add(message);
            
        await _context.ChatConversations.AddAsync(conversation);
        await _context.SaveChangesAsync();
        
        // conversation.Id is read after saving, used to reload the cache, and returned; unlike
        // AddMessage, no hub notification is sent for the creation message.
        await _conversationCache.LoadByCondition(c => c.Id == conversation.Id, _context, true);

        ChatMessageCacheModel cacheMessage = message.ToCacheModel();
        _messageCache.AddSafe(cacheMessage);
        
        return conversation.Id;
    }
}
