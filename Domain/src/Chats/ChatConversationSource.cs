/*
 * Conversation sources: Dialog is 0, which is also default(T).
 */
namespace Domain.Chats;

public enum ChatConversationSource
{
    Dialog,
    UserApplication
}
