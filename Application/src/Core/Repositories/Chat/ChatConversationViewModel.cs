/*
 * Display form of a chat conversation: compared with ChatConversationCacheModel it uses
 * UnixTimestamp dates and view-model participants and messages, and it drops AllowAnonymous and
 * CompanyId.
 */
using System.Collections.Generic;
using Domain.Chats;
using Domain.Common;

namespace Application.Core.Repositories.Chat;

public class ChatConversationViewModel
{
    public int Id { get; set; }
    public string Title { get; set; }


    public string Subtitle { get; set; }

	public string SubtitleLink { get; set; }

	public bool PinTitleOwnerName { get; set; }

	public UnixTimestamp CreatedDate { get; set; }

	public ChatConversationSource Source { get; set; }

	public List<ChatConversationParticipantViewModel> Participants { get; set; }

	public List<ChatMessageViewModel> Messages { get; set; }

	/// <summary>
	/// Both lists start empty so mapping code can append participants and messages directly.
	/// </summary>
	public ChatConversationViewModel()
	{
		Messages = new List<ChatMessageViewModel>();
		Participants = new List<ChatConversationParticipantViewModel>();
	}
}
