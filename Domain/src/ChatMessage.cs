/*
 * Represents one message in a chat conversation, with an optional sending user, the conversation
 * it belongs to, its status and type, and its text.
 */
using Domain.Chats;
using System.ComponentModel.DataAnnotations;

namespace Domain;

public class ChatMessage
{
    public long Id { get; set; }
    public string? UserId { get; set; }
    public ApplicationUser? User { get; set; }

    public int ConversationId { get; set; }
    public ChatConversation Conversation { get; set; }

    public ChatMessageStatus Status { get; set; }
    public ChatMessageType MessageType { get; set; }

    /// <summary>
    /// Text is limited to 4096 characters.
    /// </summary>
    [MaxLength(4096)]
    public string Message { get; set; }

    [MaxLength(4096)]
    public string? SystemMessageArgument { get; set; }

    /// <summary>
    /// Set to local time, not UTC, when the object is created.
    /// </summary>
    public DateTime CreatedDate { get; set; } = DateTime.Now;
}
