/*
 * Notification actions: None 0 through Canceled 6, in declaration order.
 */
namespace Domain.Enums;

public enum ApplicationNotificationAction
{
    None,
    UserAcceptanceRequired,
    Accepted,
    Returned,
    Rejected,
    Created,
    Canceled
}
