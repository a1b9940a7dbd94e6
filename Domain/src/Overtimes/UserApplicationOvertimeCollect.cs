/*
 * Records how much overtime one user application collected from an overtime balance, as whole
 * days, workday time and holiday time, and renders that record as tooltip and cell text. The
 * AsTime and AsDay factories fill the same fields and differ only in parameter order; each has an
 * overload taking either the collecting application's id or the application object. The display
 * methods read the CollectingUserApplication and UserApplicationOvertimeBalance navigations, so
 * these must be loaded first. GetTooltip prepends an optional translated header to
 * GetOvertimeTooltip's text, and GetDestinationTooltip builds its time from GetShortTime.
 */
using Domain.Helpers;
using Domain.StringBuilderPools;
using System;

namespace Domain.Overtimes;

public class UserApplicationOvertimeCollect : IOvertimeReport
{
    /// <summary>
    /// The null-forgiving initializer only silences nullable warnings; the reference is null until
    /// assigned.
    /// </summary>
    public UserApplicationOvertimeBalance UserApplicationOvertimeBalance { get; init; } = null!;
    public int UserApplicationOvertimeBalanceId { get; init; }
    public UserApplication CollectingUserApplication { get; init; } = null!;
    public int CollectingUserApplicationId { get; init; }
    public int DaysCollectedFromUserApplication { get; init; }
    public TimeSpan TimeCollectedFromUserApplication { get; init; }
    
    public TimeSpan HolidayTimeCollectedFromUserApplication { get; init; }
    
    /// <summary>
    /// Because this is required, every object initializer must set it, which is why each factory
    /// passes it through.
    /// </summary>
    public required bool AsOwner { get; init; }

    /// <summary>
    /// Czas
    /// </summary>
    public static UserApplicationOvertimeCollect AsTime(int balanceId, int collectApplicationId, TimeSpan collectedWorkdays, TimeSpan collectedHolidays, bool asOwner, int collectDay) => new()
    {
        UserApplicationOvertimeBalanceId = balanceId,
        CollectingUserApplicationId = collectApplicationId,
        TimeCollectedFromUserApplication = collectedWorkdays,
        HolidayTimeCollectedFromUserApplication = collectedHolidays,
        AsOwner = asOwner,
        DaysCollectedFromUserApplication = collectDay
    };
    
    /// <summary>
    /// This overload sets the navigation instead of the id, so CollectingUserApplicationId keeps
    /// its default of 0 here.
    /// </summary>
    public static UserApplicationOvertimeCollect AsTime(int balanceId, UserApplication collectApplication, TimeSpan collectedWorkdays, TimeSpan collectedHolidays, bool asOwner, int collectDay) => new()
    {
        UserApplicationOvertimeBalanceId = balanceId,
        CollectingUserApplication = collectApplication,
        TimeCollectedFromUserApplication = collectedWorkdays,
        HolidayTimeCollectedFromUserApplication = collectedHolidays,
        AsOwner = asOwner,
        DaysCollectedFromUserApplication = collectDay
    };
    
    /// <summary>
    /// Dzień
    /// </summary>
    public static UserApplicationOvertimeCollect AsDay(int balanceId, int collectApplicationId, int collectedDays, TimeSpan collectedWorkdays, TimeSpan collectedHolidays, bool asOwner) => new()
    {
        UserApplicationOvertimeBalanceId = balanceId,
        CollectingUserApplicationId = collectApplicationId,
        DaysCollectedFromUserApplication = collectedDays,
        TimeCollectedFromUserApplication = collectedWorkdays,
        HolidayTimeCollectedFromUserApplication = collectedHolidays,
        AsOwner = asOwner,
    };
    
    /// <summary>
    /// Dzień
    /// </summary>
    public static UserApplicationOvertimeCollect AsDay(int balanceId, UserApplication collectApplication, int collectedDays, TimeSpan collectedWorkdays, TimeSpan collectedHolidays, bool asOwner) => new()
    {
        UserApplicationOvertimeBalanceId = balanceId,
        CollectingUserApplication = collectApplication,
        DaysCollectedFromUserApplication = collectedDays,
        TimeCollectedFromUserApplication = collectedWorkdays,
        HolidayTimeCollectedFromUserApplication = collectedHolidays,
        AsOwner = asOwner,
    };

    #region Figures
    
    /// <summary>
    /// Zwraca krótki tooltip dla Odebranego Nadgodzina - pokazując skąd został odebrany czas
    /// </summary>
    public string GetDestinationTooltip()
    {
        var timeDisplay = GetShortTime();
        timeDisplay = !string.IsNullOrEmpty(timeDisplay) ? timeDisplay ?? "" : timeDisplay;

        // If the balance or its application is absent, this stays null and the shorter message
        // without a date is returned.
        var dateDisplay = UserApplicationOvertimeBalance?.UserApplication?.StartDate.ToString("yyyy-MM-dd");

        return !string.IsNullOrEmpty(dateDisplay) ? $"Odebrano {timeDisplay} z dnia - {dateDisplay}" : $"Odebrano {timeDisplay}";
    }

    /// <summary>
    /// Zwraca tooltip dla Odebranego Nadgodziny (po lewej) - pokazuje progres, ile zostało jeszcze odebrane
    /// </summary>
    public string GetCollectTooltip()
    {
        // Evaluates to an empty suffix when no collecting application is attached.
        var originDateDisplay = CollectingUserApplication  != null ? $" ({CollectingUserApplication?.StartDate:yyyy-MM-dd})" : "";

        // Reports only the first positive quantity, checked as workday time, then days, then
        // holiday time. For example, zero time, one day and two holiday hours yield "Odebrano
        // dzień".
        if (TimeCollectedFromUserApplication > TimeSpan.Zero)
            return "Odebrano " + TimeCollectedFromUserApplication.ToShortTime() + " za dni robocze" + originDateDisplay;

        if (DaysCollectedFromUserApplication > 0)
            return "Odebrano dzień" + originDateDisplay;

        if (HolidayTimeCollectedFromUserApplication > TimeSpan.Zero)
            return "Odebrano " + HolidayTimeCollectedFromUserApplication.ToShortTime() + " za dni wolne" + originDateDisplay;

        // All three quantities are zero or less.
        return string.Empty;
    }
    
    /// <summary>
    /// Zwraca krótką wersję czasu [Show1H30]
    /// </summary>
    private string GetShortTime()
    {
        // Sums both times, so one hour from workdays plus thirty minutes from holidays is shown as
        // one ninety-minute value.
        if (TimeCollectedFromUserApplication > TimeSpan.Zero || HolidayTimeCollectedFromUserApplication > TimeSpan.Zero)
        {
            return (TimeCollectedFromUserApplication + HolidayTimeCollectedFromUserApplication).ToShortTime();
        }

        return string.Empty;
    }
    #endregion

    public string GetTooltip(string language, ErpSystemSettings erpSystemSettings, bool showMainInformation = true, int? srcId = null, string? newLine = null, bool showReceivedLeftBar = false)
    {
        // The pooled builder is released when the method exits, after ToString has produced the
        // result.
        using var stringBuilderPool = StringBuilderPool.Acquire();
        var tooltip = stringBuilderPool.Builder;
        newLine ??= Environment.NewLine;

        if (showReceivedLeftBar)
        {
            var leftShortcut = Domain.Helpers.StaticTranslations.Translate(Domain.Helpers.StaticTranslations.Keys.Received, erpSystemSettings, language);
            var rigthShortcut = Domain.Helpers.StaticTranslations.Translate(Domain.Helpers.StaticTranslations.Keys.Left, erpSystemSettings, language);
            // The header is followed by two newLine separators, which leaves a blank line before
            // the main text.
            tooltip.Append(leftShortcut + "/" + rigthShortcut + newLine + newLine);
        }

        if (showMainInformation) {
            // The lines inside come from AppendLine, so they always use Environment.NewLine
            // whatever newLine is passed.
            var collectsTooltip = this.GetOvertimeTooltip(
                language,
                erpSystemSettings
            );

            tooltip.Append(collectsTooltip);
        }

        return tooltip.ToString();
    }


    public (string? firstDisplayRow, string? firstRowHex, string? firstRowTextHex, string? secondDisplayRow, string? secondRowHex) GetDescription(string language, ErpSystemSettings erpSystemSettings, bool convertToShortcut = true, bool allowEmptyValues = true)
    {
        var nextFirstRow = string.Empty;
        var secondDisplayRow = string.Empty; 

        // The collecting application must be loaded, since it is dereferenced without a null
        // check.
        var sentTime = CollectingUserApplication.GetWorkTime(true);

        // Without shortcut conversion the cell shows total minutes in Polish culture, for example
        // "90" for one and a half hours, or "0" when no work time is returned.
        var displayRow = !convertToShortcut 
            ? sentTime?.TotalMinutes.ToString(Domain.Helpers.Constants.Culture.GetPolishCulture()) ?? "0"
            : sentTime.ToShortTime();
        
        // Any collected day overrides the time text with the single letter "D".
        if(DaysCollectedFromUserApplication > 0)
            displayRow = "D";
        
        // The two colour strings are fixed, and both trailing rows are always empty.
        return (displayRow, "#FFC107", "#000000" , nextFirstRow, secondDisplayRow);
    }
    
    /// <summary>
    /// Pobiera informację o przelicznikach z wniosku nadgodzin
    /// </summary>
    public string GetOvertimeTooltip(string language, ErpSystemSettings erpSystemSettings)
    {
        using var stringBuilderPool = StringBuilderPool.Acquire();
        var tooltipBuilder = stringBuilderPool.Builder;
        // Dereferenced without a null check, so the collecting application must be loaded.
        tooltipBuilder.Append(CollectingUserApplication.StartDate.ToString("yyyy-MM-dd"));
        tooltipBuilder.AppendLine();
        tooltipBuilder.AppendLine();
        
        // Unlike GetCollectTooltip, each positive quantity adds its own line, so up to three lines
        // can follow the header.
        if (DaysCollectedFromUserApplication > 0)
        {
            tooltipBuilder.Append(Domain.Helpers.StaticTranslations.Translate(Domain.Helpers.StaticTranslations.Keys.ReceivedDays, erpSystemSettings, language));
            ApplyValue(DaysCollectedFromUserApplication.ToString());
        }

        if (TimeCollectedFromUserApplication > TimeSpan.Zero)
        {
            tooltipBuilder.Append(Domain.Helpers.StaticTranslations.Translate(Domain.Helpers.StaticTranslations.Keys.ReceivedOvertimeFromWorkedDays, erpSystemSettings, language));
            ApplyValue(TimeCollectedFromUserApplication.ToShortTime());
        }

        if (HolidayTimeCollectedFromUserApplication > TimeSpan.Zero)
        {
            tooltipBuilder.Append(Domain.Helpers.StaticTranslations.Translate(Domain.Helpers.StaticTranslations.Keys.ReceivedOvertimeFromHolidays, erpSystemSettings, language));
            ApplyValue(HolidayTimeCollectedFromUserApplication.ToShortTime());
        }

        return tooltipBuilder.ToString();

        // Appends ": value (z dnia …)" using the balance application's date, which formats as
        // empty when the balance or its application is null.
        void ApplyValue(string value)
        {
            tooltipBuilder.Append(": ");
            tooltipBuilder.Append($"{value} (z dnia {UserApplicationOvertimeBalance?.UserApplication?.StartDate:yyyy-MM-dd})");
            tooltipBuilder.AppendLine();
        }
    }

    (string hourInformation, string monthInformation, string amountInformation, string dayRangeInformation, string timeRangeInformation) IOvertimeReport.GetDescription(string language,
        ErpSystemSettings erpSystemSettings, bool convertToShortcut, bool allowEmptyValues) =>
        GetDescription(language, erpSystemSettings, convertToShortcut, allowEmptyValues);
}
