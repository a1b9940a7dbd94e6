/*
 * Request item states, New at 0 through Accepted at 4.
 */
namespace Domain.UserApplications;

public enum UserApplicationHrItemStatus
{
    New,
    InProgress,
    Rejected,
    Annulled,
    Accepted
}
