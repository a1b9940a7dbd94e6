/*
 * Holds one period's time figures as doubles and tracks overtime in three stages for each
 * category: pending (ToTransfer), Transferred and TransferredHistory. The Get methods sum the
 * three stages of one category. ClearToTransfer closes a period by moving pending plus
 * transferred, less what an Overtime or OvertimeSummary reports as received, into history.
 * AddHoursFromOvertime and RemoveHoursFromOvertime add or subtract another unit's figures field by
 * field so an aggregate can follow its parts, and ClearHours resets them. The NotMapped TimeSpan
 * views read the stored doubles as milliseconds.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain.Abstractions
{
    public abstract class OvertimeUnit
    {
        public int Id { get; set; }

        public DateTime Date { get; set; }

        public double Break { get; set; } = 0;

        // unables sorting
        [NotMapped]
        public TimeSpan ScheduleTimeSpan => TimeSpan.FromMilliseconds(Schedule);

        public double Schedule { get; set; } = 0;

        // unables sorting
        [NotMapped]
        public TimeSpan HoursWorkedTimeSpan => TimeSpan.FromMilliseconds(HoursWorked);

        public double HoursWorked { get; set; } = 0;

        public double DaysCollected { get; set; } = 0;

        public double HoursCollected { get; set; } = 0;

        public double HolidayHoursCollected { get; set; } = 0;

        public double DaysToTransfer { get; set; } = 0;

        public double HolidayHoursTotalToTransfer { get; set; } = 0;

        public double NightHolidayHoursTotalToTransfer { get; set; } = 0;

        public double WorkedHoursToTransfer { get; set; } = 0;

        public double NightWorkedHoursToTransfer { get; set; } = 0;

        public double HolidayHoursToTransfer { get; set; } = 0;

        public double NightHolidayHoursToTransfer { get; set; } = 0;

        public double DaysTransferred { get; set; } = 0;

        public double HolidayHoursTotalTransferred { get; set; } = 0;

        public double NightHolidayHoursTotalTransferred { get; set; } = 0;

        // unables sorting
        [NotMapped]
        public TimeSpan WorkedHoursTransferredTimeSpan => TimeSpan.FromMilliseconds(WorkedHoursTransferred);

        public double WorkedHoursTransferred { get; set; } = 0;

        public double NightWorkedHoursTransferred { get; set; } = 0;

        public double HolidayHoursTransferred { get; set; } = 0;

        public double NightHolidayHoursTransferred { get; set; } = 0;

        public double DaysTransferredHistory { get; set; } = 0;

        // unables sorting
        [NotMapped]
        public TimeSpan WorkedHoursTransferredHistoryTimeSpan => TimeSpan.FromMilliseconds(WorkedHoursTransferredHistory);

        public double WorkedHoursTransferredHistory { get; set; } = 0;

        public double NightWorkedHoursTransferredHistory { get; set; } = 0;

        public double HolidayHoursTransferredHistory { get; set; } = 0;

        public double NightHolidayHoursTransferredHistory { get; set; } = 0;

        public double HolidayHoursTotalTransferredHistory { get; set; } = 0;

        public double NightHolidayHoursTotalTransferredHistory { get; set; } = 0;

        /// <summary>
        /// A unit counts as closed once the worked, holiday or day history value is positive. Night
        /// and Total history values are not checked, and a negative history leaves the unit open.
        /// </summary>
        public bool IsClosed()
        {
            bool result = WorkedHoursTransferredHistory > 0 || HolidayHoursTransferredHistory > 0 || DaysTransferredHistory > 0;
            return result;
        }

        /// <summary>
        /// Night overtime from worked days, summed over the pending, history and transferred
        /// stages.
        /// </summary>
        public double GetNightOvertimeFromWorkedDays()
        {
            return NightWorkedHoursToTransfer + NightWorkedHoursTransferredHistory + NightWorkedHoursTransferred;
        }

        /// <summary>
        /// Uses the same three-stage sum for night holiday hours.
        /// </summary>
        public double GetNightOvertimeFromHolidays()
        {
            return NightHolidayHoursToTransfer + NightHolidayHoursTransferredHistory + NightHolidayHoursTransferred;
        }

        /// <summary>
        /// Sums the three NightHolidayHoursTotal stages: pending, history and transferred.
        /// </summary>
        public double GetOvertimeFromDays()
        {
            return NightHolidayHoursTotalToTransfer + NightHolidayHoursTotalTransferredHistory + NightHolidayHoursTotalTransferred;
        }

        /// <summary>
        /// Adds all nine night fields: worked, holiday and holiday-total night hours, each in the
        /// pending, transferred and history stages.
        /// </summary>
        public double GetNightHours()
        {
            return NightHolidayHoursTotalToTransfer + NightWorkedHoursToTransfer + NightHolidayHoursToTransfer + NightHolidayHoursTotalTransferred + NightWorkedHoursTransferred + NightHolidayHoursTransferred + NightWorkedHoursTransferredHistory + NightHolidayHoursTransferredHistory + NightHolidayHoursTotalTransferredHistory;
        }

        /// <summary>
        /// Three-stage sum of worked-day overtime; for example, pending 1.5, history 2 and
        /// transferred 0.5 give 4.
        /// </summary>
        public double GetOvertimeFromWorkedDays()
        {
            return WorkedHoursToTransfer + WorkedHoursTransferredHistory + WorkedHoursTransferred;
        }

        public double GetOvertimeFromHolidays()
        {
            return HolidayHoursToTransfer + HolidayHoursTransferredHistory + HolidayHoursTransferred;
        }

        public double GetOvertimeDays()
        {
            return DaysToTransfer + DaysTransferredHistory + DaysTransferred;
        }

        /// <summary>
        /// Zeroes only the four non-night transferred values; the night transferred fields and
        /// every history field keep their values.
        /// </summary>
        public void ClearTransferred()
        {
            DaysTransferred = 0;
            WorkedHoursTransferred = 0;
            HolidayHoursTransferred = 0;
            HolidayHoursTotalTransferred = 0;
        }

        /// <summary>
        /// Days, worked hours and holiday hours are each folded on their own. A block runs when
        /// something is pending or transferred, or when history is negative, and it replaces
        /// history rather than adding to it.
        /// </summary>
        public void ClearToTransfer()
        {
            if (DaysTransferred != 0 || DaysToTransfer != 0 || DaysTransferredHistory < 0)
            {
                // The received amount comes from the unit itself when it is an Overtime, or is
                // summed over every child when it is an OvertimeSummary. Any other subclass uses
                // 0.
                int receivedDays = 0;
                if (this is Overtime)
                    receivedDays = ((Overtime)this).GetReceivedDays();
                if (this is OvertimeSummary)
                    foreach (var item in ((OvertimeSummary)this).Overtimes)
                        receivedDays += item.GetReceivedDays();

                // Example: DaysToTransfer 2, DaysTransferred 1 and 1 received give history 2. With
                // history -1 and nothing pending or transferred, the block still runs and history
                // becomes 0 minus received.
                DaysTransferredHistory = DaysToTransfer + DaysTransferred - receivedDays;
                DaysToTransfer = 0;
                DaysTransferred = 0;
            }

            if (WorkedHoursTransferred != 0 || WorkedHoursToTransfer != 0 || WorkedHoursTransferredHistory < 0)
            {
                double receivedWorkTime = 0;
                if (this is Overtime)
                    receivedWorkTime = ((Overtime)this).GetReceivedWorkTime();
                if (this is OvertimeSummary)
                    foreach (var item in ((OvertimeSummary)this).Overtimes)
                        receivedWorkTime += item.GetReceivedWorkTime();

                // Worked hours use the same formula; for example, pending 3 plus transferred 1
                // minus received 2 leaves history 2.
                WorkedHoursTransferredHistory = WorkedHoursToTransfer + WorkedHoursTransferred - receivedWorkTime;
                WorkedHoursToTransfer = 0;
                WorkedHoursTransferred = 0;
            }

            // Holiday hours follow the same rule. No night or Total field is touched by this
            // method.
            if (HolidayHoursTransferred != 0 || HolidayHoursToTransfer != 0 || HolidayHoursTransferredHistory < 0)
            {
                double receivedHolidays = 0;
                if (this is Overtime)
                    receivedHolidays = ((Overtime)this).GetReceivedHolidays();
                if (this is OvertimeSummary)
                    foreach (var item in ((OvertimeSummary)this).Overtimes)
                        receivedHolidays += item.GetReceivedHolidays();

                HolidayHoursTransferredHistory = HolidayHoursToTransfer + HolidayHoursTransferred - receivedHolidays;
                HolidayHoursToTransfer = 0;
                HolidayHoursTransferred = 0;
            }
        }

        /// <summary>
        /// Resets schedule, break, worked time and all pending and collected figures. With the flag
        /// set it also resets transferred values and the two Total history fields. The day, worked
        /// and holiday history fields and their night counterparts are left as they are, so
        /// IsClosed gives the same answer afterwards.
        /// </summary>
        public void ClearHours(bool recalculateTransferredHours)
        {
            Schedule = 0;
            Break = 0;
            HoursWorked = 0;

            WorkedHoursToTransfer = 0;
            HolidayHoursToTransfer = 0;

            DaysToTransfer = 0;

            DaysCollected = 0;
            HoursCollected = 0;
            HolidayHoursCollected = 0;

            HolidayHoursTotalToTransfer = 0;

            NightWorkedHoursToTransfer = 0;
            NightHolidayHoursToTransfer = 0;
            NightHolidayHoursTotalToTransfer = 0;

            if (recalculateTransferredHours)
            {
                WorkedHoursTransferred = 0;
                HolidayHoursTransferred = 0;

                DaysTransferred = 0;

                HolidayHoursTotalTransferred = 0;
                HolidayHoursTotalTransferredHistory = 0;

                NightWorkedHoursTransferred = 0;
                NightHolidayHoursTransferred = 0;
                NightHolidayHoursTotalTransferred = 0;
                NightHolidayHoursTotalTransferredHistory = 0;
            }
        }

        /// <summary>
        /// Mirrors AddHoursFromOvertime field by field, so removing a unit that was added with the
        /// same flag restores the earlier totals, up to double rounding. The only history fields
        /// changed are the two Total history fields, and only when the flag is set.
        /// </summary>
        public void RemoveHoursFromOvertime(OvertimeUnit overtime, bool recalculateTransferredHours)
        {
            Schedule -= overtime.Schedule;
            Break -= overtime.Break;
            HoursWorked -= overtime.HoursWorked;

            WorkedHoursToTransfer -= overtime.WorkedHoursToTransfer;
            NightWorkedHoursToTransfer -= overtime.NightWorkedHoursToTransfer;
            HolidayHoursToTransfer -= overtime.HolidayHoursToTransfer;
            NightHolidayHoursToTransfer -= overtime.NightHolidayHoursToTransfer;

            HolidayHoursTotalToTransfer -= overtime.HolidayHoursTotalToTransfer;
            NightHolidayHoursTotalToTransfer -= overtime.NightHolidayHoursTotalToTransfer;

            DaysToTransfer -= overtime.DaysToTransfer;
            DaysCollected -= overtime.DaysCollected;

            HoursCollected -= overtime.HoursCollected;
            HolidayHoursCollected -= overtime.HolidayHoursCollected;

            // Without the flag, transferred values are left unchanged, so the caller must pass the
            // same flag that was used when adding.
            if (recalculateTransferredHours)
            {
                WorkedHoursTransferred -= overtime.WorkedHoursTransferred;
                NightWorkedHoursTransferred -= overtime.NightWorkedHoursTransferred;
                HolidayHoursTransferred -= overtime.HolidayHoursTransferred;
                NightHolidayHoursTransferred -= overtime.NightHolidayHoursTransferred;

                HolidayHoursTotalTransferred -= overtime.HolidayHoursTotalTransferred;
                NightHolidayHoursTotalTransferred -= overtime.NightHolidayHoursTotalTransferred;
                HolidayHoursTotalTransferredHistory -= overtime.HolidayHoursTotalTransferredHistory;
                NightHolidayHoursTotalTransferredHistory -= overtime.NightHolidayHoursTotalTransferredHistory;

                DaysTransferred -= overtime.DaysTransferred;
            }
        }

        /// <summary>
        /// Adds another unit's figures into this one; for example, Schedule 8 here plus 7.5 from
        /// the other gives 15.5. Transferred values and the two Total history fields move only when
        /// recalculateTransferredHours is true.
        /// </summary>
        public void AddHoursFromOvertime(OvertimeUnit overtime, bool recalculateTransferredHours)
        {
            Schedule += overtime.Schedule;
            Break += overtime.Break;
            HoursWorked += overtime.HoursWorked;

            WorkedHoursToTransfer += overtime.WorkedHoursToTransfer;
            NightWorkedHoursToTransfer += overtime.NightWorkedHoursToTransfer;

            HolidayHoursToTransfer += overtime.HolidayHoursToTransfer;
            NightHolidayHoursToTransfer += overtime.NightHolidayHoursToTransfer;

            HolidayHoursTotalToTransfer += overtime.HolidayHoursTotalToTransfer;
            NightHolidayHoursTotalToTransfer += overtime.NightHolidayHoursTotalToTransfer;

            DaysToTransfer += overtime.DaysToTransfer;
            DaysCollected += overtime.DaysCollected;

            HoursCollected += overtime.HoursCollected;
            HolidayHoursCollected += overtime.HolidayHoursCollected;

            if (recalculateTransferredHours)
            {
                WorkedHoursTransferred += overtime.WorkedHoursTransferred;
                NightWorkedHoursTransferred += overtime.NightWorkedHoursTransferred;

                HolidayHoursTransferred += overtime.HolidayHoursTransferred;
                NightHolidayHoursTransferred += overtime.NightHolidayHoursTransferred;

                HolidayHoursTotalTransferred += overtime.HolidayHoursTotalTransferred;
                NightHolidayHoursTotalTransferred += overtime.NightHolidayHoursTotalTransferred;
                HolidayHoursTotalTransferredHistory += overtime.HolidayHoursTotalTransferredHistory;
                NightHolidayHoursTotalTransferredHistory += overtime.NightHolidayHoursTotalTransferredHistory;
                DaysTransferred += overtime.DaysTransferred;
            }
        }

        // różnica w cz. przepracowanym
        public double Diff()
        {
            // The result is worked plus collected time minus schedule and break. Schedule 8, Break
            // 0.5, HoursWorked 9 and nothing collected give 0.5, while HoursWorked 8 gives -0.5.
            // Only DaysCollected above 1 returns 0; exactly 1 still computes the difference.
            if (DaysCollected > 1)
                return 0;
            else
                return (Schedule + Break - HoursWorked - HoursCollected - HolidayHoursCollected) * -1;
        }

        /// <summary>
        /// Adds to pending days and to the pending holiday-total hours, day and night, in one call,
        /// with no capping.
        /// </summary>
        public void AddOvertimeDays(double days, double totalHours, double nightTotalHours)
        {
            DaysToTransfer += days;
            HolidayHoursTotalToTransfer += totalHours;
            NightHolidayHoursTotalToTransfer += nightTotalHours;
        }

        public void AddOvertimeFromHolidays(double overtime, double nightOvertime)
        {
            // The night part is capped at the total: overtime 2 with night 3 records night 2. When
            // overtime is negative, the cap pulls night down to that negative value.
            if (nightOvertime > overtime) nightOvertime = overtime;
            HolidayHoursToTransfer += overtime;
            NightHolidayHoursToTransfer += nightOvertime;
        }

        /// <summary>
        /// Unlike the holiday variant, night overtime is added without capping at the total.
        /// </summary>
        public void AddOvertimeFromWorkDays(double overtime, double nightOvertime)
        {
            WorkedHoursToTransfer += overtime;
            NightWorkedHoursToTransfer += nightOvertime;
        }
    }
}
