/*
 * Fixed chat system message texts for a created conversation and a joined participant.
 */
namespace Application.Core.Models;

public static class ChatSystemMessages
{
    /// <summary>
    /// These are mutable static fields rather than constants, so any code can reassign them for the
    /// whole process.
    /// </summary>
    public static string ConversationCreated = "Rozpoczęcie rozmowy";
    public static string ParticipantJoined = "Uczestnik dołączył do rozmowy";
}
