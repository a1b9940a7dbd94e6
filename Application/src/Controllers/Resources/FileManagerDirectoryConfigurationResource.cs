/*
 * Input for a directory configuration tree. Name is required and at most 50 characters when
 * annotation validation runs, Path is optional, and Children nests the same type recursively.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Application.Controllers.Resources;

public class FileManagerDirectoryConfigurationResource
{
    [Required]
    [MaxLength(50)]
    public string Name { get; set; }

    public string Path { get; set; }

    public ICollection<FileManagerDirectoryConfigurationResource> Children { get; set; }

    public FileManagerDirectoryConfigurationResource()
    {
        Children = new List<FileManagerDirectoryConfigurationResource>();
    }
}
