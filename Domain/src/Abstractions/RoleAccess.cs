/*
 * Base for role-linked access records; the role id and role are init-only.
 */
namespace Domain.Abstractions
{
    public abstract class RoleAccess
    {
        public int RoleId { get; init; }
        public ApplicationRole Role { get; init; } = null!;
    }
}
