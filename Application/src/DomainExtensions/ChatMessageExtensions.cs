/*
 * Maps a stored chat message to its cache model, copying identifiers, content and status and
 * adding a display time taken from the creation date as 24-hour hours and minutes, such as 14:05.
 */
using Application.Core.Repositories.Chat;
using Domain;

namespace Application.DomainExtensions;

public static class ChatMessageExtensions
{
    public static ChatMessageCacheModel ToCacheModel(this ChatMessage message)
        => new()
        {
            Id = message.Id,
            Message = message.Message,
            Status = message.Status,
            Time = message.CreatedDate.ToString("HH:mm"),
            ConversationId = message.ConversationId,

            CreatedDate = message.CreatedDate,
            MessageType = message.MessageType,

            UserId = message.UserId,
            SystemMessageArgument = message.SystemMessageArgument,
        };

}
