/*
 * Message as displayed: Day and Time as strings, the author's display name in place of a user id,
 * type, text and SystemMessageArgument.
 */
using Domain.Chats;

namespace Application.Core.Repositories.Chat;

public class ChatMessageViewModel
{
	public long Id { get; set; }

	public string Day { get; set; }

	public string Time { get; set; }

	public string DisplayName { get; set; }

	public ChatMessageType MessageType { get; set; }

	public string Message { get; set; }

	public string SystemMessageArgument { get; set; }
}
