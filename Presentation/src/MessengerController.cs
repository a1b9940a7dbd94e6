/*
 * Handles chat for the caller's company: reading a conversation, posting a message and creating a
 * conversation, optionally tied to a user application. Conversations are checked against the
 * caller's company in the database before the chat manager uses them. Creating an application
 * conversation reads two caches, then writes the new conversation id back to the application row
 * and reloads that cache entry.
 */
namespace Presentation.Controllers;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Chat;
using Application.Core.Solid.Cache;
using Application.Controllers.Resources;
using Domain;
using Domain.Chats;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

[Authorize]
[Route("api/[controller]")]
public class MessengerController : CoreController
{
    private readonly IChatManager _chatManager;
    private readonly ICacheService<UserApplication, UserApplicationCacheModel> _userApplicationCache;
    private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;
    private readonly IAppDbContext _context;
    public MessengerController(IChatManager chatManager, ICacheService<UserApplication, UserApplicationCacheModel> userApplicationCache, ICacheService<Domain.Application, ApplicationBase> applicationCache, IAppDbContext context)
    {
        _chatManager = chatManager;
        _userApplicationCache = userApplicationCache;
        _applicationCache = applicationCache;
        _context = context;
    }

    [Authorize]
    [HttpGet("conversation/{id}")]
    public IActionResult GetConversation(int id)
    {
        // A conversation of another company and a missing id both give 403.
        if (!_context.ChatConversations.Any(c => c.Id == id && c.CompanyId == GuidCompanyId))
        {
            return Forbid();
        }

        var conversation = _chatManager.GetConversation(id, true);
        return Ok(conversation);
    }

    [Authorize]
    [HttpPost("message")]
    public async Task<IActionResult> AddMessage([FromBody] AddMessageModel model)
    {
        // Validation runs on the raw text, so the 4096 limit also counts spaces that Trim removes
        // later.
        if (!ModelState.IsValid)
        {
            return BadRequest(ModelState);
        }

        var userId = UserId;

        if (!_chatManager.ParticipantExists(model.ConversationId, userId))
        {
            // A conversation of another company is refused; one of the caller's company is joined.
            if (!await _context.ChatConversations.AnyAsync(c => c.Id == model.ConversationId && c.CompanyId == GuidCompanyId))
            {
                return Forbid();
            }

            // The invitation happens before the message is stored, so the sender is a participant
            // by the time AddMessage runs.
            await _chatManager.ParticipantInvite(model.ConversationId, userId);
        }

        // Messages are always stored trimmed, as new plain text from the caller.
        var message = new ChatMessage
        {
            Message = model.Message.Trim(),
            Status = ChatMessageStatus.New,
            ConversationId = model.ConversationId,
            UserId = userId,
            MessageType = ChatMessageType.Text
        };

        await _chatManager.AddMessage(message);

        return Ok();
    }

    [Authorize]
    [HttpPost("conversation")]
    public async Task<IActionResult> CreateConversation([FromBody] CreateConversationResource model)
    {
        var participants = new List<ChatConversationParticipant>();
        string name = null;
        string chatId = null;
        // Without an application id the conversation is a Dialog with no extra participants, no
        // name and no chat id.
        var type = ChatConversationSource.Dialog;

        if (model.ApplicationId.HasValue)
        {
            // The user application comes from the cache, and its ApplicationId leads to the
            // application whose name becomes the conversation name.
            var userApplication = _userApplicationCache.Find(model.ApplicationId.Value);
            var application = _applicationCache.Find(userApplication.ApplicationId);

            type = ChatConversationSource.UserApplication;
            chatId = userApplication.Id.ToString();
            name = application.Name;

            // The application's owner joins as Owner, while the caller is passed to
            // CreateConversation separately.
            participants.Add(new ChatConversationParticipant
            {
                Access = ParticipantAccess.Owner,
                UserId = userApplication.OwnerId
            });
        }

        var conversationId = await _chatManager.CreateConversation(
            GuidCompanyId,
            UserId,
            type,
            participants,
            true,
            name,
            chatId);

        if (model.ApplicationId.HasValue)
        {
            // The row is loaded from the database rather than the cache so that the new
            // conversation id can be saved.
            var application = await _context.UserApplications.FindAsync(model.ApplicationId);
            application.ConversationId = conversationId;
            
            await _context.SaveChangesAsync();

            // update cache again
            await _userApplicationCache.LoadByCondition(x => x.Id == application.Id, _context, true);
        }

        return Ok();
    }
}

/// <summary>
/// Request body for posting a message: Message must be present and at most 4096 characters long,
/// while ConversationId has no validation attribute.
/// </summary>
public class AddMessageModel
{
    [Required]
    [MaxLength(4096)]
    public string Message { get; set; }
    public int ConversationId { get; set; }
}
