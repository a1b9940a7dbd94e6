/*
 * Holds an Id and a long run of boolean flags, each named after a data migration or repair step.
 * The class has no logic of its own: every flag is a plain public property, and it means only what
 * the code that reads and sets it decides. Flags with similar names, such as the three
 * MigrateReports flags or MigrateApplicationHrItems and its V2 flag, are separate properties that
 * are set independently of each other.
 */
namespace Domain;

public class MigrationHelper
{    public int Id { get; set; }
    public bool TrimUsernames { get; set; }
     public bool ApplicationFixErpStatus { get; set; }
     public bool MigrateUserApplications { get; set; }
     public bool FixUserApplicationGroups { get; set; }
     public bool FixUserApplicationDuplicates { get; set; }
     public bool FixUserApplicationDates { get; set; }
     public bool FixHrPositionElementId { get; set; }
     public bool FixUserApplicationTimeTotalHours { get; set; }
     public bool FillOvertimeUserGroups { get; set; }
     public bool MigrateCalendarExportPermission { get; set; }
     public bool RenameSagePermissions { get; set; }
     public bool FixUserApplicationErrorTimeDate { get; set; }
     public bool MigrateDinnerConfiguration { get; set; }
     public bool MigrateContactGroupOrderIndex { get; set; }
     public bool MigrateWorkTimeScheduleConfiguration { get; set; }
     public bool SeedCalendarDays { get; set; }
     public bool MigrateDelegationDiet { get; set; }
     public bool TruncateWorkTimeSeconds { get; set; }
     public bool MigrateApplicationHrItems { get; set; }
     public bool MigrateApplicationHrItemsV2 { get; set; }
     public bool MigrateCompanyCalendarPerm { get; set; }
     public bool MigrateReports { get; set; }
     public bool MigrateReports2 { get; set; }
     public bool MigrateReports3 { get; set; }
     public bool MigrateDelegationKmAmount { get; set; }
     public bool MigrateDelegationAdvancePayments { get; set; }
     public bool MigrateDelegationDietCurrencySource { get; set; }
     public bool MigrateDelegationFormatNumber { get; set; }
     public bool MigrateMailKit { get; set; }
     public bool MigrateFileManagerPath { get; set; }
     public bool RepairElnefenWorkTimeScheduleValues { get; set; }
     public bool MigratePathToErpApiFromAppSettings { get; set; }
     public bool MigrateBalanceWidgetWorkerPermission { get; set; }
     public bool MigrateFixResourceOperationsUserApplicationColumn { get; set; }
     public bool MigrateRemoveOldOvertimeExportPermission { get; set; }
     public bool MigrateCanReportAccessEditBug { get; set; }
     public bool MigrateR2ElementsStartDateError { get; set; }
    /// <summary>
    /// The last flag is stored and set just like the others; none of the flags depends on another
    /// in this class.
    /// </summary>
    public bool MigrateUserApplicationBalanceWorkNorm { get; set; }
}
