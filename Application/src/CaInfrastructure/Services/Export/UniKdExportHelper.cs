/*
 * Turns raw employee data into UniKd export values and decides whether an employee is exported at
 * all. DetermineExportStatus reads the contract end date through TryParseContractDate, and its
 * TerminatedYesterday result drives both DeriveOperationFields and HasMinimumData. ParseGender and
 * ParseWorkerType produce the character codes that ComputeUniKdProfile then maps to profile names.
 * Text is read with Polish culture rules.
 */
using System.Globalization;
using Domain.Helpers;

namespace Application.CaInfrastructure.Services.Export;

public static class UniKdExportHelper
{
    /// <summary>
    /// Cached once so every worker-type comparison reuses the Polish culture's collation rules.
    /// </summary>
    private static readonly CompareInfo PolishCompareInfo = CultureInfo.GetCultureInfo("pl-PL").CompareInfo;

    public static string? ComputeUniKdProfile(char? gender, char? workerType, string? workLocation)
    {
        if (!gender.HasValue || !workerType.HasValue || string.IsNullOrEmpty(workLocation))
            return null;

        // "Wol" is tested first, so a location containing both "Wol" and "Pow" gets a WOL profile.
        // Any gender other than 'K' counts as male.
        if (workLocation.Contains("Wol", StringComparison.OrdinalIgnoreCase))
        {
            return workerType == 'U'
                ? "WOL_Pracownik_Biurowy"
                : (gender == 'K' ? "WOL_Pracownik_Prod_Kobieta" : "WOL_Pracownik_Prod_Mężczyzna");
        }

        if (workLocation.Contains("Pow", StringComparison.OrdinalIgnoreCase))
        {
            return workerType == 'U'
                ? "POW_Pracownik_Biurowy"
                : (gender == 'K' ? "POW_Pracownik_Prod_Kobieta" : "POW_Pracownik_Prod_Mężczyzna");
        }

        return null;
    }

    /// <summary>
    /// The date of a text such as "2024-05-01", "2024-05-01T00:00:00" or "01.05.2024"; null when it
    /// holds no date.
    /// </summary>
    private static DateOnly? ToDateOnly(this string raw)
        => DateTime.TryParse(raw, CultureInfo.GetCultureInfo("pl-PL"), DateTimeStyles.None, out var date) ? DateOnly.FromDateTime(date) : null;

    public static bool TryParseContractDate(string raw, out DateOnly result)
    {
        // A null raw value skips parsing and is reported as failure, with result left at its
        // default.
        DateOnly? parsed = raw?.ToDateOnly();
        
        result = parsed ?? default;
        return parsed.HasValue;
    }

    public static UniKdExportStatus DetermineExportStatus(string rawEndDate, bool isDisabled, DateOnly yesterday)
    {
        // An end date that is empty or cannot be parsed falls through to the isDisabled check. For
        // example, an end date two days ago gives Skip, and yesterday's date gives
        // TerminatedYesterday.
        if (!string.IsNullOrEmpty(rawEndDate) && TryParseContractDate(rawEndDate, out var contractEndDate))
        {
            if (contractEndDate < yesterday)
                return UniKdExportStatus.Skip;

            if (contractEndDate == yesterday)
                return UniKdExportStatus.TerminatedYesterday;

            return UniKdExportStatus.Active;
        }

        return isDisabled ? UniKdExportStatus.Skip : UniKdExportStatus.Active;
    }

    public static (string? Operation, string? Action) DeriveOperationFields(bool hasCard, bool isTerminatedYesterday)
    {
        if (!hasCard) return (null, null);
        // A terminated employee's card gets "REM" and any other card gets "ADDP". Action is "ADD"
        // in both cases.
        return (isTerminatedYesterday ? "REM" : "ADDP", "ADD");
    }

    public static char? ParseGender(string raw)
    {
        if (string.IsNullOrEmpty(raw)) return null;
        // Only the first character is read, so "Mężczyzna" gives 'M', and any text not starting
        // with M or m gives 'K'.
        return char.ToUpperInvariant(raw[0]) == 'M' ? 'M' : 'K';
    }

    public static char? ParseWorkerType(string raw)
    {
        if (string.IsNullOrWhiteSpace(raw)) return null;
        
        // Surrounding spaces, letter case and accents are ignored, so " pracownik umyslowy "
        // matches the second phrase.
        if (EqualsIgnoringDiacritics(raw, "Pracownik fizyczny")) return 'F';
        if (EqualsIgnoringDiacritics(raw, "Pracownik umysłowy")) return 'U';
        
        return null;
    }

    // Case- and accent-insensitive Polish comparison.
    private static bool EqualsIgnoringDiacritics(string source, string expected)
    {
        return PolishCompareInfo.Compare(
            source.Trim(),
            expected,
            CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) == 0;
    }

    public static bool HasMinimumData(
        string firstName, 
        string lastName, 
        char? gender, 
        string pesel, 
        string hrNumber, 
        bool isTerminatedYesterday,
        string groupName)
    {
        if (string.IsNullOrEmpty(firstName)) return false;
        if (string.IsNullOrEmpty(lastName)) return false;
        if (!gender.HasValue) return false;
        if (string.IsNullOrEmpty(pesel)) return false;
        if (string.IsNullOrEmpty(hrNumber)) return false;
        // The group is required only for employees who were not terminated yesterday.
        if (!isTerminatedYesterday && string.IsNullOrEmpty(groupName)) return false;

        return true;
    }
}
