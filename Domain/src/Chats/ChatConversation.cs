/*
 * A company's chat conversation, with a title, an optional subtitle and link, participants,
 * messages and a source. CreatedDate defaults to the local time at which the object is
 * constructed.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain.Chats;

public class ChatConversation
{
    public int Id { get; set; }

    [MaxLength(255)]
    public required string Title { get; set; }

    [MaxLength(255)]
    public string? Subtitle { get; set; }
    public string? SubtitleLink { get; set; }
    public bool PinTitleOwnerName { get; set; }
    public bool AllowAnonymous { get; set; }

    public DateTime CreatedDate { get; set; } = DateTime.Now;

    public ICollection<ChatConversationParticipant> Participants { get; set; } = [];
    public ICollection<ChatMessage> Messages { get; set; } = [];
    public Guid CompanyId { get; set; }
    public Company? Company { get; set; }
    public ChatConversationSource Source { get; set; }
}
