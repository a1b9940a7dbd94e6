/*
 * Holds string constants that name queue categories; the values are readable phrases rather than
 * codes, so any text comparison depends on their exact wording.
 */
namespace Application.Core.BackgroundTasks;

public static class QueueType
{
    public const string CheckErpDataToPost = "Szukanie nowych danych do synchronizacji";
    public const string Synchronization = "Synchronizacja";
    public const string UserSynchronization = "Synchronizacja użytkowników";
    public const string ApplicationExport = "Eksport wniosków";
}
