using Domain.UserApplications;

namespace Domain;

/// <summary>
/// One status step in an HR item's approval history.
/// </summary>
public class UserApplicationHrItemAcceptanceHistory : AcceptanceHistoryModel
{
    public UserApplicationHrItemStatus Status { get; set; }

    public int UserApplicationHrItemId { get; set; }
    public UserApplicationHrItem UserApplicationHrItem { get; set; }

    public string? GetDisplayName() => User?.DisplayName;
}
