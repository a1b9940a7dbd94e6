/*
 * Notification delivery states, None at 0 through Deleted at 5.
 */
namespace Domain.Enums;

public enum NotificationStatus
{
    None,
    New,
    Failed,
    Successful,
    Retry,
    Deleted
}
