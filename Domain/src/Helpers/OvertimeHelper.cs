/*
 * Supplies fixed column definitions for overtime tables, each pairing a translation key with a
 * short column label. Two lists are defined: a full twelve-column set, and a user-application
 * variant that keeps the first nine entries in the same order.
 */
using static Domain.Helpers.StaticTranslations;

namespace Domain.Helpers
{
    public static class OvertimeHelper
    {
        public const string AutoReceiveSubstantiationText = "Automatyczny odbior nadgodzin";

        public static List<(Keys text, string shortText)> TableColumns
        {
            // The getter builds a new list on every read, so a caller that edits the returned list
            // does not change what later reads return.
            get =>
            [
                (Keys.OvertimeFromWorkedDays, "NR"),
                (Keys.OvertimeFromHolidays, "NŚ"),
                (Keys.DaysToCollect, "ND"),
                (Keys.ReceivedOvertimeFromWorkedDays, "OR"),
                (Keys.ReceivedOvertimeFromHolidays, "OŚ"),
                (Keys.ReceivedDays, "OD"),
                (Keys.BalanceOvertimeFromWorkedDays, "BR"),
                (Keys.BalanceOvertimeFromHolidays, "BŚ"),
                (Keys.BalanceDaysToCollect, "BD"),
                (Keys.TransferredFromWorkedDays, "PR"),
                (Keys.TransferredFromHolidays, "PŚ"),
                (Keys.TransferredDays, "PD")
            ];
        }

        public static List<(Keys text, string shortText)> TableColumnsUserApplicationVariant
        {
            // Matches the first nine entries of TableColumns and leaves out the three transferred
            // columns, so edits to shared columns must be made in both lists.
            get =>
            [
                (Keys.OvertimeFromWorkedDays, "NR"),
                (Keys.OvertimeFromHolidays, "NŚ"),
                (Keys.DaysToCollect, "ND"),
                (Keys.ReceivedOvertimeFromWorkedDays, "OR"),
                (Keys.ReceivedOvertimeFromHolidays, "OŚ"),
                (Keys.ReceivedDays, "OD"),
                (Keys.BalanceOvertimeFromWorkedDays, "BR"),
                (Keys.BalanceOvertimeFromHolidays, "BŚ"),
                (Keys.BalanceDaysToCollect, "BD")
            ];
        }
    }
}
