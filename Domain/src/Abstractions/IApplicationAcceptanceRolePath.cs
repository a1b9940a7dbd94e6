/*
 * Contract pairing a role id with its position in an acceptance path.
 */
namespace Domain.Abstractions
{
    public interface IApplicationAcceptanceRolePath
    {
        int RoleId { get; set; }
        int Order { get; set; }
    }
}
