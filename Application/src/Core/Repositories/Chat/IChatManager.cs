/*
 * Creates a company's conversations with a source and participants, invites participants and
 * checks whether they exist, adds messages, and reads a conversation with or without its messages.
 */
using Domain;
using Domain.Chats;

namespace Application.Core.Repositories.Chat;

public interface IChatManager
{
    Task ParticipantInvite(int conversationId, string participantId);
    bool ParticipantExists(int conversationId, string participantId);
    System.Threading.Tasks.Task AddMessage(ChatMessage message);
    ChatConversationViewModel GetConversation(int id, bool includeMessages = true);
    Task<int> CreateConversation(Guid companyId, string userId, ChatConversationSource source,
        IEnumerable<ChatConversationParticipant> participants, bool allowAnonymous = false, string subtitle = null,
        string link = null);
}
