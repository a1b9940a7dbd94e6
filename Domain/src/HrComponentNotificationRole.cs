/*
 * Join row linking a notification to one ApplicationRole in its Roles collection.
 */
using Domain.Abstractions;

namespace Domain;

public class HrComponentNotificationRole : BaseEntity
{
    public ApplicationRole Role { get; set; }
    public int RoleId { get; set; }
    public HrComponentNotification Notification { get; set; }
    public int? NotificationId { get; set; }
}
