using System.Text.RegularExpressions;
using System;
using System.Globalization;

namespace Application.Core.Repositories.File;

public static partial class RegexParserHelper
{
    /// <summary>
    /// Sprawdza plik z wynagrodzeniami w formacie PIT-11
    /// </summary>
    public static string CheckOptionalPIT11Format(string filename)
    {
        // Sprawdź, czy plik kończy się na .pdf
        if (!filename.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
            return null;

        // Odrzuć ".pdf"
        string fileWithoutExtension = filename.Substring(0, filename.Length - 4);

        // Regex: wyciąga nazwisko, imię, ERP i datę
        var match = PIT11Regex().Match(fileWithoutExtension);

        // Any name that does not fully match the pattern returns null.
        if (match.Success)
        {
            var name = match.Groups["name"].Value;
            // Underscores inside a multi-part surname become spaces and hyphens are kept, so
            // Doe_Smith reads "Doe Smith".
            var surname = match.Groups["surname"].Value.Replace('_', ' ');
            var erp = match.Groups["erp"];
            var dateFormat = "yyMMdd'T'HHmmss";

            // The regex only checks the digit shape. Parsing the last 13 characters (6 + T + 6)
            // also rejects impossible dates such as month 13.
            var success = DateTime.TryParseExact(fileWithoutExtension.Substring(fileWithoutExtension.Length - 13), dateFormat,
                null, DateTimeStyles.None, out _);

            if (success)
            {
                // The result is surname first, then given name, the same shape the Lorvomex
                // variant returns.
                var fileOutput = $"{surname} {name}";
                if (!string.IsNullOrEmpty(erp.Value))
                {
                    fileOutput += $" {erp.Value}";
                }
                return fileOutput;
            }
        }

        return null;
    }

    /// <summary>
    /// Sprawdza plik z wynagrodzeniami w formacie Lorvomex
    /// </summary>
    public static string? CheckLorvomexPIT11Format(string filename)
    {
        // Sprawdź, czy plik kończy się na .pdf
        if (!filename.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
            return null;

        // Odrzuć ".pdf"
        string fileWithoutExtension = filename.Substring(0, filename.Length - 4);

        // Regex: wyciąga nazwisko, imię, ERP i datę
        var match = PIT11LorvomexRegex().Match(fileWithoutExtension);

        if (!match.Success)
        {
            return null;
        }

        var surname1 = match.Groups["surname1"].Value;
        // A group that did not take part reports Success false, so a missing second surname stays
        // null instead of empty.
        var surname2 = match.Groups["surname2"].Success ? match.Groups["surname2"].Value : null;
        var separator = match.Groups["separator"].Success ? match.Groups["separator"].Value : "";

        // A two-part surname keeps its own hyphen or space, e.g. "Doe-Smith".
        string surname = surname2 != null
            ? surname1 + separator + surname2
            : surname1;

        var name = match.Groups["givenName"].Value;
        var erp = match.Groups["erp"].Value;

        if (!string.IsNullOrEmpty(erp))
            return $"{surname} {name} {erp}";

        return surname + " " + name;
    }

    /// <summary>
    /// Example: PIT11_Doe_Jane_42_12345678901_D240131T101500 gives "Doe Jane 42". The 11-digit
    /// block must be present but is never returned.
    /// </summary>
    [GeneratedRegex("^PIT11_(?<surname>[\\p{L}]+(?:[-_\\s][\\p{L}]+)*)_(?<name>[\\p{L}]+)(?:_(?<erp>\\d{1,10}))?_(?<nip>\\d{11})_D(?<date>\\d{6}T\\d{6})$", RegexOptions.Compiled)]
    private static partial Regex PIT11Regex();

    /// <summary>
    /// Example: "PIT-11_7 Doe-Smith Jane 42 20240131_1" gives "Doe-Smith Jane 42". The surname has
    /// at most two parts, and the trailing date group is matched but never parsed.
    /// </summary>
    [GeneratedRegex(@"^PIT-11_\d+\s+(?<surname1>\p{L}+)(?<separator>[-\s])?(?<surname2>\p{L}+)?\s+(?<givenName>\p{L}+)(?:\s+(?<erp>\d{1,10}))?\s+(?<date>\d{8}_\d{1,60})$", RegexOptions.Compiled)]
    private static partial Regex PIT11LorvomexRegex();
}
