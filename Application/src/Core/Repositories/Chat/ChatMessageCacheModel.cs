/*
 * Cached chat message linked to its conversation through ConversationId, holding author id,
 * status, type, text, a separate SystemMessageArgument string, and Time as text beside
 * CreatedDate.
 */
using System;
using Domain.Chats;

namespace Application.Core.Repositories.Chat;

public class ChatMessageCacheModel
{
	public long Id { get; set; }

	public DateTime CreatedDate { get; set; }

	public string Time { get; set; }

	public string UserId { get; set; }

	public int ConversationId { get; set; }

	public ChatMessageStatus Status { get; set; }

	public ChatMessageType MessageType { get; set; }

	public string Message { get; set; }

	public string SystemMessageArgument { get; set; }
}
