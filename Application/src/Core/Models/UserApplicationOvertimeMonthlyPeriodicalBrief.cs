
/*
 * Groups one user's overtime summaries into monthly and period lists, both starting empty. A
 * variant also carries the user's display name.
 */
namespace Application.Core.Models;

public class UserApplicationOvertimeMonthlyPeriodicalBrief(string userId)
{
    public string UserId { get; } = userId;
    
    public List<UserApplicationOvertimePeriodBriefWithStats> Monthly { get; init; } = [];

    public List<UserApplicationOvertimePeriodBriefWithStats> Period { get; init; } = [];
}

public class UserApplicationOvertimeMonthlyPeriodicalBriefNamed(string userId, string displayName) : UserApplicationOvertimeMonthlyPeriodicalBrief(userId)
{
    public string DisplayName { get; } = displayName;
}
