/*
 * Permission data shape with id, name, role id, flags and company id, plus a parent of the same
 * type that allows nesting.
 */
using Domain;

namespace Application.Controllers.Resources;

public class PermissionResource
{
    public int    Id             { get; set; }
    [StringValidator]
    public string Name           { get; set; }
    public string IdentityRoleId { get; set; }
    public bool   IsHeader { get; set; }
    public bool   IsActive { get; set; }
    public Guid   CompanyId { get; set; }
    public PermissionResource Parent { get; set; }
}
