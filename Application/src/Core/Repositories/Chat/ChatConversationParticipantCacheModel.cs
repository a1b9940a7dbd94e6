/*
 * Cached conversation participant: the user id, a creation date, and the participant's access
 * level.
 */
using System;
using Domain.Chats;

namespace Application.Core.Repositories.Chat;

public class ChatConversationParticipantCacheModel
{
	public string UserId { get; set; }

	public DateTime CreatedDate { get; set; }

	public ParticipantAccess Access { get; set; }
}
