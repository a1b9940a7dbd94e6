/*
 * Event carrying a deleted directory's configuration, which is set once through the constructor
 * and is read-only afterwards.
 */
using Domain.Abstractions;

namespace Domain.FileManagerDirectory;

public class FileManagerDirectoryDeleted : BaseEvent
{
    public FileManagerDirectoryConfiguration DirectoryConfiguration { get; }

    public FileManagerDirectoryDeleted(FileManagerDirectoryConfiguration directoryConfiguration)
    {
        DirectoryConfiguration = directoryConfiguration;
    }
}
