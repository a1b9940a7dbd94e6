/*
 * Message kinds: Text is 0, so unset values read as Text.
 */
namespace Domain.Chats;

public enum ChatMessageType
{
    Text,
    System
}
