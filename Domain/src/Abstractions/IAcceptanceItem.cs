/*
 * Contract for an item that goes through acceptance: its queue of steps, an optional accepting
 * role or user, and its status.
 */
using Domain.Enums;

namespace Domain.Abstractions
{
    public interface IAcceptanceItem
    {
        ICollection<IAcceptanceQueue> AcceptanceQueue { get; set; }
        int? AcceptanceRoleId { get; set; } // Optional, WorkCardConfiguration.AcceptanceRoleIds
        string? AcceptanceUserId { get; set; } // Optional, accounts.user_id

        ApplicationStatus Status { get; set; }
    }
}
