/*
 * Entity for one logged operation, tied to a company and an application user, with a status,
 * source, stack trace and optional details.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain;

public class Log
{
    public int Id { get; set; }
    /// <summary>
    /// Both enum columns are given the database type nvarchar(10).
    /// </summary>
    [Column(TypeName = "nvarchar(10)")]
    public LogStatus Status { get; set; }
    [Required]
    public string Source { get; set; } = string.Empty;
    public string StackTrace { get; set; } = string.Empty;
    public string? AdditionalInformation { get; set; } = string.Empty;
    [Column(TypeName = "nvarchar(10)")]
    public OperationType OperationType { get; set; } 
    /// <summary>
    /// Defaults to local time at the moment the entry is created.
    /// </summary>
    public DateTime DateTime { get; set; } = DateTime.Now;
    [Required]
    public Guid CompanyId { get; set; }
    public Company Company { get; set; } = null!;
    [Required]
    public string ApplicationUserId { get; set; } = null!;
    public ApplicationUser ApplicationUser { get; set; } = null!;
}
