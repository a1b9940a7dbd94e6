using Microsoft.EntityFrameworkCore;

namespace Domain.ApplicationModel;

/// <summary>
/// Role that may give only the initial acceptance of one application.
/// </summary>
[PrimaryKey(nameof(ApplicationId), nameof(RoleId))]
public class ApplicationRoleOnlyInitRelation
{
    public int ApplicationId { get; set; }
    public Application Application { get; set; }

    public int RoleId { get; set; }
    public ApplicationRole Role { get; set; }
}
