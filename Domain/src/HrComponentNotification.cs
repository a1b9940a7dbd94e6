/*
 * Company-owned notification rule. It holds a required first timing, an optional second timing and
 * an optional interval, optional start, end and fixed dates, templates and a subject. Flags choose
 * which application dates to use and whether the user, the manager or the upper supervisor is a
 * recipient. Two role collections, dictionary value texts and excluded users attach through rows
 * that point back by NotificationId.
 */
using Domain.Abstractions;
using Domain.Enums;

namespace Domain;

public class HrComponentNotification : BaseEntity
{
    public Guid CompanyId { get; set; }
    public Company Company { get; set; }

    public HrComponentNotificationDaysToSend HrComponentNotificationOne { get; set; }

    public HrComponentNotificationDaysToSend? HrComponentNotificationTwo { get; set; }

    public HrComponentNotificationDaysToSend? HrComponentNotificationInterval { get; set; }

    public DateTime? NotificationStartDate { get; set; }

    public DateTime? NotificationEndDate { get; set; }

    public DateTime? NotificationDate { get; set; }
    public string Name { get; set; }

    public int? ParentId { get; set; }

    public int? ElementId { get; set; }

    public int? DictionaryId { get; set; }

    public int? ApplicationId { get; set; }

    public string? UserTemplate { get; set; }

    public string? Subject { get; set; }

    /// <summary>
    /// All four collections start empty, so a new rule can be filled with Add without creating
    /// lists first.
    /// </summary>
    public ICollection<HrComponentNotificationRole> Roles { get; set; } =
        new List<HrComponentNotificationRole>();
    
    public ICollection<HrComponentNotificationRoleToSend> RolesToSend { get; set; } =
        new List<HrComponentNotificationRoleToSend>();

    public ICollection<HrComponentNotificationElementDictionaryValue> ElementDictionaryValues { get; set; } =
        new List<HrComponentNotificationElementDictionaryValue>();

    public ICollection<HrComponentNotificationExcludedUser> ExcludedUserIds { get; set; } =
        new List<HrComponentNotificationExcludedUser>();
    
    public string? ManagerTemplateMulti { get; set; }

    public bool UseApplicationEndDate { get; set; }

    public bool UseApplicationCreateDate { get; set; }

    public bool? UseExpirationStartDate { get; set; }

    public bool SendToUser { get; set; }

    public bool SendToManager { get; set; }

    public bool SendToSupervisorUpperInStructure { get; set; }

    public bool UseColoring { get; set; }

    public HrComponentNotificationType Type { get; set; }
}
