/*
 * Represents a node in a company's file tree, owned by a user, with an optional parent node,
 * optional file content, a badge and favourite flag. Create fills a new node and attaches a
 * creation domain event, SetFullPath rebuilds Path from a list of nodes, and GetResourceAccess
 * returns an access rule keyed on the owner.
 */
using System.ComponentModel.DataAnnotations;
using Domain.Abstractions;
using Domain.Auth;
using Domain.Files;

namespace Domain;

public class FileManager : BaseAuditableEntity, IAccessCheckable
{
  public bool Deleted { get; set; }
  public Guid CompanyId { get; set; }
  public Company Company { get; set; }
  public int Badge { get; set; }

  [Required] public string UserId { get; set; }
  public ApplicationUser User { get; set; }

  public int? ParentId { get; set; }
  public FileManager Parent { get; set; }
  public bool Favourite { get; set; }

  [MaxLength(255), Required] public string Name { get; set; }
  [MaxLength(512)] public string Path { get; set; }
  public long Size { get; set; }

  public int? FileId { get; set; }
  public File File { get; set; }

  public DateTime CreatedDate { get; set; }
  public DateTime LastUpdated { get; set; }


  /// <summary>
  /// Both dates get the same local time, and a FileManagerCreatedEvent is added to the node before
  /// it is returned.
  /// </summary>
  public static FileManager Create(Guid companyId, string name, string userId, FileManager parent = null, File file = null, long size = 0, int badge = 0)
  {
    var result = new FileManager
    {
      CompanyId = companyId,
      Name = name,
      UserId = userId,
      Parent = parent,
      File = file,
      Badge = badge,
      Size = size,
      CreatedDate = DateTime.Now,
      LastUpdated = DateTime.Now,
    };
    result.AddDomainEvent(new FileManagerCreatedEvent(result));
    return result;
  }

  /// <summary>
  /// Walks upward from this node, inserting each name at the front, then joins the names with
  /// slashes; e.g. node b whose parent a has no parent gives "a/b". The walk stops at the first
  /// parent not found in the list.
  /// </summary>
  public void SetFullPath(List<FileManager> folders)
  {
    List<string> names = [];
    FileManager currentFile = this;

    do
    {
      names.Insert(0, currentFile.Name);
      // Looks up the parent by ParentId when one is set; otherwise it matches the Parent object by
      // reference.
      currentFile = currentFile.ParentId.HasValue ? folders.FirstOrDefault(x => x.Id == currentFile.ParentId)
        : folders.FirstOrDefault(x => x == currentFile.Parent);
    } while (currentFile != null);

    Path = string.Join('/', names);
  }

  public FileManager()
  {

  }

  /// <summary>
  /// Ignores accessType and returns a new rule with Structure as the default behaviour and UserId
  /// as the owner.
  /// </summary>
  public ApplicationAccessRule GetResourceAccess(string accessType = null)
  {
    return new()
    {
      DefaultBehaviour = ApplicationAccessDefaultBehaviour.Structure,
      OwnerId = UserId
    };
  }
}
