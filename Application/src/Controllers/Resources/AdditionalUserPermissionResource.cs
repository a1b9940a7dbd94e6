/*
 * Data shapes for an extra permission tied to an identity role and a company, and a generic
 * wrapper that carries only an Id.
 */
namespace Application.Controllers.Resources;

public class AdditionalUserPermissionResource
{
    public int Id { get; set; }
    public string IdentityRoleId { get; set; }
    public IdentityRoleResource IdentityRole { get; set; }
    public string Name { get; set; }
    public bool IsParent { get; set; }
    public string CompanyId { get; set; }
}

public class Key<T>
{
    public T Id { get; set; }
}
