/*
 * HrComponentNotificationBrief holds a notification's full settings: templates, recipient flags,
 * role lists, date window and linked ids. HrComponentNotificationDaysBrief pairs a day count with
 * a DaysValueType, and one instance is used for each of three scheduling slots.
 */
using System;

namespace Application.CaApplication.HrComponent.Queries.HrComponentNotification;

public class HrComponentNotificationBrief
{
    public int Id { get; set; }
    public string UserTemplate { get; set; }
    public string Subject { get; set; }
    public string ManagerTemplateMulti { get; set; }
    public bool SendToUser { get; set; }
    public bool SendToManager { get; set; }
    public bool SendToSupervisorUpperInStructure { get; set; }
    public bool UseApplicationEndDate { get; set; }
    public bool UseApplicationCreateDate { get; set; }
    public bool UseExpirationStartDate { get; set; }
    public bool UseExpirationEndDate { get; set; }
    public bool UseColoring { get; set; }
    public string Name { get; set; }
    public int[] Roles { get; set; }
    public int[] RolesToSend { get; set; }
    public string[] ExcludedUserIds { get; set; }
    public Domain.Enums.HrComponentNotificationType Type { get; set; }
    public DateTime? NotificationStartDate { get; set; }
    public DateTime? NotificationEndDate { get; set; }
    public DateTime? NotificationDate { get; set; }
    /// <summary>
    /// NotificationOne, NotificationTwo and NotificationInterval each hold a separate day count and
    /// unit.
    /// </summary>
    public HrComponentNotificationDaysBrief NotificationOne { get; set; }
    public HrComponentNotificationDaysBrief NotificationTwo { get; set; }
    public HrComponentNotificationDaysBrief NotificationInterval { get; set; }
    public int? ElementId { get; set; }
    public int? ParentId { get; set; }
    public int? ApplicationId { get; set; }
    public int? DictionaryId { get; set; }
    public string[] ElementDictionaryValues { get; set; }
}

public class HrComponentNotificationDaysBrief
{
    /// <summary>
    /// This is the only constructor, so every instance starts with both Value and Type set. The
    /// properties are nullable and have setters, so either one can be cleared later.
    /// </summary>
    public HrComponentNotificationDaysBrief(int value, Domain.Enums.DaysValueType type)
    {
        Value = value;
        Type = type;
    }
    public int? Value { get; set; }
    public Domain.Enums.DaysValueType? Type { get; set; }
}
