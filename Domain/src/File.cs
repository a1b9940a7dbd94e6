/*
 * Stores file bytes with a type, a hash, an opened flag and a creator, together with the
 * FileManager entries that point to the file and FileHistory rows, each pairing a user with a
 * timestamp.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain;

public class File
{
  public int Id { get; set; }
  [MaxLength(255), Required] public string Type { get; set; }
  public byte[] Bytes { get; set; }
  public bool Opened { get; set; }
  public string Hash { get; set; }
  public string CreatedByUserId { get; set; }
  public ApplicationUser CreatedByUser { get; set; }
  public int FileManagerId { get; set; }
  public ICollection<FileManager> FileManagers { get; set; }
  public ICollection<FileHistory> Histories { get; set; }

  /// <summary>
  /// Only Histories is initialized here; FileManagers stays null until it is set or loaded.
  /// </summary>
  public File()
  {
    Histories = new List<FileHistory>();
  }
}

public class FileHistory
{
  public int Id { get; set; }
  public int FileId { get; set; }
  public File File { get; set; }
  public DateTime DateTime { get; set; }
  [Required] public string UserId { get; set; }
  public ApplicationUser User { get; set; }
}
