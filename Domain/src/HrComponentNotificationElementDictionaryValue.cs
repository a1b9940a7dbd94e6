/*
 * Row holding one dictionary value text for a notification's ElementDictionaryValues collection.
 */
using Domain.Abstractions;

namespace Domain;

public class HrComponentNotificationElementDictionaryValue : BaseEntity
{
    public string Value { get; set; }
    public HrComponentNotification Notification { get; set; }
    public int? NotificationId { get; set; }
}
