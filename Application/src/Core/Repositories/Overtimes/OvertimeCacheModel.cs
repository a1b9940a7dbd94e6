/*
 * Models one user's overtime for one date and turns it into sums and display strings for a
 * calendar cell. Amounts are milliseconds and are turned into TimeSpan values only when shown. The
 * Collected and Destinations lists of OvertimeCollectCacheModel are summed field by field and
 * combined with the inherited overtime getters to give balance, received and free figures.
 * GetTooltip and GetDescription build the text, colors and received/left parts shown to users from
 * those same figures.
 */
using Domain;
using Domain.CalendarDays;
using Domain.Common;
using Domain.Helpers;
using Domain.Overtimes;
using Domain.StringBuilderPools;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Application.Core.Repositories.Overtimes
{
    public class OvertimeCacheModel : Domain.Abstractions.OvertimeUnit, IOvertimeReport
    {
        public Guid CompanyId { get; set; }
        public string UserId { get; set; }
        public double OvertimeFromWorkedDays { get; set; }
        public double OvertimeFromHolidays { get; set; }
        public int DaysToCollect { get; set; }
        public ICollection<OvertimeCollectCacheModel> Destinations { get; set; }
        public ICollection<OvertimeCollectCacheModel> Collected { get; set; }

        /// <summary>
        /// Both lists start empty, so the summing loops and tooltip loops work on a new instance
        /// without null checks.
        /// </summary>
        public OvertimeCacheModel()
        {
            Destinations = new List<OvertimeCollectCacheModel>();
            Collected = new List<OvertimeCollectCacheModel>();
        }

        /// <summary>
        /// Only the date part of day is kept, and any time of day is dropped.
        /// </summary>
        public OvertimeCacheModel(string userId, DateTime day, Guid companyId) : this()
        {
            UserId = userId;
            Date = day.Date;
            CompanyId = companyId;
        }

        /// <summary>
        /// True only when the sum is strictly below zero, so a balance of exactly zero does not
        /// count as negative.
        /// </summary>
        public bool HasNegativeBalance()
        {
            return GetNegativeBalance() < 0;
        }

        /// <summary>
        /// True when worked-day overtime is positive and collected work hours match it, or when
        /// days are due, collected days match them and collected holiday hours match holiday
        /// overtime. A 0.00001 tolerance absorbs floating-point drift. Example: 3600000 ms of
        /// overtime with two collects of 1800000 sums to 3600000, so the day counts as received.
        /// </summary>
        public bool Received()
        {
            var overtimeFromWorkedDayParts = GetOvertimeFromWorkedDays();
            var overtimeFromWorkedDay = overtimeFromWorkedDayParts > 0 && Math.Abs(GetCollectedWorkHours() - overtimeFromWorkedDayParts) < 0.00001;

            var daysToCollect = GetOvertimeDays();
            var oneDayOvertime = daysToCollect > 0 && Math.Abs(GetCollectedDays() - daysToCollect) < 0.00001;

            var overtimeFromHolidaysParts = GetOvertimeFromHolidays();
            // Holiday hours count only once the day condition holds, so with no days due this is
            // false even when the holiday hours match.
            var overtimeFromHolidays = oneDayOvertime &&
                Math.Abs(GetCollectedHolidays() - overtimeFromHolidaysParts) < 0.00001;

            return overtimeFromWorkedDay || overtimeFromHolidays;
        }

        /// <summary>
        /// Adds worked-day overtime, destination work hours and collected work hours. Example:
        /// -7200000 + 3600000 + 0 = -3600000, which HasNegativeBalance reports as negative.
        /// </summary>
        public double GetNegativeBalance()
        {
            return GetOvertimeFromWorkedDays() + GetDestinationsWorkHours() + GetCollectedWorkHours();
        }

        private double GetDestinationsWorkHours()
        {
            double destinationHoursCollected = 0;

            foreach (var destination in Destinations)
            {
                destinationHoursCollected += destination.WorkHoursCollected;
            }

            return destinationHoursCollected;
        }

        private double GetCollectedDays()
        {
            double daysCollected = 0;

            foreach (var collect in Collected)
            {
                daysCollected += collect.DaysCollected;
            }

            return daysCollected;
        }

        private double GetCollectedHolidays()
        {
            double holidayHoursCollected = 0;

            foreach (var collected in Collected)
            {
                holidayHoursCollected += collected.HolidayHoursCollected;
            }

            return holidayHoursCollected;
        }

        private double GetCollectedWorkHours()
        {
            double workHoursCollected = 0;

            foreach (var collected in Collected)
            {
                workHoursCollected += collected.WorkHoursCollected;
            }

            return workHoursCollected;
        }

        public bool HasOpenedDays()
        {
            return GetOvertimeDays() > 0;
        }

        /// <summary>
        /// The free balance is worked-day overtime minus received work time, so this is false once
        /// all of it is received or when overtime is zero or negative.
        /// </summary>
        public bool HasOpenedWorkHours()
        {
            return GetFreeWorkHoursBalance() > 0;
        }

        public bool HasOpenedHolidayHours()
        {
            return GetFreeHolidayHours() > 0;
        }

        /// <summary>
        /// Gives the same difference as GetFreeWorkHoursBalance, since both subtract the summed
        /// WorkHoursCollected of Collected.
        /// </summary>
        public double GetFreeReceivedWorkHours()
        {
            return GetOvertimeFromWorkedDays() - GetCollectedWorkHours();
        }

        public double GetFreeHolidayHours()
        {
            return GetOvertimeFromHolidays() - GetReceivedHolidays();
        }

        public double GetFreeWorkHoursBalance()
        {
            return GetOvertimeFromWorkedDays() - GetReceivedWorkTime();
        }

        /// <summary>
        /// Builds a header with the date, working-time standard and hours worked, then one labelled
        /// line for each non-zero overtime, night, transfer and transfer-history value. Labels come
        /// from StaticTranslations, except the three history labels, which are fixed text.
        /// </summary>
        private string GetOvertimeTooltip(string language, ErpSystemSettings erpSystemSettings)
        {
            // The text is taken with ToString inside the using block, while the acquired builder
            // is still held.
            using (var pooledObject = StringBuilderPool.Acquire())
            {
                var tooltipBuilder = pooledObject.Builder;

                // Writes ": value" and a line break after the label that was just appended, so
                // each label and its value share one line.
                void ApplyValue(string value)
                {
                    tooltipBuilder.Append(": ");
                    tooltipBuilder.Append(value);
                    tooltipBuilder.AppendLine();
                }

                tooltipBuilder.Append(Date.ToString("yyyy-MM-dd"));
                tooltipBuilder.AppendLine();

                tooltipBuilder.Append(StaticTranslations.Translate(StaticTranslations.Keys.WorkingTimeStandard, erpSystemSettings, language));
                ApplyValue(Schedule.ToShortTime());

                tooltipBuilder.Append(StaticTranslations.Translate(StaticTranslations.Keys.HoursWorked, erpSystemSettings, language));
                ApplyValue(HoursWorked.ToShortTime());

                tooltipBuilder.AppendLine();

                bool hasOvertime = false;

                // An overtime line appears only when the value differs from its transferred part.
                // Example: 3600000 of overtime with 3600000 transferred shows no worked-day line,
                // but the transfer line below still shows.
                if (GetOvertimeFromWorkedDays() - WorkedHoursTransferred != 0)
                {
                    hasOvertime = true;
                    tooltipBuilder.Append(StaticTranslations.Translate(StaticTranslations.Keys.OvertimeFromWorkedDays, erpSystemSettings, language));
                    ApplyValue(GetOvertimeFromWorkedDays().ToShortTime());
                }

                if (GetOvertimeFromHolidays() - HolidayHoursTransferred != 0)
                {
                    hasOvertime = true;
                    tooltipBuilder.Append(StaticTranslations.Translate(StaticTranslations.Keys.OvertimeFromHolidays,
                        erpSystemSettings, language));
                    ApplyValue(GetOvertimeFromHolidays().ToShortTime());
                }

                if (GetOvertimeDays() - DaysTransferred != 0)
                {
                    hasOvertime = true;
                    tooltipBuilder.Append(StaticTranslations.Translate(StaticTranslations.Keys.DaysToCollect,
                        erpSystemSettings, language));
                    ApplyValue(GetOvertimeDays().ToString(CultureInfo.InvariantCulture));
                }

                // Night hours are listed but do not set hasOvertime, so on their own they do not
                // add the closing blank line.
                var night = GetNightHours();
                if (night > 0)
                {
                    tooltipBuilder.Append(StaticTranslations.Translate(StaticTranslations.Keys.NightHours, erpSystemSettings, language));
                    ApplyValue(night.ToShortTime());
                }

                if (WorkedHoursTransferred != 0)
                {
                    hasOvertime = true;
                    tooltipBuilder.Append(StaticTranslations.Translate(StaticTranslations.Keys.TransferredFromWorkedDays, erpSystemSettings, language));
                    ApplyValue(WorkedHoursTransferred.ToShortTime());
                }

                if (HolidayHoursTransferred != 0)
                {
                    hasOvertime = true;
                    tooltipBuilder.Append(StaticTranslations.Translate(StaticTranslations.Keys.TransferredFromHolidays, erpSystemSettings, language));
                    ApplyValue(HolidayHoursTransferred.ToShortTime());
                }

                if (DaysTransferred != 0)
                {
                    hasOvertime = true;
                    tooltipBuilder.Append(StaticTranslations.Translate(StaticTranslations.Keys.TransferredDays, erpSystemSettings, language));
                    ApplyValue(DaysTransferred.ToString(CultureInfo.InvariantCulture));
                }

                // The history lines also leave hasOvertime unchanged.
                if (WorkedHoursTransferredHistory != 0)
                {
                    tooltipBuilder.Append("Przeniesiono godziny na następny okres z dni roboczych");
                    ApplyValue(WorkedHoursTransferredHistory.ToShortTime());
                }

                if (HolidayHoursTransferredHistory != 0)
                {
                    tooltipBuilder.Append("Przeniesiono godziny na następny okres z dni wolnych od pracy");
                    ApplyValue(HolidayHoursTransferredHistory.ToShortTime());
                }

                if (DaysTransferredHistory != 0)
                {
                    tooltipBuilder.Append("Przeniesiono dni na następny okres za pracę w dniu wolnym");
                    ApplyValue(DaysTransferredHistory.ToString());
                }

                // A blank line separates the overtime block from the collect entries that
                // GetTooltip appends after it.
                if (hasOvertime)
                {
                    tooltipBuilder.AppendLine();
                }

                return tooltipBuilder.ToString();
            }
        }

        public double GetReceivedDays()
        {
            double daysCollected = 0;

            foreach (var collect in Collected)
            {
                daysCollected += collect.DaysCollected;
            }

            return daysCollected;
        }

        public double GetReceivedWorkTime()
        {
            double workHoursCollected = 0;

            foreach (var collected in Collected)
            {
                workHoursCollected += collected.WorkHoursCollected;
            }

            return workHoursCollected;
        }

        public double GetReceivedHolidays()
        {
            double holidayHoursCollected = 0;

            foreach (var collected in Collected)
            {
                holidayHoursCollected += collected.HolidayHoursCollected;
            }

            return holidayHoursCollected;
        }

        /// <summary>
        /// Joins an optional received/left header, the main block from GetOvertimeTooltip, and one
        /// line for each collect and destination entry. newLine separates only the header and the
        /// entries, because the main block uses AppendLine and so always uses Environment.NewLine.
        /// </summary>
        public string GetTooltip(string language, ErpSystemSettings erpSystemSettings, bool showMainInformation = true,
            int? srcId = null, string newLine = null, bool showReceivedLeftBar = false)
        {
            StringBuilder tooltip = new StringBuilder();

            if (newLine == null)
            {
                newLine = Environment.NewLine;
            }

            if (showReceivedLeftBar)
            {
                string received = StaticTranslations.Translate(StaticTranslations.Keys.Received, erpSystemSettings, language);
                string left = StaticTranslations.Translate(StaticTranslations.Keys.Left, erpSystemSettings, language);
                tooltip.Append(received + "/" + left + newLine + newLine);
            }

            if (showMainInformation)
            {
                tooltip.Append(GetOvertimeTooltip(language, erpSystemSettings));
            }

            foreach (var collect in Collected)
            {
                // When srcId is null every entry is included; otherwise only matching SourceId
                // values are, so srcId 5 keeps just the entries from source 5.
                if (!srcId.HasValue || collect.SourceId == srcId.Value)
                {
                    tooltip.Append(collect.GetCollectTooltip() + newLine);
                }
            }

            foreach (var destination in Destinations)
            {
                if (!srcId.HasValue || destination.SourceId == srcId.Value)
                {
                    tooltip.Append(destination.GetDestinationTooltip() + newLine);
                }
            }

            return tooltip.ToString();
        }

        (string hourInformation, string monthInformation, string amountInformation, string dayRangeInformation, string timeRangeInformation) IOvertimeReport.GetDescription(
            string language, ErpSystemSettings erpSystemSettings, bool convertToShortcut, bool allowEmptyValues) =>
            GetDescription(language, erpSystemSettings, convertToShortcut, allowEmptyValues);

        /// <summary>
        /// The IOvertimeReport version above forwards here, and tuples convert by position, so
        /// value becomes hourInformation, color becomes monthInformation, and so on.
        /// </summary>
        public (string value, string color, string gradient, string overtimeReceived, string overtimeLeft) GetDescription(
            string language, ErpSystemSettings erpSystemSettings, bool convertToShortcut = true, bool allowEmptyValues = true)
        {
            string overtimeReceived = string.Empty;
            string overtimeLeft = string.Empty;
            // Overtime starts as worked-day overtime, and received work time is added back only
            // when nothing is marked to transfer or has been transferred. Example: 3600000 plus
            // 1800000 received gives 5400000, shown as 90 when convertToShortcut is false.
            double overtime = GetOvertimeFromWorkedDays();

            if (WorkedHoursToTransfer == 0 && WorkedHoursTransferred == 0)
            {
                var received = GetReceivedWorkTime();
                overtime += received;
            }

            // With convertToShortcut the value is ToShortTime text; otherwise it is the total
            // minutes formatted with the culture from GetPolishCulture.
            string overtimeValue = convertToShortcut ? TimeSpan.FromMilliseconds(overtime).ToShortTime() : TimeSpan.FromMilliseconds(overtime).TotalMinutes.ToString(Constants.Culture.GetPolishCulture());

            string value = "";
            string color = "";

            // Positive and negative overtime get different colors, and overtime of exactly zero
            // leaves value and color empty.
            if (overtime > 0)
            {
                value = overtimeValue;
                color = "#2196f3";
            }
            else if (overtime < 0)
            {
                value = overtimeValue;
                color = "#F44336";
            }

            var workTimeReceived = GetReceivedWorkTime();

            // Received and left amounts are split out only when something was received and it is
            // less than the shown total. With the example above this gives 30 minutes received and
            // 60 left.
            if (workTimeReceived > 0 && workTimeReceived < overtime)
            {
                overtimeReceived = TimeSpan.FromMilliseconds(workTimeReceived).ToShortTime();
                overtimeLeft = TimeSpan.FromMilliseconds(overtime - workTimeReceived).ToShortTime();
            }

            double overtimeFromHolidays = GetOvertimeFromHolidays();
            // Despite its name, this local holds the day count from GetOvertimeDays.
            double overtimeFromWorkedDays = GetOvertimeDays();

            // Due days append the translated day label and holiday overtime appends its time in
            // parentheses to the hours text. Either one forces the positive color, even when
            // worked-hour overtime was negative.
            if (overtimeFromWorkedDays > 0 ||
                overtimeFromHolidays > 0)
            {
                if (overtimeFromWorkedDays != 0)
                {
                    value += StaticTranslations.Translate(StaticTranslations.Keys.Day, erpSystemSettings, language);
                }

                if (overtimeFromHolidays != 0)
                {
                    var valueOvertimeFromHolidays = convertToShortcut ? TimeSpan.FromMilliseconds(overtimeFromHolidays).ToShortTime() : TimeSpan.FromMilliseconds(overtimeFromHolidays).TotalMinutes.ToString(Constants.Culture.GetPolishCulture());
                    value += "(" + valueOvertimeFromHolidays + ")";
                }

                color = "#2196f3";
            }

            var overtimeFromHolidaysReceived = GetReceivedHolidays();
            // When holiday hours are partly received, this pair overwrites any worked-hour
            // received/left pair set above.
            if (overtimeFromHolidaysReceived > 0 && overtimeFromHolidaysReceived < overtimeFromHolidays)
            {
                overtimeReceived = TimeSpan.FromMilliseconds(overtimeFromHolidaysReceived).ToShortTime();
                overtimeLeft = TimeSpan.FromMilliseconds(overtimeFromHolidays - overtimeFromHolidaysReceived).ToShortTime();
            }

            // Collected days replace the whole text with the received label, while collected hours
            // do so only when overtime is zero and otherwise keep the hours text. Both switch to
            // the collected color.
            if (DaysCollected > 0)
            {
                value = StaticTranslations.Translate(StaticTranslations.Keys.Received, erpSystemSettings, language);
                color = "#673AB7";
            }

            if (HoursCollected > 0)
            {
                if (overtime == 0)
                {
                    value = StaticTranslations.Translate(StaticTranslations.Keys.Received, erpSystemSettings, language);
                }

                color = "#673AB7";
            }

            // When empty values are not allowed, an empty cell becomes zero in the current format,
            // "00:00" or "0".
            if (!allowEmptyValues && string.IsNullOrWhiteSpace(value))
            {
                value = convertToShortcut ? "00:00" : "0";
            }

            // The third element is always this same text color, returned in the gradient slot.
            var textColor = "#FFFFFF";
            return (value, color, textColor, overtimeReceived, overtimeLeft);
        }
    }
}
