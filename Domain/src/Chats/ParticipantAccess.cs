/*
 * Participant roles in declaration order: Member 0, Admin 1, Owner 2.
 */
namespace Domain.Chats;

public enum ParticipantAccess
{
    Member,
    Admin,
    Owner
}
