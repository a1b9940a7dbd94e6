using Microsoft.EntityFrameworkCore;

namespace Domain.ApplicationModel;

/// <summary>
/// Role whose members may not create requests of one application.
/// </summary>
[PrimaryKey(nameof(ApplicationId), nameof(RoleId))]
public class ApplicationRoleCreationRestrictionRelation
{
    public int ApplicationId { get; set; }
    public Application Application { get; set; }

    public int RoleId { get; set; }
    public ApplicationRole Role { get; set; }
}
