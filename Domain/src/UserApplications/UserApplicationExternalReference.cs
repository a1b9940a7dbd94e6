/*
 * Links a user application within a company to its id in an external source system, and keeps the
 * time that reference was last seen.
 */
using Domain.Abstractions;
using Domain.Enums;
using System.ComponentModel.DataAnnotations;

namespace Domain.UserApplications;

public sealed class UserApplicationExternalReference : BaseEntity
{
    public Guid CompanyId { get; set; }
    public int UserApplicationId { get; set; }
    public UserApplication UserApplication { get; set; }

    public ExternalSourceSystem SourceSystem { get; set; }
    /// <summary>
    /// ExternalId must be present and at most 128 characters; default! only silences the nullable
    /// warning.
    /// </summary>
    [Required]
    [MaxLength(128)]
    public string ExternalId { get; set; } = default!;

    public DateTime LastSeenAt { get; set; }
}
