/*
 * Join entity between a role and a user, with an optional ConfirmedBy value and a SelectedAll
 * flag.
 */
namespace Domain;

public class ApplicationRoleApplicationUser
{
    public int ApplicationRoleId { get; set; }
    public ApplicationRole ApplicationRole { get; set; }
    public string ApplicationUserId { get; set; }
    public ApplicationUser ApplicationUser { get; set; }

    public string? ConfirmedBy { get; set; }
    public bool SelectedAll { get; set; }

    /// <summary>
    /// Computed from the loaded role, not stored; it is null when ApplicationRole is not loaded.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public Guid? CompanyId => ApplicationRole?.CompanyId;
}
