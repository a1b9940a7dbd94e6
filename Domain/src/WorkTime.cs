using Domain.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;
using Domain.Common;
using Domain.Dto;
using Domain.Enums;
using Domain.Helpers;
using System.ComponentModel.DataAnnotations;
using Domain.WorkTimes;

namespace Domain;

/// <summary>
/// Represents a single work time entry for an employee.
/// </summary>
public class WorkTime : BaseAuditableEntity
{
    /// <summary>
    /// Marked obsolete with error set to true, so any code that still reads or writes these members
    /// fails to compile; they stay only so the schema keeps the columns.
    /// </summary>
    [Obsolete("This property is obsolete. Use Day instead.", true)]
    public DateTime? Date { get; set; }
    
    [Obsolete("This property is obsolete. Use StartDate instead.", true)]
    [Column(TypeName = "time(0)")]
    public TimeSpan? Entrance { get; set; } //od 25.05.21 not used, cannot be removed due to a lot of logic referring to it

    [Obsolete("This property is obsolete. Use EndDate instead.", true)]
    [Column(TypeName = "time(0)")]
    public TimeSpan? Exit { get; set; } //od 25.05.21 not used, cannot be removed due to a lot of logic referring to it

    [Obsolete("This property is obsolete. Use StartDateOriginal instead.", true)]
    [Column(TypeName = "time(0)")]
    public TimeSpan? EntranceOriginal { get; set; } //od 25.05.21 not used, cannot be removed due to a lot of logic referring to it

    [Obsolete("This property is obsolete. Use EndDateOriginal instead.", true)]
    [Column(TypeName = "time(0)")]
    public TimeSpan? ExitOriginal { get; set; } //od 25.05.21 not used, cannot be removed due to a lot of logic referring to it

    /// <summary>
    /// The calendar day the entry belongs to; StartDate and EndDate carry the actual times and may
    /// be null while the entry is open.
    /// </summary>
    public DateTime Day { get; set; } = default!;
    public DateTime? StartDate { get; set; }
    public double? StartLatitude { get; set; }
    public double? StartLongitude { get; set; }
    public DateTime? EndDate { get; set; }
    public double? EndLatitude { get; set; }
    public double? EndLongitude { get; set; }

    /// <summary>
    /// Values kept alongside StartDate and EndDate so CreateLog can record them as OriginalEntrance
    /// and OriginalExit after a manual change.
    /// </summary>
    public DateTime? StartDateOriginal { get; set; }
    public DateTime? EndDateOriginal { get; set; }    

    [Obsolete("This property is obsolete.", true)]
    public bool EarlyExitValidated { get; set; }
    [Obsolete("This property is obsolete.", true)]
    public bool BusinessExit { get; set; } //only package and employee have access to this

    [Obsolete("This property is obsolete.", true)]
    public string? EntranceDescription { get; set; } //only package and employee have access to this

    [Obsolete("This property is obsolete.", true)]
    public string? ExitDescription { get; set; } //only package and employee have access to this

    public string? StartDeviceId { get; set; }
    public string? StartDeviceName { get; set; }
    public string? EndDeviceId { get; set; }
    public string? EndDeviceName { get; set; }

    [Required]
    public string UserId { get; set; } = default!;
    public ApplicationUser? User { get; set; }
    public Guid CompanyId { get; set; }
    public Company? Company { get; set; }
    public WorkTimeType TimeType { get; set; }

    public WorkTimeOrigin Origin { get; set; }
    public bool SynchronizedWithErp { get; set; }
    /// <summary>
    /// Status eksportu nocnych godzin do Comarch.
    /// </summary>
    public ErpStatus NightExportStatus { get; set; }

    /// <summary>
    /// All four collections are created empty in the constructor, so code can add to them without a
    /// null check on a new entity.
    /// </summary>
    public ICollection<WorkTimeChangeHistory> ChangeHistories { get; set; }
    
    public ICollection<UserApplication> Applications { get; set; }
    
    public ICollection<WorkTimeSchedule> WorkTimeSchedules { get; set; }
    
    public ICollection<WorkTimeExportedNightHours> ExportedNightHoursCollection { get; set; }

    public WorkTime() {
        ChangeHistories = new List<WorkTimeChangeHistory>();
        Applications = new List<UserApplication>();
        WorkTimeSchedules = new List<WorkTimeSchedule>();
        ExportedNightHoursCollection = new List<WorkTimeExportedNightHours>();
    }

    /// <summary>
    /// Adds a history row only when the start or end actually changed; if both match the previous
    /// values, nothing is logged. Only the time of day is stored, so a change that moves the date
    /// but keeps the same clock time is logged with equal before and after values.
    /// </summary>
    public void CreateLog(string userId, DateTime? entranceBefore, DateTime? exitBefore) {
        if (StartDate == entranceBefore && EndDate == exitBefore) return;
        ChangeHistories.Add(new WorkTimeChangeHistory
        {
            UserId = userId,
            EntranceAfter = StartDate?.TimeOfDay,
            ExitAfter = EndDate?.TimeOfDay,
            EntranceBefore = entranceBefore?.TimeOfDay,
            ExitBefore = exitBefore?.TimeOfDay,
            OriginalEntrance = StartDateOriginal?.TimeOfDay,
            OriginalExit = EndDateOriginal?.TimeOfDay,
        });
    }
    
    public WorkTimeShortModel ToShortModel() {
        return new WorkTimeShortModel() {
            Id = this.Id,
            StartDate = this.StartDate,
            EndDate = this.EndDate,
            CompanyId = this.CompanyId,
            Day = this.Day,
            UserId = this.UserId
        };
    }

    /// <summary>
    /// An entry counts as closed only when both start and end are set; an open entry has no
    /// duration.
    /// </summary>
    private bool ClosedRow() => StartDate.HasValue && EndDate.HasValue;

    /// <summary>
    /// Gets the time difference between the start and end dates. Does not account for seconds.
    /// </summary>
    public TimeSpan GetTime() { //used in pds
        // An open entry reports zero rather than throwing, so sums over a day stay valid while
        // someone is still clocked in.
        if (!ClosedRow()) return TimeSpan.Zero;
        return EndDate!.Value - StartDate!.Value;
    }
    
    /// <summary>
    /// Determines whether both the start and end locations (latitude and longitude) are specified.
    /// </summary>
    public bool HasLocation() => StartLatitude.HasValue && StartLongitude.HasValue && EndLatitude.HasValue && EndLongitude.HasValue;

    /// <summary>
    /// Returns a description of a work type in Polish.
    /// Contacted Compensation package to receive information regarding the user's request.
    /// This description should be correct, but ideally the JSON version ("Type" field) should be used.
    /// </summary>
    public static string GetTypeName(WorkTimeType type) => type switch {
        WorkTimeType.Default => "Praca", //Normal working time
        WorkTimeType.Imported => "Praca", //Normal working time
        WorkTimeType.RemoteWork => "Praca zdalna",
        WorkTimeType.BreakHour => "Przerwa",
        WorkTimeType.BusinessExit => "Wyjście służbowe",
        WorkTimeType.PrivateExit => "Wyjście prywatne",
        WorkTimeType.SpecialExit => "Wyjście specjalne",
        WorkTimeType.Delegation => "Delegacja",
        WorkTimeType.Presence => "Obecność",
        WorkTimeType.RemoteWorkOccasional => "Praca zdalna okazjonalna",
        WorkTimeType.PresenceRemoteWork => "Obecność (praca zdalna)",
        WorkTimeType.PresenceRemoteWorkOccasional => "Obecność (praca zdalna okazjonalna)",
        WorkTimeType.PresenceHybrid => "Obecność (hybrydowa)",
        WorkTimeType.PresenceByDayNorm => "Obecność (wg normy dnia)",
        WorkTimeType.PresenceRemoteWorkByDayNorm => "Obecność praca zdalna (wg normy)",
        WorkTimeType.PresenceRemoteWorkOccasionalByDayNorm => "Obecność praca zdalna okazjonalna (wg normy)",
        // The members appended to the enum go by their own names.
        _ when Enum.IsDefined(type) => type.ToString(),
        _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
    };

    /// <summary>
    /// Determines if a row was closed or not. True if there is an exit date.
    /// </summary>
    public bool Closed() => StartDate != null && EndDate != null;

    /// <summary>
    /// Null in, null out: an open entry yields a null exit timestamp rather than a default value.
    /// </summary>
    public static long? GetEntrance(WorkTime src) => src.StartDate?.ToUnixTimestamp();
    public static long? GetExit(WorkTime src) => src.EndDate?.ToUnixTimestamp();
    /// <summary>
    /// Returns fractional hours, for example 08:00 to 16:30 gives 8.5; null when either end is
    /// missing. The result is negative if EndDate is earlier than StartDate.
    /// </summary>
    public static double? CalculateHours(WorkTime src) {
        if (src.StartDate is null || src.EndDate is null) return null;
        var entrance = src.StartDate.Value;
        var exit = src.EndDate.Value;
        var diff = exit.Subtract(entrance);
        return diff.TotalHours;
    }

    public Guid Guid { get; set; }
    public int? ApplicationId { get; set; }
    public int WorkTimeTypeId { get; set; }
    public bool IsAccepted { get; set; }
    public bool NeedsApproval { get; set; }
    public bool IncomingRequest { get; set; }
    public bool IsAbsenceCountedInWorkday { get; set; }
    public int? IncomeAttendanceType { get; set; }
    public TimeSpan? Duration { get; set; }
    public TimeSpan? DurationWork { get; set; }
    public decimal? DurationWorkValue { get; set; }
    public long? PlannedDurationWorkTick { get; set; }
    public DateTime? ExportDate { get; set; }
    public string? ExportNumber { get; set; }
    public int? ExportType { get; set; }
    public string? Address { get; set; }
    public int? DepartmentId { get; set; }
    public string? Ticket { get; set; }
    public string? SendReminderToUserId { get; set; }
    public string? RelatedApplicationWorkRange { get; set; }
    public int? ComponentId { get; set; }
    public int? EventId { get; set; }
    public bool RoundingDate { get; set; }

    [NotMapped]
    public int Type => (int)TimeType;

    public enum WorkTimeStatus
    {
        Workday,
        DayOff,
        Holiday
    }

    /// <summary>
    /// A day is a holiday when it is in the given list, a day off on Saturday and Sunday, otherwise a
    /// workday.
    /// </summary>
    public static WorkTimeStatus CalculateWorkStatus(string guid, int workTimeTypeId, int year, int month, int day, IEnumerable<DateTime> holidays)
    {
        var date = new DateTime(year, month, day);
        if (holidays?.Any(h => h.Date == date) == true)
            return WorkTimeStatus.Holiday;
        return date.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday ? WorkTimeStatus.DayOff : WorkTimeStatus.Workday;
    }

    /// <summary>
    /// Ends an open entry at the given time, with the exit position where one is known.
    /// </summary>
    public void Close(DateTime endDate, double? latitude, double? longitude)
    {
        EndDate = endDate;
        EndLatitude = latitude;
        EndLongitude = longitude;
    }

    public string ToJson() => System.Text.Json.JsonSerializer.Serialize(ToShortModel());
}
