/*
 * Holds one company's settings for work time applications and reminders, as a plain entity with no
 * behaviour of its own. Each optional application is linked through a navigation property and a
 * nullable integer key, and most also have a Switch flag. Role or group collections list who a
 * setting applies to. The constructor sets the AbsenceApplicationTolerance default and creates two
 * of the collections empty. The rest stay null until assigned or loaded, so code reading a new
 * instance must check them.
 */
using Domain.WorkTimes;
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain;

/// <summary>
/// Represents a single configuration of application system parameters for a specific Company.
/// </summary>
public class WorkTimeConfiguration
{
    public int Id { get; set; }
    public int NoEntryToleranceTime { get; set; }
    public bool OpenedWorkTimesMailReminder { get; set; }
    public int OpenedWorkTimesMailReminderDayTolerance { get; set; }
    public int OpenedWorkTimesMailReminderScheduleTimeTolerance { get; set; }

    /// <summary>
    /// CompanyId is the stored key. Company uses default! to silence the nullable warning, yet it
    /// stays null until the navigation is loaded or assigned.
    /// </summary>
    public Guid CompanyId { get; set; }
    public Company Company { get; set; } = default!;
    /// <summary>
    /// Each optional application follows the same pattern: a navigation, a nullable key named in
    /// ForeignKey, and a Switch flag stored separately from the key.
    /// </summary>
    [ForeignKey("PrivateExitApplicationId")]
    public Application? PrivateExitApplication { get; set; }

    /// <summary>
    /// The string given to ForeignKey must match this property's name exactly, so renaming the key
    /// without changing that string breaks the link between navigation and key.
    /// </summary>
    public int? PrivateExitApplicationId { get; set; }
    public bool PrivateExitApplicationSwitch { get; set; }

    [ForeignKey("WorkTimeValidatorApplicationId")]
    public Application? WorkTimeValidatorApplication { get; set; }
    /// <summary>
    /// A null key means no validator application is linked, whatever the Switch below holds.
    /// </summary>
    public int? WorkTimeValidatorApplicationId { get; set; }
    public bool WorkTimeValidatorApplicationSwitch { get; set; }
    /// <summary>
    /// This flag is kept apart from WorkTimeValidatorApplicationSwitch. The same pairing of an
    /// enabling switch with a GenerateImmediately switch appears again for early exit and absence.
    /// </summary>
    public bool WorkTimeValidatorGenerateImmediatelySwitch { get; set; }

    /// <summary>
    /// The validator and overtime role and group collections are not initialised here, unlike
    /// NoEntryToleranceRoles and OpenedWorkTimesReminderRoles, so they are null on a newly
    /// constructed configuration until they are assigned or loaded.
    /// </summary>
    public ICollection<WorkTimeConfigurationValidatorApplicationRole> ValidatorApplicationRoles { get; set; }
    public ICollection<WorkTimeConfigurationValidatorApplicationGroup> ValidatorApplicationGroups { get; set; }

    /// <summary>
    /// Unlike its neighbours, the change-location application has only a key and a navigation; no
    /// Switch flag is stored for it.
    /// </summary>
    [ForeignKey("ChangeLocationApplicationId")]
    public Application? ChangeLocationApplication { get; set; }
    public int? ChangeLocationApplicationId { get; set; }

    [ForeignKey("LatenessApplicationId")]
    public Application? LatenessApplication { get; set; }
    public int? LatenessApplicationId { get; set; }
    public bool LatenessApplicationSwitch { get; set; }

    [ForeignKey("OvertimeApplicationId")]
    public Application? OvertimeApplication { get; set; }
    public int? OvertimeApplicationId { get; set; }
    public bool OvertimeApplicationSwitch { get; set; }
    /// <summary>
    /// Overtime uses WorkTimeValidatorRole and WorkTimeValidatorGroup here, not the
    /// WorkTimeConfiguration-prefixed types that ValidatorApplicationRoles and
    /// ValidatorApplicationGroups use.
    /// </summary>
    public ICollection<WorkTimeValidatorRole> OvertimeApplicationRoles { get; set; }
    public ICollection<WorkTimeValidatorGroup> OvertimeApplicationGroups { get; set; }

    [ForeignKey("AcceptanceApplicationId")]
    public Application? AcceptanceApplication { get; set; }
    public int? AcceptanceApplicationId { get; set; }
    public bool AcceptanceApplicationSwitch { get; set; }

    [ForeignKey("WorkTimeRemoteAcceptanceApplicationId")]
    public Application? WorkTimeRemoteAcceptanceApplication { get; set; }
    public int? WorkTimeRemoteAcceptanceApplicationId { get; set; }
    public bool WorkTimeRemoteAcceptanceApplicationSwitch { get; set; }

    [ForeignKey("WorkTimeRemoteOccasionalAcceptanceApplicationId")]
    public Application? WorkTimeRemoteOccasionalAcceptanceApplication { get; set; }
    public int? WorkTimeRemoteOccasionalAcceptanceApplicationId { get; set; }
    public bool WorkTimeRemoteOccasionalAcceptanceApplicationSwitch { get; set; }

    [ForeignKey("WorkTimeRemotePresenceAcceptanceApplicationId")]
    public Application? WorkTimeRemotePresenceAcceptanceApplication { get; set; }
    public int? WorkTimeRemotePresenceAcceptanceApplicationId { get; set; }
    public bool WorkTimeRemotePresenceAcceptanceApplicationSwitch { get; set; }

    [ForeignKey("WorkTimeRemotePresenceOccasionalAcceptanceApplicationId")]
    public Application? WorkTimeRemotePresenceOccasionalAcceptanceApplication { get; set; }
    public int? WorkTimeRemotePresenceOccasionalAcceptanceApplicationId { get; set; }
    public bool WorkTimeRemotePresenceOccasionalAcceptanceApplicationSwitch { get; set; }

    [ForeignKey("EarlyExitApplicationId")]
    public Application? EarlyExitApplication { get; set; }
    public int? EarlyExitApplicationId { get; set; }
    public bool EarlyExitApplicationSwitch { get; set; }
    public bool EarlyExitApplicationGenerateImmediatelySwitch { get; set; }

    [ForeignKey("AbsenceApplicationId")]
    public Application? AbsenceApplication { get; set; }
    public int? AbsenceApplicationId { get; set; }
    public bool AbsenceApplicationSwitch { get; set; }
    public int AbsenceApplicationTolerance { get; set; }
    public int OvertimeApplicationTolerance { get; set; }
    public bool AbsenceApplicationGenerateImmediatelySwitch { get; set; }
    
    public ICollection<WorkTimeConfigurationNoEntryRole> NoEntryToleranceRoles { get; set; }
    public ICollection<WorkTimeConfigurationOpenedWorkTimesMailReminderRole> OpenedWorkTimesReminderRoles { get; set; }

    /// <summary>
    /// AbsenceApplicationTolerance defaults to 60 for new configurations, while
    /// OvertimeApplicationTolerance and NoEntryToleranceTime default to 0.
    /// </summary>
    public WorkTimeConfiguration() {
        AbsenceApplicationTolerance = 60;
        // Creating these two lists lets code add roles to a fresh configuration without a null
        // check.
        NoEntryToleranceRoles = new List<WorkTimeConfigurationNoEntryRole>();
        OpenedWorkTimesReminderRoles = new List<WorkTimeConfigurationOpenedWorkTimesMailReminderRole>();
    }

    /// <summary>
    /// These settings are declared after the constructor but map like the rest. The three
    /// collections below are also left null by the constructor.
    /// </summary>
    public int RejectRemoteWorkTimesApplicationTolerance { get; set; }
    /// <summary>
    /// Four independent flags, one for each kind of manager; any combination, including none, can
    /// be set.
    /// </summary>
    public bool SendMailToUserWhenEntranceCompanyManager { get; set; }
    public bool SendMailToUserWhenEntranceDepartmentManager { get; set; }
    public bool SendMailToUserWhenEntranceLocationManager { get; set; }
    public bool SendMailToUserWhenEntranceReferenceManager { get; set; }
    public ICollection<WorkTimeConfigurationSendMailToUserRole> SendMailToUserRoles { get; set; }
    public ICollection<WorkTimeConfigurationBreakReminderRole> BreakReminderRoles { get; set; }
    public ICollection<WorkTimeConfigurationBreakReminderMailRole> BreakReminderMailRoles { get; set; }
}
