/*
 * One row of a report on refreshing AD logins: the user, the old and new domain login, a status
 * and optional details.
 */
namespace Application.CaApplication.ApplicationUsers.Commands.RefreshAdLogins;

public sealed class RefreshAdLoginsReportItemResource
{
    public string UserId { get; set; }
    public string DisplayName { get; set; }
    public string? OldDomainUser { get; set; }
    public string? NewDomainUser { get; set; }
    public string Status { get; set; }
    public string? Details { get; set; }
}
