namespace Infrastructure.Repositories;

/// <summary>
/// One step of an acceptance role path: the role and its place in the order.
/// </summary>
public class ApplicationAcceptanceRolePathOptions
{
    public int RoleId { get; set; }
    public int Order { get; set; }
}
