using System.Globalization;

namespace Domain.Helpers;

/// <summary>
/// Small parsing and text helpers.
/// </summary>
public static class BasicExtensions
{
    /// <summary>
    /// Parses a number written with a dot or a comma as the decimal separator.
    /// </summary>
    public static bool TryGetDouble(string? value, out double number)
    {
        number = 0;
        if (string.IsNullOrWhiteSpace(value))
            return false;
        return double.TryParse(value.Trim().NumberStringCommaToDot(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    }

    public static string FirstCharToLower(string? value)
        => string.IsNullOrEmpty(value) ? value ?? string.Empty : char.ToLowerInvariant(value[0]) + value[1..];
}
