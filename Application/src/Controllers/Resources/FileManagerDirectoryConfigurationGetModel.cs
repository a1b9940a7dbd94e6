/*
 * Read model of a directory configuration: id, name and children that carry only their ids rather
 * than nested subtrees.
 */
using System.Collections.Generic;

namespace Application.Controllers.Resources;

public class FileManagerDirectoryConfigurationResourceGetModel
{
    public int Id { get; set; }

    public string Name { get; set; }

    public ICollection<FileManagerDirectoryConfigurationResourceChildGetModel> Children { get; set; }

    /// <summary>
    /// Children starts empty, so a configuration without children serializes as an empty list.
    /// </summary>
    public FileManagerDirectoryConfigurationResourceGetModel()
    {
        Children = new List<FileManagerDirectoryConfigurationResourceChildGetModel>();
    }
}

public class FileManagerDirectoryConfigurationResourceChildGetModel
{
    public int Id { get; set; }
}
