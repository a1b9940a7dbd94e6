/*
 * Notification modules, None at 0 through Edo at 5.
 */
namespace Domain.Enums;

public enum NotificationModule
{
    None,
    Application,
    Delegation,
    WorkTime,
    Synchronization,
    Edo,
}
