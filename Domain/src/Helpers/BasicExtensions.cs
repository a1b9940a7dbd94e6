using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Domain.Helpers;

/// <summary>
/// Small parsing, text and schedule helpers.
/// </summary>
public static class BasicExtensions
{
    /// <summary>
    /// Parses a number written with a dot or a comma as the decimal separator.
    /// </summary>
    public static bool TryGetDouble(this string? value, out double number)
    {
        number = 0;
        if (string.IsNullOrWhiteSpace(value))
            return false;
        return double.TryParse(value.Trim().NumberStringCommaToDot(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    }

    /// <summary>
    /// Hours given as a number ("7,5") or as a time ("7:30"); null when the text is neither.
    /// </summary>
    public static double? ExtractDecimalTime(this string? value)
    {
        if (value.TryGetDouble(out var hours))
            return hours;
        return value != null && value.Contains(':') && TimeSpan.TryParse(value.Trim(), CultureInfo.InvariantCulture, out var time)
            ? time.TotalHours
            : null;
    }

    /// <summary>
    /// Parses a decimal written with a dot or a comma; empty or unreadable text gives 0.
    /// </summary>
    public static decimal ToDecimal(this string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return 0m;
        return decimal.TryParse(value.Trim().NumberStringCommaToDot(), NumberStyles.Number, CultureInfo.InvariantCulture, out var result)
            ? result
            : 0m;
    }

    /// <summary>
    /// Writes a number given with a comma or a dot in the invariant form, e.g. "8,5" gives "8.5";
    /// text that is not a number is returned unchanged.
    /// </summary>
    public static string ValidateStringifyDecimal(this string value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return value;
        return decimal.TryParse(value.Trim().NumberStringCommaToDot(), NumberStyles.Number, CultureInfo.InvariantCulture, out var number)
            ? number.ToString(CultureInfo.InvariantCulture)
            : value;
    }

    public static string FirstCharToLower(this string? value)
        => string.IsNullOrEmpty(value) ? value ?? string.Empty : char.ToLowerInvariant(value[0]) + value[1..];

    public static string ReplaceWhitespace(this string value, string replacement)
        => value is null ? value : Regex.Replace(value, @"\s+", replacement);

    /// <summary>
    /// Pads the text with zeros on the left up to the given length.
    /// </summary>
    public static string LeadingZeros(this string value, int length) => value.PadLeft(length, '0');

    public static string? TryTrim(this string? value) => value?.Trim();

    public static int? GetNullIfZero(this int value) => value == 0 ? null : value;

    /// <summary>
    /// The value of a public property read by name, or null when there is no such property.
    /// </summary>
    public static object? GetPropValue(this object? source, string propertyName)
        => source?.GetType().GetProperty(propertyName)?.GetValue(source);

    /// <summary>
    /// Position of a weekday in a pattern that starts on Monday: Monday gives 0, Sunday 6.
    /// </summary>
    public static int MapOffsetFromDayOfWeek(this int dayOfWeek) => (dayOfWeek + 6) % 7;

    public static int MapOffsetFromDayOfWeek(DayOfWeek dayOfWeek) => MapOffsetFromDayOfWeek((int)dayOfWeek);

    /// <summary>
    /// Index into a repeating pattern of count days for the given day, counting from start and
    /// shifted by offset.
    /// </summary>
    public static int CalculateOffset(int offset, DateTime start, DateTime day, int count)
    {
        if (count <= 0)
            return 0;
        var index = ((day.Date - start.Date).Days + offset) % count;
        return index < 0 ? index + count : index;
    }

    public static bool InBounds<T>(this IList<T> list, int index) => index >= 0 && index < list.Count;

    /// <summary>
    /// Removes accents, e.g. "Łódź" gives "Lodz".
    /// </summary>
    public static string RemoveDiacritics(this string value)
    {
        if (string.IsNullOrEmpty(value))
            return value;
        var builder = new StringBuilder(value.Length);
        foreach (var c in value.Replace('ł', 'l').Replace('Ł', 'L').Normalize(NormalizationForm.FormD))
        {
            if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                builder.Append(c);
        }
        return builder.ToString().Normalize(NormalizationForm.FormC);
    }
}
