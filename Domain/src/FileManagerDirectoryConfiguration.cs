/*
 * Company-scoped directory tree node with a required name of at most 50 characters and an optional
 * parent by ParentId, where a null ParentId marks a top-level directory.
 */
using System.ComponentModel.DataAnnotations;
using Domain.Abstractions;

namespace Domain;

public class FileManagerDirectoryConfiguration : BaseAuditableEntity
{
    public bool Deleted { get; set; }

    public Guid CompanyId { get; set; }
    public Company Company { get; set; }

    public int? ParentId { get; set; }
    public FileManagerDirectoryConfiguration? Parent { get; set; }

    [MaxLength(50)] [Required] public string Name { get; set; }

    public ICollection<FileManagerDirectoryConfiguration>? Children { get; set; }

    public FileManagerDirectoryConfiguration()
    {
        // The name constructor chains here, so both constructors start Children as an empty list
        // ready for Add.
        Children = new List<FileManagerDirectoryConfiguration>();
    }

    public FileManagerDirectoryConfiguration(string name, Guid companyId) : this()
    {
        Name = name;
        CompanyId = companyId;
    }
}
