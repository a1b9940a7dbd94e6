/*
 * Notification sources: None 0, UserApplication 1, Delegation 2.
 */
namespace Domain.Enums;

public enum ApplicationNotificationSource
{
    None,
    UserApplication,
    Delegation
}
