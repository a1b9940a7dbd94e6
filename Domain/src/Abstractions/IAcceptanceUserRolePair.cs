/*
 * Contract pairing an optional accepting role id with an optional accepting user id.
 */
namespace Domain.Abstractions
{
    public interface IAcceptanceUserRolePair
    {
        int? AcceptanceRoleId { get; set; } // Optional, WorkCardConfiguration.AcceptanceRoleIds
        string? AcceptanceUserId { get; set; } // Optional, accounts.user_id
    }
}
