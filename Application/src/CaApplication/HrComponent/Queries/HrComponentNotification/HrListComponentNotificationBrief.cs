/*
 * Flat shape of an HR component notification for a list view. It holds the templates and subject,
 * the recipient switches and roles, the notification timing texts and type, the linked element and
 * application, the dictionaries, and flags for which dates to use.
 */
namespace Application.CaApplication.HrComponent.Queries.HrComponentNotification;

public class HrListComponentNotificationBrief
{
    public int Id { get; set; }
    public string UserTemplate { get; set; }
    public string Subject { get; set; }
    public string ManagerTemplateMulti { get; set; }
    public bool SendToUser { get; set; }
    public bool SendToManager { get; set; }
    public bool SendToSupervisorUpperInStructure { get; set; }
    public string Name { get; set; }
    public string Roles { get; set; }
    public string RolesToSend { get; set; }
    public string NotificationOne { get; set; }
    public string NotificationTwo { get; set; }
    public string NotificationInterval { get; set; }
    public Domain.Enums.HrComponentNotificationType Type { get; set; }
    /// <summary>
    /// The start, end and single notification dates are held as strings, not as date types.
    /// </summary>
    public string NotificationStartDate { get; set; }
    public string NotificationEndDate { get; set; }
    public string NotificationDate { get; set; }
    /// <summary>
    /// ElementId alone is init-only, so it can be set only while the object is being created.
    /// </summary>
    public int? ElementId { get; init; }
    public string Element { get; set; }
    public int? ApplicationId { get; set; }
    public string Application { get; set; }
    public string[] Dictionaries { get; set; }
    /// <summary>
    /// Each Use flag starts false, so a caller that leaves it unset switches that option off.
    /// </summary>
    public bool UseApplicationEndDate { get; set; } = false;
    public bool UseApplicationCreateDate { get; set; } = false;
    public bool UseExpirationStartDate { get; set; } = false;
    public bool UseExpirationEndDate { get; set; } = false;
    public bool UseColoring { get; set; } = false;
}
