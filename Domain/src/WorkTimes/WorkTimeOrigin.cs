namespace Domain.WorkTimes;

/// <summary>
/// Additional value which derives from <see cref="WorkTimeType"/>.
/// It specifies whether <see cref="WorkTime"/> row is un-/scheduled and so forth.
/// </summary>
public enum WorkTimeOrigin
{
    /// <summary>
    /// Stored by position, so inserting or reordering members changes the meaning of saved rows.
    /// </summary>
    Unscheduled,
    Manual,
    Scheduled,
    None,
    Delegation,
    BackgroundService,
    Smart,
    AbsenceFromErpSystem,
    Application,
    Calendar,
    CardReader,
    Erp,
    Excel,
    Hik,
    Imported,
    MasterCardImportPR,
    Mobile,
    Panel,
    PanelWeb,
    PlanAgreedInErpSystem,
    System,
    Terminal,
    DesktopApp,
}
