/*
 * Notification channels: None is 0 and All is 5.
 */
namespace Domain.Enums;

public enum NotificationProvider
{
    None,
    Email,
    Sms,
    Push,
    Dlg,
    All,
}
