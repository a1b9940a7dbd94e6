/*
 * Supplies fixed UI labels and popup notification texts in Polish, English, Russian, Ukrainian and
 * German from two static tables keyed by enums. A caller picks a Keys value, or gets one for a
 * month number from GetMonthKey. It passes that key, the ERP settings and a language code to
 * Translate. Translate looks up the row, swaps in the configured product short name where the
 * Polish text names the portal, and returns the column for that language. TranslateToast follows
 * the same lookup-and-select path for title and message pairs, but it takes no settings and does
 * no substitution. Both tables are built once in static initializers and only read afterwards, and
 * both methods fall back to Polish for unknown language codes.
 */
namespace Domain.Helpers;

/// <summary>
/// The class has no instance state, so the two dictionaries are its only shared data. A duplicate
/// key in either collection initializer makes Add throw while the type initializes, and every later
/// use of the class then fails with TypeInitializationException, not only the call for that key.
/// </summary>
public static class StaticTranslations
{
    /// <summary>
    /// Label keys for the texts in DefaultTranslates. Only members with a row there can be
    /// translated; the others throw in Translate.
    /// </summary>
    public enum Keys
    {
        /// <summary>
        /// WorkingTimeStandard has no explicit value, so it is 0, which is also what default(Keys)
        /// and an unassigned Keys field hold. Passing such a value to Translate returns this row,
        /// for example "Norma czasu pracy" with the default "pl", instead of throwing.
        /// </summary>
        WorkingTimeStandard,
        /// <summary>
        /// Members take consecutive implicit values in declaration order, so HoursWorked is 1,
        /// OvertimeFromWorkedDays is 2 and so on. Inserting a member anywhere but at the end
        /// renumbers every member after it, which changes what any Keys value held or passed as an
        /// integer refers to.
        /// </summary>
        HoursWorked,
        /// <summary>
        /// OvertimeFromWorkedDays and OvertimeFromHolidays are a pair split by day type, and their
        /// rows keep that split in every language, e.g. "Overtime on working days" against
        /// "Overtime on non-working days" in English.
        /// </summary>
        OvertimeFromWorkedDays,
        OvertimeFromHolidays,
        /// <summary>
        /// DaysToCollect is 4. BalanceDaysToCollect below reuses the same wording with a
        /// current-period suffix, so the two rows are edited together to keep the labels aligned.
        /// </summary>
        DaysToCollect,

        /// <summary>
        /// The three Balance keys, 5 to 7, mirror OvertimeFromWorkedDays, OvertimeFromHolidays and
        /// DaysToCollect. Each of their rows is the base wording plus a parenthesised
        /// current-period suffix in all five languages, e.g. "Overtime on working days (for the
        /// current period)".
        /// </summary>
        BalanceOvertimeFromWorkedDays,
        BalanceOvertimeFromHolidays,
        BalanceDaysToCollect,

        /// <summary>
        /// ReceivedOvertimeFromWorkedDays, ReceivedOvertimeFromHolidays and ReceivedDays are 8, 9
        /// and 10, the last values before the three members that are obsolete with error.
        /// </summary>
        ReceivedOvertimeFromWorkedDays,
        ReceivedOvertimeFromHolidays,
        /// <summary>
        /// ReceivedDays renders as "Received days" in English. The shorter Received key further
        /// down gives only "Received" and has a separate row, so changing one does not change the
        /// other.
        /// </summary>
        ReceivedDays,

        /// <summary>
        /// Marked obsolete with error set to true, so any code that names this member fails to
        /// compile; it has no row in DefaultTranslates, so a value cast from an int would also
        /// throw in Translate.
        /// </summary>
        [Obsolete("This property is obsolete.", true)]
        ToPayDays,

        /// <summary>
        /// WorkedHoursToPay keeps value 12, between ToPayDays at 11 and HolidayHoursTotalToPay at
        /// 13. Deleting these three members would shift ToTransferDays from 14 down to 11 and move
        /// every later member down by three.
        /// </summary>
        [Obsolete("This property is obsolete.", true)]
        WorkedHoursToPay,

        /// <summary>
        /// Like the two members before it, this one has no row. Translate cannot return text for it
        /// even through a cast such as (Keys)13, and that call ends in ArgumentException.
        /// </summary>
        [Obsolete("This property is obsolete.", true)]
        HolidayHoursTotalToPay,

        /// <summary>
        /// ToTransferDays is 14, because the three error-obsolete members before it still occupy 11
        /// to 13 even though no code can name them.
        /// </summary>
        ToTransferDays,
        /// <summary>
        /// WorkedHoursToTransfer and HolidayHoursToTransfer, 15 and 16, split transferable overtime
        /// by day type, matching the working and non-working split of OvertimeFromWorkedDays and
        /// OvertimeFromHolidays.
        /// </summary>
        WorkedHoursToTransfer,
        HolidayHoursToTransfer,

        /// <summary>
        /// Day, Received and Left, 17 to 19, are one-word column labels. Translate returns them as
        /// written, because none of their Polish texts contains the product name.
        /// </summary>
        Day,
        Received,
        Left,

        /// <summary>
        /// The Transferred keys, 20 to 22, label amounts already moved, while the ToTransfer keys
        /// above label amounts still to move. The English texts differ only in tense and word
        /// order, "Days to transfer" against "Days transferred".
        /// </summary>
        TransferredFromWorkedDays,
        TransferredFromHolidays,
        TransferredDays,

        /// <summary>
        /// PayedFromWorkedDays, 23, and PayedFromHolidays, 24, carry no Obsolete attribute, so
        /// callers use them without any warning. PayedDays at 25 right after them compiles only
        /// with an obsolete warning.
        /// </summary>
        PayedFromWorkedDays,
        PayedFromHolidays,

        /// <summary>
        /// Obsolete only as a warning, unlike the three members above, so callers still compile and
        /// the PayedDays row in DefaultTranslates keeps serving them.
        /// </summary>
        [Obsolete("This property is obsolete.")]
        PayedDays,

        /// <summary>
        /// NightHours is 26. Every value from here on counts the three error-obsolete members and
        /// PayedDays before it, so removing any of those renumbers this whole block.
        /// </summary>
        NightHours,
        /// <summary>
        /// PatternPeriodTotalHoursToWorkPeriod and PatternPeriodTotalHoursToWorkMonth give the
        /// hours norm for the whole billing period and for one month, rendered in English as "The
        /// norm of hours in the billing period" and "The norm of the month".
        /// </summary>
        PatternPeriodTotalHoursToWorkPeriod,
        PatternPeriodTotalHoursToWorkMonth,
        /// <summary>
        /// TooltipTop describes the hours derived from the working-time Act, and TooltipBottom the
        /// hours planned in the portal. The IsSmaller and IsGreater keys below compare those same
        /// two quantities.
        /// </summary>
        PatternPeriodTotalHoursToWorkTooltipTop,
        /// <summary>
        /// TooltipBottom is the only row whose Polish text contains "e-Pracownik", so it is the
        /// only key for which Translate swaps in ErpSystemSettings.ShortName. When the short name
        /// equals "e-Pracownik", all five texts come back as written.
        /// </summary>
        PatternPeriodTotalHoursToWorkTooltipBottom,
        /// <summary>
        /// IsSmaller and IsGreater, 31 and 32, are the two outcomes of comparing portal-planned
        /// hours with Act-derived hours. Their rows mention the portal but not the product name, so
        /// Translate returns them unchanged whatever ShortName holds.
        /// </summary>
        TheNumberOfHoursPlannedOnThePortalIsSmaller,
        TheNumberOfHoursPlannedOnThePortalIsGreater,
        /// <summary>
        /// PatternPeriodLeftHours and PatternPeriodHoursOverTheLimit label hours still to schedule
        /// and hours over the norm, e.g. "Number of hours left to be scheduled" and "Number of
        /// exceeded hours" in English.
        /// </summary>
        PatternPeriodLeftHours,
        PatternPeriodHoursOverTheLimit,
        /// <summary>
        /// PatternPeriodHolidays is 35. Its row is the longest in the PatternPeriod group,
        /// describing days off in the period that fall on a day other than Sunday.
        /// </summary>
        PatternPeriodHolidays,
        /// <summary>
        /// RodzajOkresuRozliczeniowego, 36, and the three Norma keys below differ from the others
        /// only in the style of the key name. Their rows follow the same five-language order as
        /// every other row, and the key name itself is never shown.
        /// </summary>
        RodzajOkresuRozliczeniowego,
        /// <summary>
        /// MonthShort is 37 and gives an abbreviation with a trailing period in every language,
        /// e.g. "mies." in Polish and "m." in English.
        /// </summary>
        MonthShort,

        /// <summary>
        /// NormaDobowaCzasuPracy, MaksymalnaNormaDobowaCzasuPracy and
        /// SredniotygodniowaNormaCzasuPracy are 38 to 40. Their English texts read "Daily working
        /// time standard", "Max. daily standard of working time" and "Average weekly working time
        /// standard".
        /// </summary>
        NormaDobowaCzasuPracy,
        MaksymalnaNormaDobowaCzasuPracy,
        SredniotygodniowaNormaCzasuPracy,

        /// <summary>
        /// January is 41. GetMonthKey maps each month number with its own switch arm rather than
        /// adding an offset to this value, so reordering the twelve month members would not change
        /// which key it returns.
        /// </summary>
        January,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        /// <summary>
        /// December is 52 and is what GetMonthKey(12) returns. GetMonthKey(13) throws
        /// ArgumentOutOfRangeException rather than landing on Payed at 53.
        /// </summary>
        December,

        /// <summary>
        /// Payed, 53, is a single-word label, "Wypłacono" in Polish and "Paid out" in English. It
        /// is separate from the two PayedFrom keys and from the obsolete PayedDays.
        /// </summary>
        Payed,
        /// <summary>
        /// The application action keys, CancelApplication at 54 through ShowApplication at 60, hold
        /// short button-style texts for acting on an application, e.g. "Cancel application" and
        /// "Reject" in English.
        /// </summary>
        CancelApplication,
        RejectApplication,
        /// <summary>
        /// RejectDeputyApplication and AcceptDeputyApplication act on the deputy of an application,
        /// with texts such as "Reject deputy" and "Accept deputy". They are separate rows from the
        /// plain RejectApplication.
        /// </summary>
        RejectDeputyApplication,
        AcceptDeputyApplication,
        /// <summary>
        /// AcceptInitApplication and AcceptFinalApplication are two distinct acceptance steps,
        /// "Accept initially" and "Accept finally". Each has its own row, so one label can change
        /// without affecting the other.
        /// </summary>
        AcceptInitApplication,
        AcceptFinalApplication,
        /// <summary>
        /// ShowApplication is the last member, value 60. Appending new members after it keeps every
        /// existing value unchanged, and each new member needs its own DefaultTranslates row or
        /// Translate throws for it.
        /// </summary>
        ShowApplication
    }

    /// <summary>
    /// Keys for popup texts held in ToastTranslates.
    /// </summary>
    public enum ToastKeys
    {
        /// <summary>
        /// Zero is reserved as the "no toast" value and has no entry in ToastTranslates, so passing
        /// it to TranslateToast throws.
        /// </summary>
        None = 0,
        /// <summary>
        /// BlockedScheduleEditByOvertime is 1, the first value after None, and the members count up
        /// by one to PublishHrValuesAreNotAllowed at 25. Each of these 25 members has a row in
        /// ToastTranslates.
        /// </summary>
        BlockedScheduleEditByOvertime,
        /// <summary>
        /// The Error and Success keys for creating overtime applications from work time, 2 and 3,
        /// share one title in each language and differ only in Message. The caller chooses the
        /// outcome solely through the key.
        /// </summary>
        WorkTimeCreateOvertimeApplicationForDatesError,
        WorkTimeCreateOvertimeApplicationForDatesSuccess,
        /// <summary>
        /// The four UAOvertimeCollectTask keys, ConfigError, Success, Warning and Error at 4 to 7,
        /// share one title per language and differ only in Message. The Warning message, for
        /// example, reports that some applications may have been cancelled because of an
        /// insufficient overtime balance.
        /// </summary>
        UAOvertimeCollectTaskConfigError,
        UAOvertimeCollectTaskSuccess,
        UAOvertimeCollectTaskWarning,
        UAOvertimeCollectTaskError,
        /// <summary>
        /// PublishHrDataDuplicatedAttributeError, 8, has a Message that asks the user to check
        /// element definitions for duplicated attributes. Its Polish title is also the one used by
        /// PublishHrValuesAreNotAllowed at the end of the enum.
        /// </summary>
        PublishHrDataDuplicatedAttributeError,
        /// <summary>
        /// ChangeScheduleSuccess, Warning and Error, 9 to 11, form a three-way outcome under one
        /// shared title. The Warning message reports that changes for some days were blocked, while
        /// Error reports that the change failed for unknown reasons.
        /// </summary>
        ChangeScheduleSuccess,
        ChangeScheduleWarning,
        ChangeScheduleError,
        /// <summary>
        /// ResourceWrongPasswordPassed, 12, is the failure message for changing additional resource
        /// information. The SetLock, SetUnlock, SetUnlockPartially and ResetLock keys after it, 13
        /// to 16, report the password operations that succeeded.
        /// </summary>
        ResourceWrongPasswordPassed,
        ResourceSetLockSuccess,
        ResourceSetUnlockSuccess,
        /// <summary>
        /// ResourceSetUnlockPartiallySuccess explains a partial unlock by the categories not all
        /// sharing one password. ResourceSetUnlockSuccess, just before it, reports a full unlock.
        /// </summary>
        ResourceSetUnlockPartiallySuccess,
        ResourceResetLockSuccess,
        /// <summary>
        /// PayrollImportSuccess and PayrollImportError are 17 and 18, although their rows come
        /// first in ToastTranslates. Lookup is by key, so the order of the rows in the initializer
        /// has no effect.
        /// </summary>
        PayrollImportSuccess,
        PayrollImportError,
        /// <summary>
        /// The two ApplicationCancelBlocked keys, 19 and 20, share the title "Cannot cancel the
        /// application." and give the reason in Message: either the overtime has already been
        /// settled or the billing period has been closed.
        /// </summary>
        ApplicationCancelBlockedByOvertime,
        ApplicationCancelBlockedByCompletedPayroll,
        /// <summary>
        /// ScheduleCopySuccessful, ScheduleCopyPartiallySuccessful and ScheduleCopyFailed, 21 to
        /// 23, follow the same success, partial and failure pattern as the ChangeSchedule keys,
        /// under a schedule-copy title.
        /// </summary>
        ScheduleCopySuccessful,
        ScheduleCopyPartiallySuccessful,
        ScheduleCopyFailed,
        /// <summary>
        /// ScheduleOvertimeBalanceRecalculateNeeded, 24, reuses the schedule-change title in Polish
        /// and tells the user that the overtime balance has to be recalculated after the change.
        /// </summary>
        ScheduleOvertimeBalanceRecalculateNeeded,
        /// <summary>
        /// PublishHrValuesAreNotAllowed is the last member, 25. Appending after it keeps earlier
        /// values stable, and a new member without a ToastTranslates row makes TranslateToast throw
        /// ArgumentException for it.
        /// </summary>
        PublishHrValuesAreNotAllowed
    }

    /// <summary>
    /// Maps a calendar month number to its label key, so month names can be passed through
    /// Translate.
    /// </summary>
    public static Keys GetMonthKey(int month)
    {
        // Month numbers follow the calendar, 1 for January through 12 for December; 0, 13 or
        // negative values throw ArgumentOutOfRangeException rather than wrapping around.
        return month switch
        {
            1 => Keys.January,
            2 => Keys.February,
            3 => Keys.March,
            4 => Keys.April,
            5 => Keys.May,
            6 => Keys.June,
            7 => Keys.July,
            8 => Keys.August,
            9 => Keys.September,
            10 => Keys.October,
            11 => Keys.November,
            12 => Keys.December,
            _ => throw new ArgumentOutOfRangeException(nameof(month)),
        };
    }

    /// <summary>
    /// Each row holds the five texts in a fixed order: Polish, English, Russian, Ukrainian, German.
    /// Swapping two positions in a row silently shows the wrong language, because the fields are
    /// read by name in Translate.
    /// </summary>
    private static readonly Dictionary<Keys, (string pl, string en, string ru, string ua, string de)>
        DefaultTranslates = new()
        {
            {
                Keys.TheNumberOfHoursPlannedOnThePortalIsSmaller,
                (
                    "Ilość godzin zaplanowana w portalu jest mniejsza niż ilość godzin wynikająca z ustawy o rozliczeniu czasu pracy pracownika",
                    "The number of hours planned on the portal is smaller than the number of hours specified in the Act on the settlement of employee working time",
                    "Количество часов, запланированное на портале, меньше количества часов, указанного в Законе об урегулировании рабочего времени сотрудников",
                    "Кількість годин, запланованих на порталі, менша від кількості годин, зазначеної в Акті обліку робочого часу працівників",
                    "Die auf dem Portal geplante Stundenzahl ist kleiner als die sich aus dem Gesetz über die Abrechnung der Arbeitnehmerarbeitszeit ergebende Stundenzahl"
                )
            },

            {
                Keys.TheNumberOfHoursPlannedOnThePortalIsGreater,
                (
                    "Ilość godzin zaplanowana w portalu jest większa niż ilość godzin wynikająca z ustawy o rozliczeniu czasu pracy pracownika",
                    "The number of hours planned on the portal is greater than the number of hours resulting from the Act on the settlement of employee working time",
                    "Количество часов, запланированное на портале, больше, чем количество часов, вытекающее из Закона об урегулировании рабочего времени сотрудников",
                    "Кількість годин, запланованих на порталі, перевищує кількість годин, зазначену в Акті обліку робочого часу працівників",
                    "Die auf dem Portal geplante Stundenzahl ist größer als die sich aus dem Gesetz über die Abrechnung der Arbeitnehmerarbeitszeit ergebende Stundenzahl"
                )
            },

            { Keys.January, ("Styczeń", "January", "Январь", "Січень", "Januar") },
            { Keys.February, ("Luty", "February", "Февраль", "Лютий", "Februar") },
            { Keys.March, ("Marzec", "March", "Март", "Березень", "März") },
            { Keys.April, ("Kwiecień", "April", "Апрель", "Квітень", "April") },
            { Keys.May, ("Maj", "May", "Май", "Травень", "May") },
            { Keys.June, ("Czerwiec", "June", "Июнь", "Червень", "Juni") },
            { Keys.July, ("Lipiec", "July", "Июль", "Липень", "Juli") },
            { Keys.August, ("Sierpień", "August", "Август", "Серпень", "August") },
            { Keys.September, ("Wrzesień", "September", "Сентябрь", "Вересень", "September") },
            { Keys.October, ("Październik", "October", "Октябрь", "Жовтень", "Oktober") },
            { Keys.November, ("Listopad", "November", "Ноябрь", "Листопад", "November") },
            { Keys.December, ("Grudzień", "December", "Декабрь", "Грудень", "Dezember") },

            {
                Keys.SredniotygodniowaNormaCzasuPracy,
                (
                    "Średniotygodniowa norma czasu pracy",
                    "Average weekly working time standard",
                    "Недельная норма рабочего времени",
                    "Мiсячна норма робочого часу",
                    "Tägliche Arbeitszeit Standard"
                )
            },

            {
                Keys.MaksymalnaNormaDobowaCzasuPracy,
                (
                    "Maks. norma dobowa czasu pracy",
                    "Max. daily standard of working time",
                    "Макс. суточная норма раб. времени",
                    "Макс. денна норма робочого часу",
                    "Tageshöchstmaß der Arbeitszeit"
                )
            },

            {
                Keys.NormaDobowaCzasuPracy,
                (
                    "Norma dobowa czasu pracy",
                    "Daily working time standard",
                    "Суточная норма рабочего времени",
                    "Норма добового робочого часу",
                    "Tageshöchstmaß der Arbeitszeit"
                )
            },

            { Keys.MonthShort, ("mies.", "m.", "мес.", "міс.", "mon.") },

            {
                Keys.RodzajOkresuRozliczeniowego,
                (
                    "Rodzaj okresu rozliczeniowego",
                    "Type of billing period",
                    "Тип расчетного периода",
                    "Тип розрахункового періоду",
                    "Art des Abrechnungszeitraums"
                )
            },

            {
                Keys.PatternPeriodTotalHoursToWorkTooltipBottom,
                (
                    "Ilość godzin zaplanowana w portalu e-Pracownik",
                    "Number of hours planned on the e-Pracownik portal",
                    "Количество часов, запланированных на портале e-Pracownik",
                    "Кількість годин, запланованих на порталі e-Pracownik",
                    "Anzahl der geplanten Stunden im e-Pracownik"
                )
            },

            {
                Keys.PatternPeriodTotalHoursToWorkTooltipTop,
                (
                    "Ilość godzin wynikająca z ustawy o rozliczeniu czasu pracy pracownika",
                    "The number of hours resulting from the Act on the settlement of employee working time",
                    "Количество часов, вытекающее из Акта об урегулировании рабочего времени работника",
                    "Кількість годин, що випливають із Закону про розрахунки за робочий час працівників",
                    "Die Stundenzahl ergibt sich aus dem Gesetz über die Abrechnung der Arbeitnehmerarbeitszeit"
                )
            },

            {
                Keys.PatternPeriodHolidays,
                (
                    "Liczba dni wolnych w okresie, które wypadają w inny dzień niż niedziela i obniżają wymiar czasu pracy",
                    "Number of days off in the billing period that fall on a day other than Sunday and reduce the working time",
                    "Количество выходных дней в расчетном периоде, выпадающих на любой день кроме воскресенья",
                    "Кількість вихідних днів у період, які припадають на інший день, крім неділі, і скорочують робочий час",
                    "Anzahl der freien Tage im Zeitraum, die auf einen anderen Tag als Sonntag fallen und die Arbeitszeit verkürzen"
                )
            },

            {
                Keys.PatternPeriodHoursOverTheLimit,
                (
                    "Ilość przekroczonych godzin",
                    "Number of exceeded hours",
                    "Количество превышенных часов",
                    "Кількість перевищених годин",
                    "Anzahl der überschrittenen Stunden"
                )
            },

            {
                Keys.PatternPeriodLeftHours,
                (
                    "Ilość godzin pozostała do zaplanowania",
                    "Number of hours left to be scheduled",
                    "Количество часов, оставшихся до запланированния",
                    "Кількість годин, що залишилося запланувати",
                    "Anzahl der noch zu planenden Stunden"
                )
            },

            {
                Keys.PatternPeriodTotalHoursToWorkMonth,
                (
                    "Norma w miesiącu",
                    "The norm of the month",
                    "Норма месяца",
                    "Норма місяця",
                    "Die Norm des Monats"
                )
            },

            {
                Keys.PatternPeriodTotalHoursToWorkPeriod,
                (
                    "Norma w okresie rozliczeniowym",
                    "The norm of hours in the billing period",
                    "Норма в расчетном периоде",
                    "Норма годин в розрахунковому періоді",
                    "Die Stundennorm im Abrechnungszeitraum"
                )
            },

            { Keys.NightHours, ("Godziny nocne", "Night hours", "Ночные часы", "Нічні години", "Nachtstunden") },

            {
                Keys.HolidayHoursToTransfer,
                (
                    "Do przeniesienia nadgodziny z dni wolnych od pracy",
                    "To transfer overtimes from non-working days",
                    "К переносу сверхурочные от нерабочих дней",
                    "До перенесення надурочні з робочих днів",
                    "Bezahlen Übermitteln an arbeitsfreien Tagen"
                )
            },

            {
                Keys.WorkedHoursToTransfer,
                (
                    "Do przeniesienia nadgodziny z dni roboczych",
                    "To transfer overtimes from working days",
                    "К переносу сверхурочные от рабочих дней",
                    "До перенесення надурочні з робочих днів",
                    "Bezahlen Übermitteln von Arbeitstagen"
                )
            },

            {
                Keys.ToTransferDays,
                (
                    "Dni do przeniesienia",
                    "Days to transfer",
                    "Дней на перенос",
                    "Дні до перенесення",
                    "Tage zu Übermitteln"
                )
            },
            {
                Keys.TransferredFromWorkedDays,
                (
                    "Przeniesiono nadgodziny z dni roboczych",
                    "Transferred overtimes from working days",
                    "Перенесено сверхурочные от рабочих дней",
                    "Передано надурочні з робочих днів",
                    "Übertragen Überstunden von Arbeitstagen"
                )
            },
            {
                Keys.TransferredFromHolidays,
                (
                    "Przeniesiono nadgodziny z dni wolnych od pracy",
                    "Transferred overtimes from non-working days",
                    "Перенесено сверхурочные от нерабочих дней",
                    "Передано надурочні з робочих днів",
                    "Übertragen Überstunden an arbeitsfreien Tagen"
                )
            },
            {
                Keys.TransferredDays,
                (
                    "Przeniesiono dni",
                    "Days transferred",
                    "Дней перенесено",
                    "Перенесені дні",
                    "Tage übertragen"
                )
            },
            {
                Keys.ReceivedOvertimeFromWorkedDays,
                (
                    "Odebrane nadgodziny z dni roboczych",
                    "Received overtimes from working days",
                    "Полученные сверхурочные от рабочих дней",
                    "Отримані надурочні з робочих днів",
                    "Empfangen Überstunden von Arbeitstagen"
                )
            },
            {
                Keys.ReceivedOvertimeFromHolidays,
                (
                    "Odebrane nadgodziny z dni wolnych od pracy",
                    "Received overtimes from non-working days",
                    "Полученные сверхурочные от нерабочих дней",
                    "Отримані надурочні з неробочих днів",
                    "Empfangen Überstunden an arbeitsfreien Tagen"
                )
            },
            {
                Keys.ReceivedDays,
                ("Odebrane dni", "Received days", "Полученные свободные дни", "Отримані вільні дні",
                    "Empfangen Tage zum Sammeln")
            },
            { Keys.Day, ("Dzień", "Day", "День", "День", "Tag") },
            { Keys.Received, ("Odebrano", "Received", "Получено", "Отримано", "Empfangen") },
            { Keys.Left, ("Pozostało", "Left", "Осталось", "Залишилось", "Left") },

            {
                Keys.WorkingTimeStandard,
                ("Norma czasu pracy", "Working time standard", "Норма рабочего времени", "Норматив робочого часу",
                    "Arbeitszeitstandard")
            },
            {
                Keys.HoursWorked,
                ("Godziny przepracowane", "Hours worked", "Отработанные часы", "Відпрацьовані години",
                    "Arbeitsstunden")
            },
            {
                Keys.OvertimeFromWorkedDays, ("Nadgodziny z dni roboczych", "Overtime on working days",
                    "Сверхурочные от рабочих дней", "Надурочні з робочих днів", "Überstunden von Arbeitstagen")
            },
            {
                Keys.OvertimeFromHolidays,
                ("Nadgodziny z dni wolnych od pracy", "Overtime on non-working days",
                    "Сверхурочные от нерабочих дней", "Надурочні з неробочих днів", "Überstunden an arbeitsfreien Tagen")
            },
            {
                Keys.DaysToCollect,
                ("Dni do odbioru", "Days to collect", "Свободных дней", "Вільних днів", "Tage zum Sammeln")
            },

            {
                Keys.BalanceOvertimeFromWorkedDays, ("Nadgodziny z dni roboczych (za biezący okres)",
                    "Overtime on working days (for the current period)", "Сверхурочные от рабочих дней (за текущий период)",
                    "Надурочні з робочих днів (за поточний період)", "Überstunden von Arbeitstagen (für den aktuellen Zeitraum)")
            },
            {
                Keys.BalanceOvertimeFromHolidays, ("Nadgodziny z dni wolnych od pracy (za biezący okres)",
                    "Overtime on non-working days (for the current period)",
                    "Сверхурочные от нерабочих дней (за текущий период)",
                    "Надурочні з неробочих днів (за поточний період)", "Überstunden an arbeitsfreien Tagen (für den aktuellen Zeitraum)")
            },
            {
                Keys.BalanceDaysToCollect, ("Dni do odbioru (za biezący okres)", "Days to collect (for the current period)",
                    "Свободных дней (за текущий период)",
                    "Вільних днів (за поточний період)", "Tage zum Sammeln (für den aktuellen Zeitraum)")
            },

            {
                Keys.PayedDays,
                ("Wypłacone dni za nadgodziny", "Paid overtime days", "Оплачиваемые сверхурочные дни",
                    "Оплачувані понаднормові дні", "Bezahlte Überstundentage")
            },
            {
                Keys.PayedFromWorkedDays,
                ("Wypłacone godziny za dni pracujące", "Paid hours for working days", "Оплачиваемые часы за рабочие дни",
                    "Оплачувані години за робочі дні", "Bezahlte Stunden für Arbeitstage")
            },
            {
                Keys.PayedFromHolidays,
                ("Wypłacone godziny za dni wolne", "Paid hours for days off", "Оплачиваемые часы за выходные дни",
                    "Оплачувані години вихідних", "Bezahlte Stunden für freie Tage")
            },
            {
                Keys.Payed,
                ("Wypłacono", "Paid out", "Выплачено", "Виплачено", "Ausgezahlt")
            },

            {
                Keys.CancelApplication,
                ("Anuluj wniosek", "Cancel application", "Отменить заявку", "Скасувати заяву", "Antrag stornieren")
            },
            { Keys.RejectApplication, ("Odrzuć", "Reject", "Отклонить", "Відхилити", "Ablehnen") },
            {
                Keys.RejectDeputyApplication,
                ("Odrzuć zastępstwo", "Reject deputy", "Отклонить заместителя", "Відхилити заступника",
                    "Stellvertreter ablehnen")
            },
            {
                Keys.AcceptDeputyApplication,
                ("Akceptuj zastępstwo", "Accept deputy", "Принять заместителя", "Прийняти заступника",
                    "Stellvertreter akzeptieren")
            },
            {
                Keys.AcceptInitApplication,
                ("Akceptuj wstępnie", "Accept initially", "Предварительно принять", "Попередньо прийняти",
                    "Vorläufig akzeptieren")
            },
            {
                Keys.AcceptFinalApplication,
                ("Akceptuj finalnie", "Accept finally", "Окончательно принять", "Остаточно прийняти",
                    "Endgültig akzeptieren")
            },
            {
                Keys.ShowApplication,
                ("Pokaż wniosek", "Show application", "Показать заявку", "Показати заяву", "Antrag anzeigen")
            },
        };

    /// <summary>
    /// Returns the built-in text for the key in the requested language, replacing the product name
    /// "e-Pracownik" with the configured short name. The settings argument is dereferenced without
    /// a check, so it must not be null.
    /// </summary>
    public static string Translate(Keys key, ErpSystemSettings erpSystemSettings, string language = "pl")
    {
        // A null language falls back to "pl", and lowercasing lets "EN" or "De" match the cases
        // below. Any other code, including "uk", ends at the Polish default.
        language = language?.ToLower() ?? "pl";

        // Every key passed in must have a row in DefaultTranslates; a key that is declared in the
        // enum but has no row, such as WorkingTimeStandard's neighbours added later, throws
        // ArgumentException instead of returning a fallback text.
        if (!DefaultTranslates.TryGetValue(key, out var translate))
            throw new ArgumentException("Invalid key: " + key);

        // The short name is swapped into all five languages only when the Polish text contains
        // "e-Pracownik" and the configured name differs from it; the check uses the Polish text
        // alone, so a key whose product name appears only in another language keeps it unchanged.
        // For example, with ShortName "Portal X", the tooltip-bottom text becomes "Number of hours
        // planned on the Portal X portal" in English.
        if (erpSystemSettings.ShortName != "e-Pracownik" && translate.pl.Contains("e-Pracownik"))
        {
            // The tuple is a copy taken out of the dictionary, so these reassignments change only
            // the local value and the shared table keeps the original "e-Pracownik" texts for
            // later calls.
            translate.pl = translate.pl.Replace("e-Pracownik", erpSystemSettings.ShortName);
            // Each language column is replaced on its own, because the Contains check above read
            // only the Polish text. string.Replace compares ordinally and case-sensitively, and it
            // returns a column with no "e-Pracownik" unchanged. A null ShortName passes the
            // inequality check, and Replace with a null new value removes the name from the text.
            translate.en = translate.en.Replace("e-Pracownik", erpSystemSettings.ShortName);
            // With ShortName "Portal X", the Russian tooltip-bottom text ends "на портале Portal
            // X". Only the product name is replaced; the word for portal around it stays.
            translate.ru = translate.ru.Replace("e-Pracownik", erpSystemSettings.ShortName);
            // The Ukrainian tooltip-bottom text likewise becomes "...на порталі Portal X" for
            // ShortName "Portal X", keeping its own word for portal before the substituted name.
            translate.ua = translate.ua.Replace("e-Pracownik", erpSystemSettings.ShortName);
            // The German tooltip-bottom text has "im e-Pracownik" with no separate word for
            // portal, so ShortName "Portal X" turns it into "Anzahl der geplanten Stunden im
            // Portal X".
            translate.de = translate.de.Replace("e-Pracownik", erpSystemSettings.ShortName);
        }

        // The language codes are the two-letter codes used by this portal, with "ua" for
        // Ukrainian; anything unrecognised returns the Polish text.
        return language switch
        {
            "pl" => translate.pl,
            "en" => translate.en,
            "ru" => translate.ru,
            "ua" => translate.ua,
            "de" => translate.de,
            _ => translate.pl
        };
    }

    /// <summary>
    /// Title and Message of a popup notification; each language in ToastTranslates carries its own
    /// pair.
    /// </summary>
    public record ToastText(string Title, string Message);

    /// <summary>
    /// Same five-language order as DefaultTranslates, but each position holds a whole title and
    /// message pair.
    /// </summary>
    private static readonly Dictionary<ToastKeys, (ToastText pl, ToastText en, ToastText ru, ToastText ua, ToastText de)>
        ToastTranslates = new()
        {
            {
                ToastKeys.PayrollImportSuccess,
                (new ToastText("Import płac zakończony.", "Import płac zakończony pomyślnie."),
                    new ToastText("Payroll import completed", "Payroll import success"),
                    new ToastText("Импорт зарплат завершён", "Импорт зарплат выполнен успешно."),
                    new ToastText("Імпорт зарплат завершено", "Імпорт зарплат виконано успішно."),
                    new ToastText("Lohnimport abgeschlossen", "Lohnimport erfolgreich."))
            },
            {
                ToastKeys.PayrollImportError,
                (new ToastText("Import płac nie powiódł się.", "Import płac nie powiódł się."),
                    new ToastText("Payroll import failed", "Payroll import did not succeed."),
                    new ToastText("Импорт зарплат не удался", "Импорт зарплат не был выполнен."),
                    new ToastText("Імпорт зарплат не вдався", "Імпорт зарплат не був виконаний."),
                    new ToastText("Lohnimport fehlgeschlagen", "Lohnimport war nicht erfolgreich."))
            },

            {
                ToastKeys.ApplicationCancelBlockedByOvertime,
                (new ToastText("Nie można anulować wniosku.", "Nadgodziny zostały już rozliczone."),
                    new ToastText("Cannot cancel the application.", "Overtime has already been settled."),
                    new ToastText("Невозможно отменить заявку.", "Сверхурочные уже учтены."),
                    new ToastText("Неможливо скасувати заявку.", "Понаднормові години вже враховано."),
                    new ToastText("Der Antrag kann nicht storniert werden.", "Überstunden wurden bereits abgerechnet."))
            },
            {
                ToastKeys.ApplicationCancelBlockedByCompletedPayroll,
                (new ToastText("Nie można anulować wniosku.", "Okres rozliczeniowy został zamknięty."),
                    new ToastText("Cannot cancel the application.", "The billing period has been closed."),
                    new ToastText("Невозможно отменить заявку.", "Расчётный период закрыт."),
                    new ToastText("Неможливо скасувати заявку.", "Розрахунковий період закрито."),
                    new ToastText("Der Antrag kann nicht storniert werden.",
                        "Der Abrechnungszeitraum ist geschlossen."))
            },

            {
                ToastKeys.BlockedScheduleEditByOvertime,
                (new ToastText( "Blokada edycji harmonogramu.",
                    "Edycja schematu zablokowana aby zapobiec zmianom w bilansie nadgodzin."),
                    new ToastText("Blocked schedule edit", "Editing schedule is blocked to prevent changes in overtime balance."),
                    new ToastText("Блокировка редактирования графика", "Редактирование расписания заблокировано для предотвращения изменений в балансе сверхурочных."),
                    new ToastText("Блокування редагування графіку", "Редагування графіку заблоковано для запобігання змінам у балансу понаднормових."),
                    new ToastText("Sperrung der Planbearbeitung", "Die Bearbeitung des Plans ist gesperrt, um Änderungen im Überstundenkontingent zu vermeiden."))
            },
            {
                ToastKeys.WorkTimeCreateOvertimeApplicationForDatesError,
                (new ToastText("Generowanie wniosków o nadgodziny z czasu pracy.",
                    "Nie udało się stworzyć wniosków o nadgodziny z czasu pracy za pomocą zadania serwisowego. Spróbuj jeszcze raz."),
                    new ToastText("Generating overtime applications from work time.", "Failed to create overtime applications from work time via a service task. Please try again."),
                    new ToastText("Генерация заявок на сверхурочные из рабочего времени.", "Не удалось создать заявки на сверхурочные из рабочего времени с помощью сервисной задачи. Попробуйте еще раз."),
                    new ToastText("Генерація заявок на понаднормову роботу за робочий час.", "Не вдалося створити заявки на понаднормову роботу за допомогою сервісного завдання. Спробуйте ще раз."),
                    new ToastText("Erstellen von Überstundenanträgen aus der Arbeitszeit.", "Es ist nicht gelungen, Überstundenanträge über einen Dienstauftrag zu erstellen. Bitte versuchen Sie es erneut."))
            },
            {
                ToastKeys.WorkTimeCreateOvertimeApplicationForDatesSuccess,
                (new ToastText("Generowanie wniosków o nadgodziny z czasu pracy.", "Operacje powiodły się."),
                    new ToastText("Generating overtime applications from work time.", "The operations were successful."),
                    new ToastText("Генерация заявок на сверхурочные из рабочего времени.", "Операции были успешны."),
                    new ToastText("Генерація заявок на понаднормову роботу за робочий час.", "Операції були успішними."),
                    new ToastText("Erstellen von Überstundenanträgen aus der Arbeitszeit.", "Die Operationen waren erfolgreich."))
            },

            {
                ToastKeys.UAOvertimeCollectTaskConfigError,
                (new ToastText("Przeliczanie wniosków - wolne za nadgodziny.",
                    "Nie można wykonać zadania ze względu na brak ustawionych wniosków o odbiór w konfiguracji modułu nadgodzin."),
                    new ToastText("Calculating requests - compensatory time for overtime.",
                        "The task cannot be executed due to the lack of configured overtime collection requests in the overtime module configuration."),
                    new ToastText("Расчет заявок - свободное время за сверхурочные.",
                        "Невозможно выполнить задачу из-за отсутствия настроенных заявок на получение компенсации в конфигурации модуля сверхурочных."),
                    new ToastText("Розрахунок заявок - вільний час за понаднормову роботу.",
                        "Не можна виконати завдання через відсутність налаштованих заявок на отримання компенсації в конфігурації модуля понаднормових."),
                    new ToastText("Berechnung der Anträge - Freizeitausgleich für Überstunden.", "Die Aufgabe kann nicht ausgeführt werden, da in der Konfiguration des Überstundenmoduls keine Abholanträge eingerichtet wurden."))
            },
            {
                ToastKeys.UAOvertimeCollectTaskSuccess,
                (new ToastText("Przeliczanie wniosków - wolne za nadgodziny.", "Zakończono zadanie. Operacje powiodły się."),
                    new ToastText("Calculating requests - compensatory time for overtime.", "The operations were successful."),
                    new ToastText("Расчет заявок - свободное время за сверхурочные.", "Операции прошли успешно."),
                    new ToastText("Розрахунок заявок - вільний час за понаднормову роботу.", "Операції пройшли успішно."),
                    new ToastText("Berechnung der Anträge - Freizeitausgleich für Überstunden.", "Die Operationen waren erfolgreich."))
            },
            {
                ToastKeys.UAOvertimeCollectTaskWarning,
                (new ToastText("Przeliczanie wniosków - wolne za nadgodziny.",
                    "Zakończono zadanie. Niektóre operacje nie powiodły się ze względu na niewystarczający bilans nadgodzin u niektórych pracowników. Wnioski u takich pracowników mogły zostać anulowane."),
                    new ToastText("Calculating requests - compensatory time for overtime.",
                        "Some operations failed due to insufficient overtime balance for some employees. Applications for those employees may have been canceled."),
                    new ToastText("Расчет заявок - свободное время за сверхурочные.",
                        "Некоторые операции не были выполнены из-за недостаточного баланса сверхурочных у некоторых сотрудников. Заявки для таких сотрудников могли быть аннулированы."),
                    new ToastText("Розрахунок заявок - вільний час за понаднормову роботу.",
                        "Деякі операції не пройшли через недостатній баланс понаднормових у деяких співробітників. Заявки таких співробітників могли бути скасовані."),
                    new ToastText("Berechnung der Anträge - Freizeitausgleich für Überstunden.",
                        "Einige Operationen sind aufgrund eines unzureichenden Überstundenkontos bei einigen Mitarbeitern fehlgeschlagen. Anträge dieser Mitarbeiter könnten storniert worden sein."))
            },
            {
                ToastKeys.UAOvertimeCollectTaskError,
                (new ToastText("Przeliczanie wniosków - wolne za nadgodziny.",
                    "Wystąpił błąd podczas wykonywania zadania. Należy sprawdzić konfigurację, poprawić oraz spróbować ponownie."),
                    new ToastText("Calculating requests - compensatory time for overtime.",
                        "An error occurred while performing the task. Check the configuration, correct it and try again."),
                    new ToastText("Расчет заявок - свободное время за сверхурочные.",
                        "Произошла ошибка при выполнении задачи. Необходимо проверить конфигурацию, исправить её и попробовать снова."),
                    new ToastText("Розрахунок заявок - вільний час за понаднормову роботу.",
                        "Сталася помилка під час виконання завдання. Потрібно перевірити конфігурацію, виправити її та спробувати знову."),
                    new ToastText("Berechnung der Anträge - Freizeitausgleich für Überstunden.", "Beim Ausführen der Aufgabe ist ein Fehler aufgetreten. Überprüfen Sie die Konfiguration, beheben Sie das Problem und versuchen Sie es erneut."))
            },

            {
                ToastKeys.PublishHrDataDuplicatedAttributeError,
                (new ToastText("Publikacja danych kartotekowych",
                    "W użytych elementach kartotekowych istnieje nieprawidłowa konfiguracja. Sprawdź czy jakaś definicja elementu nie zawiera zduplikowanych atrybutów."),
                    new ToastText("Publishing HR Data",
                        "There is an incorrect configuration in the used personnel file elements. Check if any element definition contains duplicated attributes."),
                    new ToastText("Публикация данных картотечных записей",
                        "В используемых элементах картотек присутствует некорректная конфигурация. Проверьте, не содержит ли какая-либо из определений элементов дублирующихся атрибутов."),
                    new ToastText("Публікація даних картотечних записів",
                        "У використаних елементах картотек існує некоректна конфігурація. Перевірте, чи не містить якась з визначень елементів дубльованих атрибутів."),
                    new ToastText("Veröffentlichung von Personalstammdaten",
                        "In den verwendeten Kartothekselementen liegt eine fehlerhafte Konfiguration vor. Prüfen Sie, ob eine Elementdefinition doppelte Attribute enthält."))
            },

            {
                ToastKeys.ChangeScheduleSuccess,
                (new ToastText("Zmiana harmonogramów", "Operacja przebiegła pomyślnie"),
                    new ToastText("Schedule Change", "The operation was completed successfully."),
                    new ToastText("Изменение расписаний", "Операция прошла успешно."),
                    new ToastText("Зміна розкладів", "Операція пройшла успішно."),
                    new ToastText("Änderung der Zeitpläne", "Der Vorgang wurde erfolgreich abgeschlossen."))
            },
            {
                ToastKeys.ChangeScheduleWarning,
                (new ToastText("Zmiana harmonogramów", "Zmiany harmonogramów dla niektórych dni zostały zablokowane."),
                    new ToastText("Schedule Change", "Schedule changes for some days have been blocked."),
                    new ToastText("Изменение расписаний", "Изменения расписаний для некоторых дней были заблокированы."),
                    new ToastText("Зміна розкладів", "Зміни розкладів для деяких днів були заблоковані."),
                    new ToastText("Änderung der Zeitpläne", "Zeitplanänderungen für einige Tage wurden blockiert."))
            },
            {
                ToastKeys.ChangeScheduleError,
                (new ToastText("Zmiana harmonogramów",
                    "Zmiana harmonogramów nie powiodła się z nieznanych powodów. Spróbuj ponownie."),
                    new ToastText("Schedule Change", "The schedule change failed for unknown reasons. Please try again."),
                    new ToastText("Изменение расписаний", "Изменение расписаний не удалось по неизвестным причинам. Попробуйте еще раз."),
                    new ToastText("Зміна розкладів", "Зміна розкладів зазнала невдачі з невідомих причин. Спробуйте ще раз."),
                    new ToastText("Änderung der Zeitpläne", "Die Änderung des Zeitplans ist aus unbekannten Gründen fehlgeschlagen. Bitte versuchen Sie es erneut."))
            },

            {
                ToastKeys.ResourceWrongPasswordPassed,
                (new ToastText("Zasoby",
                    "Zmiana dodatkowych informacji nie powiodła się ze względu na nieprawidłowe hasło."),
                    new ToastText("Resources", "Changing additional information failed because the password was incorrect."),
                    new ToastText("Ресурсы", "Изменение дополнительной информации не удалось из-за неверного пароля."),
                    new ToastText("Ресурси", "Зміна додаткової інформації зазнала невдачі через неправильний пароль."),
                    new ToastText("Ressourcen", "Die Änderung zusätzlicher Informationen ist aufgrund eines falschen Passworts fehlgeschlagen."))
            },
            {
                ToastKeys.ResourceSetLockSuccess,
                (new ToastText("Zasoby", "Ustawienie hasła powiodło się."),
                    new ToastText("Resources", "Password was set successfully."),
                    new ToastText("Ресурсы", "Установка пароля прошла успешно."),
                    new ToastText("Ресурси", "Встановлення пароля пройшло успішно."),
                    new ToastText("Ressourcen", "Das Passwort wurde erfolgreich gesetzt."))
            },
            {
                ToastKeys.ResourceSetUnlockSuccess,
                (new ToastText("Zasoby", "Usunięcie blokady powiodło się"),
                    new ToastText("Resources", "Unlocking succeeded"),
                    new ToastText("Ресурсы", "Блокировка успешно снята"),
                    new ToastText("Ресурси", "Блокування успішно знято"),
                    new ToastText("Ressourcen", "Die Entsperrung war erfolgreich"))
            },
            {
                ToastKeys.ResourceSetUnlockPartiallySuccess,
                (new ToastText("Zasoby",
                    "Usunięcie blokady powiodło się częściowo, ponieważ nie wszystkie kategorie posiadały to samo hasło."),
                    new ToastText("Resources",
                        "Unlocking partially succeeded because not all categories had the same password."),
                    new ToastText("Ресурсы",
                        "Снятие блокировки частично успешно, так как не все категории имели одинаковый пароль."),
                    new ToastText("Ресурси",
                        "Зняття блокування частково вдалося, оскільки не всі категорії мали однаковий пароль."),
                    new ToastText("Ressourcen",
                        "Die Entsperrung war nur teilweise erfolgreich, da nicht alle Kategorien dasselbe Passwort hatten."))
            },
            {
                ToastKeys.ResourceResetLockSuccess,
                (new ToastText("Zasoby", "Resetowanie haseł się powiodło."),
                    new ToastText("Resources", "Password reset was successful."),
                    new ToastText("Ресурсы", "Сброс паролей прошёл успешно."),
                    new ToastText("Ресурси", "Скидання паролів пройшло успішно."),
                    new ToastText("Ressourcen", "Das Zurücksetzen der Passwörter war erfolgreich."))
            },
            {
                ToastKeys.ScheduleCopySuccessful,
                (new ToastText("Kopiowanie harmonogramów", "Operacja przebiegła pomyślnie"),
                    new ToastText("Schedule copy", "The operation was completed successfully."),
                    new ToastText("Копирование расписаний", "Операция прошла успешно."),
                    new ToastText("Копіювання розкладів", "Операція пройшла успішно."),
                    new ToastText("Kopieren der Zeitpläne", "Der Vorgang wurde erfolgreich abgeschlossen."))
            },
            {
                ToastKeys.ScheduleCopyPartiallySuccessful,
                (new ToastText("Kopiowanie harmonogramów", "Harmonogramy dla niektórych dni nie zostały skopiowane."),
                    new ToastText("Schedule copy", "Schedules for some days were not copied."),
                    new ToastText("Копирование расписаний", "Расписания на некоторые дни не были скопированы."),
                    new ToastText("Копіювання розкладів", "Розклади на деякі дні не були скопійовані."),
                    new ToastText("Kopieren der Zeitpläne", "Die Zeitpläne für einige Tage wurden nicht kopiert."))
            },
            {
                ToastKeys.ScheduleCopyFailed,
                (new ToastText("Kopiowanie harmonogramów", "Kopiowanie harmonogramów nie powiodło się. Spróbuj ponownie."),
                    new ToastText("Schedule copy", "Copying the schedules failed. Please try again."),
                    new ToastText("Копирование расписаний", "Не удалось скопировать расписания. Попробуйте ещё раз."),
                    new ToastText("Копіювання розкладів", "Не вдалося скопіювати розклади. Спробуйте ще раз."),
                    new ToastText("Kopieren der Zeitpläne", "Das Kopieren der Zeitpläne ist fehlgeschlagen. Bitte versuchen Sie es erneut."))
            },
            {
                ToastKeys.ScheduleOvertimeBalanceRecalculateNeeded,
                (new ToastText("Zmiana harmonogramów", "Zmiana harmonogramu wpływa na bilans nadgodzin, który należy przeliczyć."),
                    new ToastText("Schedule change", "The schedule change affects the overtime balance, which has to be recalculated."),
                    new ToastText("Изменение расписаний", "Изменение расписания влияет на баланс сверхурочных, его нужно пересчитать."),
                    new ToastText("Зміна розкладів", "Зміна розкладу впливає на баланс понаднормових, його потрібно перерахувати."),
                    new ToastText("Änderung der Zeitpläne", "Die Änderung wirkt sich auf den Überstundensaldo aus, der neu berechnet werden muss."))
            },
            {
                ToastKeys.PublishHrValuesAreNotAllowed,
                (new ToastText("Publikacja danych kartotekowych", "Publikacja danych kartotekowych z tego wniosku nie jest dozwolona."),
                    new ToastText("Personnel data publication", "Publishing personnel data from this request is not allowed."),
                    new ToastText("Публикация кадровых данных", "Публикация кадровых данных из этой заявки не разрешена."),
                    new ToastText("Публікація кадрових даних", "Публікація кадрових даних з цієї заявки не дозволена."),
                    new ToastText("Veröffentlichung von Personaldaten", "Die Veröffentlichung von Personaldaten aus diesem Antrag ist nicht erlaubt."))
            },
        };

    /// <summary>
    /// Returns the popup title and message for the key, with Polish as the fallback for any
    /// language code not listed below.
    /// </summary>
    public static ToastText TranslateToast(ToastKeys key, string language = "pl")
    {
        // ToastKeys.None and any key without an entry in ToastTranslates throw here. The toast
        // keys for ResourceSetLock, ResourceSetUnlock and the other resource messages must each
        // have a row, or the call fails at run time.
        if (!ToastTranslates.TryGetValue(key, out var translate))
            throw new ArgumentException("Invalid key: " + key);

        // Unlike Translate, this method does not lowercase or null-check the language, so "EN" or
        // a null value returns the Polish toast rather than the English one.
        return language switch
        {
            "pl" => translate.pl,
            "en" => translate.en,
            "ru" => translate.ru,
            "ua" => translate.ua,
            "de" => translate.de,
            _ => translate.pl
        };
    }
}
