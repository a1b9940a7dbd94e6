/*
 * Job sources with explicit values 0–28. Each number is fixed regardless of declaration order.
 * ExportOvertime still occupies 8, so its value stays reserved even though its name cannot be
 * used.
 */
namespace Domain.Jobs;

public enum JobSource
{
    FullSynchronization=0,
    ExportApplication=1,
    ExportHrData=2,
    ExportDinners=3,
    ImportPayroll=4,
    Mailing = 5,
    ExportSchedules = 6,
    ExportSettlementHrItems = 7,
    /// <summary>
    /// Obsolete with error set to true: referencing ExportOvertime fails to compile, although
    /// casting 8 still yields it.
    /// </summary>
    [Obsolete("This property is obsolete.",true)] ExportOvertime = 8,
    ExportWorkTimeSchedule=9,
    OpenedWorkTimesEmailReminder=10,
    ExportWorkTimeNightHours =11,
    CalculateOvertimeHours =12,
    ImportWorkTime=13,
    NoEntranceEmailReminder=14,
    NotificationSender=15,
    GenerateDefaultWorkTimes=16,
    SendHrComponentNotifications=17,
    ExportRcp=18,
    RecalculateOvertimes=19,
    UniKdExport = 20,
    TimeShortageOvertimeCollectGeneration = 21,
    VDeskImportDelegation = 22,
    CacheUpdate = 23,
    HolidayGenerator = 24,
    LimitsGenerator = 25,
    Ready = 26,
    EnovaOvertimeImport = 27,
    EnovaAbsenceImport = 28,
}
