/*
 * Cached chat conversation for one company, holding its participants and messages in full, with
 * DateTime dates; ChatConversationViewModel carries the display form.
 */
using System;
using System.Collections.Generic;
using Domain.Chats;
using Domain.Common;

namespace Application.Core.Repositories.Chat;

public class ChatConversationCacheModel
{
    public int Id { get; set; }
    public string Title { get; set; }
    public string Subtitle { get; set; }
    public string SubtitleLink { get; set; }
    public bool PinTitleOwnerName { get; set; }
    public bool AllowAnonymous { get; set; }
    public DateTime CreatedDate { get; set; }
    public System.Guid CompanyId { get; set; }
    public ChatConversationSource Source { get; set; }
    public List<ChatConversationParticipantCacheModel> Participants { get; set; }

    public List<ChatMessageCacheModel> Messages { get; set; }

    /// <summary>
    /// Both lists start empty so messages and participants can be appended right away, though the
    /// public setters can still replace them with null.
    /// </summary>
    public ChatConversationCacheModel()
	{
		Messages = new List<ChatMessageCacheModel>();
		Participants = new List<ChatConversationParticipantCacheModel>();
	}
}
