/*
 * Links a user to a chat conversation through id and navigation pairs, recording the access level
 * and creation time.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain.Chats;

public class ChatConversationParticipant
{
    [Required]
    public string UserId { get; set; }
    public ApplicationUser? User { get; set; }

    public int ConversationId { get; set; }
    public ChatConversation? Conversation { get; set; }

    public ParticipantAccess Access { get; set; }
    /// <summary>
    /// Set from local server time, not UTC.
    /// </summary>
    public DateTime CreatedDate { get; set; } = DateTime.Now;
}
