/*
 * Flat per-user overtime row filled from OvertimeSummaryCacheModel by the map in OvertimeProfile.
 * It carries the export status, schedule, worked and collected hours, transfer counters, and
 * balance and paid amounts. Properties named like those of the cache model are copied by name.
 */
using System;
using Application.Core.Models;

namespace Application.Core.Repositories.Overtimes
{
    public class OvertimeSummaryDxModel : IOvertimeDxModel
    {
        public int Id { get; set; }
        public OvertimeExportStatus ExportStatus { get; set; }
        public string? DisplayName { get; set; }
        public string GroupName { get; set; }
        public string UserId { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Both are nullable, so a row may lack a start or end day.
        /// </summary>
        public DateOnly? StartDate { get; set; }
        public DateOnly? EndDate { get; set; }
        public double Schedule { get; set; }
        public double HoursWorked { get; set; }
        public double DxTotalFromWorkdaysMilliseconds { get; set; }
        public double HoursCollected { get; set; }
        public double WorkedHoursToTransfer { get; set; }
        public double WorkedHoursTransferred { get; set; }
        public double DxTotalFromHolidaysMilliseconds { get; set; }
        public double HolidayHoursCollected { get; set; }
        public double HolidayHoursToTransfer { get; set; }
        public double HolidayHoursTransferred { get; set; }
        public double DxTotalDays { get; set; }
        public double DaysCollected { get; set; }
        public double DaysToTransfer { get; set; }
        public double DaysTransferred { get; set; }
        /// <summary>
        /// The profile map computes these three from the cache model's methods; NightDayHours takes
        /// GetOvertimeFromDays.
        /// </summary>
        public double NightWorkedHours { get; set; }
        public double NightHolidayHours { get; set; }
        public double NightDayHours { get; set; }
        public double BalanceTimeFromWorkdaysMilliseconds { get; set; }
        public double BalanceTimeFromHolidaysMilliseconds { get; set; }
        public double PayedTimeFromWorkdaysMilliseconds { get; set; }
        public double PayedTimeFromHolidaysMilliseconds { get; set; }


	}
}
