/*
 * Message states: New is 0, so unset values read as New.
 */
namespace Domain.Chats;

public enum ChatMessageStatus
{
    New,
    Read
}
