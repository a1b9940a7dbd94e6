using Microsoft.AspNetCore.Identity;

namespace Domain;

/// <summary>
/// An Identity role given to a user in one company besides the roles of the user's application
/// roles.
/// </summary>
public class AdditionalUserPermission
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public bool IsParent { get; set; }

    public string ApplicationUserId { get; set; }
    public ApplicationUser ApplicationUser { get; set; }

    public Guid CompanyId { get; set; }
    public Company Company { get; set; }

    public string IdentityRoleId { get; set; }
    public IdentityRole IdentityRole { get; set; }
}
