/*
 * Row naming one user, by string id, in a notification's ExcludedUserIds collection.
 */
using Domain.Abstractions;

namespace Domain;

public class HrComponentNotificationExcludedUser : BaseEntity
{
    public string UserId { get; set; }
    public HrComponentNotification Notification { get; set; }
    public int? NotificationId { get; set; }
}
