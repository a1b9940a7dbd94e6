/*
 * Notification targets: None 0 through NextAcceptancePerson 3, in declaration order.
 */
namespace Domain.Enums;

public enum ApplicationNotificationTarget
{
    None,
    User,
    Manager,
    NextAcceptancePerson
}
