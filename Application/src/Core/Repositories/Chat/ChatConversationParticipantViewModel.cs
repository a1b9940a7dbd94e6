/*
 * Participant as sent out for display: user id, display name, creation time as UnixTimestamp, and
 * access level.
 */
using Domain.Chats;
using Domain.Common;

namespace Application.Core.Repositories.Chat;

public class ChatConversationParticipantViewModel
{
	public string UserId { get; set; }

	public string DisplayName { get; set; }

	public UnixTimestamp CreatedDate { get; set; }

	public ParticipantAccess Access { get; set; }
}
