/*
 * HrComponentNotificationWidgetBrief is the shape the widget query returns. Compared with
 * HrComponentNotificationBrief, it drops SendToManager, SendToSupervisorUpperInStructure,
 * UseApplicationCreateDate and RolesToSend.
 */
using System;

namespace Application.CaApplication.HrComponent.Queries.HrComponentNotification;

public class HrComponentNotificationWidgetBrief
{
    public int Id { get; set; }
    public string UserTemplate { get; set; }
    public string Subject { get; set; }
    public string ManagerTemplateMulti { get; set; }
    public bool SendToUser { get; set; }
    public bool UseApplicationEndDate { get; set; }
    public bool UseExpirationStartDate { get; set; }
    public bool UseExpirationEndDate { get; set; }
    public bool UseColoring { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// These are plain role ids for display. The widget query filters on the notification entity's
    /// role links, not on this array.
    /// </summary>
    public int[] Roles { get; set; }
    public string[] ExcludedUserIds { get; set; }
    public Domain.Enums.HrComponentNotificationType Type { get; set; }
    public DateTime? NotificationStartDate { get; set; }
    public DateTime? NotificationEndDate { get; set; }
    public DateTime? NotificationDate { get; set; }
    public HrComponentNotificationDaysBrief NotificationOne { get; set; }
    public HrComponentNotificationDaysBrief NotificationTwo { get; set; }
    public HrComponentNotificationDaysBrief NotificationInterval { get; set; }
    public int? ElementId { get; set; }
    public int? ParentId { get; set; }
    public int? ApplicationId { get; set; }
    public int? DictionaryId { get; set; }
    public string[] ElementDictionaryValues { get; set; }
}
