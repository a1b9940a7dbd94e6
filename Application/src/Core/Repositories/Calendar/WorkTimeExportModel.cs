/*
 * Row of a work-time export for one user on one day. It holds identity, HR and ERP numbers,
 * validity and error text, date parts, a nested block of time figures and a list of absence
 * columns. Many time figures are typed object, so each cell may hold text or a number.
 */
using System;
using System.Collections.Generic;

namespace Application.Core.Repositories.Calendar
{
public class WorkTimeExportModel
{
    /// <summary>
    /// Valid and ErrorMessage let an invalid row still be exported with its reason.
    /// </summary>
    public bool Valid { get; set; }
    public string ErrorMessage { get; set; }
    public string Department { get; set; }
    public string UserId { get; set; }
    public string DisplayName { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public int? ErpId { get; set; }
    public string HrNumber { get; set; }
    public string Comments { get; set; }
    public int Day { get; set; }
    public int Year { get; set; }
    public int Month { get; set; }
    public DayOfWeek DayOfWeek { get; set; }
    public WorkTimeExportModelTime Hours { get; set; }
    public ICollection<WorkTimeExportModelAbsence> Absence { get; set; }
    
    /// <summary>
    /// Hours and Absence are created here, so a new row never has them null.
    /// </summary>
    public WorkTimeExportModel()
    {
        this.Hours = new WorkTimeExportModelTime();
        this.Absence = new List<WorkTimeExportModelAbsence>();
    }

    /// <summary>
    /// Mixes string fields for formatted times with object fields for values.
    /// </summary>
    public class WorkTimeExportModelTime
    {
        public string BreakHours { get; set; }
        /// <summary>
        /// Holds the break length as a value, beside the text form in BreakHours.
        /// </summary>
        public object BreakHoursDouble { get; set; }
        public string AllWorkHoursPerDay { get; set; }
        public string RemoteWorkHoursPerDay { get; set; }
        public string ActiveApplications { get; set; }
        public string ScheduleStart { get; set; }
        public string ScheduleEnd { get; set; }
        public string ScheduleShortcut { get; set; }
        public object ScheduleWorkTimeHours { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
        /// <summary>
        /// Each Has flag tells whether the matching original value is present, without inspecting
        /// the string.
        /// </summary>
        public bool HasStartOriginal { get; set; }
        public string StartOriginal { get; set; }
        public bool HasEndOriginal { get; set; }
        public string EndOriginal { get; set; }
        public object Work { get; set; }
        public object RemoteWork { get; set; }
        public object Holiday { get; set; }
        public object Night { get; set; }
        public object Additional { get; set; }
        public object Overtime { get; set; }
        public object OvertimeBalance { get; set; } //t_remanent
        public object OvertimeHistoryHoursFromBusinessDays { get; set; } //t_plus50
        public object OvertimeHistoryHoursFromHolidays { get; set; } //t_plus100
        public object OvertimeHistoryDaysFromHolidays { get; set; }  //t_plus_blok
        /// <summary>
        /// The 50 and 100 figures, and their ToCollect forms, sit apart from the history fields
        /// marked above.
        /// </summary>
        public object Overtime100 { get; set; }
        public object Overtime50 { get; set; }
        public object SpecialEnvironmentWork { get; set; }
        public object D50 { get; set; }
        public object D100 { get; set; }
        public object Overtime50ToCollect { get; set; }
        public object Overtime100ToCollect { get; set; }
    }

    /// <summary>
    /// One absence cell; Index gives its position and Value its content.
    /// </summary>
    public class WorkTimeExportModelAbsence
    {
        public object Value { get; set; }
        public int ColumnId { get; set; } //Business ID
        public int Index { get; set; }
    }
}
}
