/*
 * Event carrying the newly created FileManager, fixed at construction and exposed read-only.
 */
using Domain.Abstractions;

namespace Domain.Files;

public class FileManagerCreatedEvent : BaseEvent
{
    public FileManager FileManager { get; }

    public FileManagerCreatedEvent(FileManager fileManager)
    {
        FileManager = fileManager;
    }
}
