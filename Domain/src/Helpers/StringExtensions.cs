using Domain.Enums;

namespace Domain.Helpers;

/// <summary>
/// Provides extension methods for string manipulation and conversion operations.
/// </summary>
public static class StringExtensions
{
    private const char Dot = '.';
    private const char Comma = ',';

    /// <summary>
    /// Converts a comma decimal separator to a dot decimal separator in a numeric string.
    /// </summary>
    /// <param name="input">The input string potentially containing a comma decimal separator.</param>
    /// <returns>
    /// The input string with the first comma replaced by a dot when a comma is found; otherwise, the original input.
    /// </returns>
    public static string NumberStringCommaToDot(this string input)
    {
        // Null, empty and whitespace-only input come back unchanged, so null stays null.
        if (string.IsNullOrWhiteSpace(input))
            return input;

        // Only the first comma becomes a dot: "1,234,5" gives "1.234,5", which later fails to
        // parse.
        var commaIndex = input.IndexOf(Comma);
        if (commaIndex < 0)
            return input;

        // create span copy and replace comma with dot
        Span<char> chars = stackalloc char[input.Length];
        input.AsSpan().CopyTo(chars);
        chars[commaIndex] = Dot;

        return new string(chars);
    }

    /// <summary>
    /// Converts the first letter of the string to lowercase, keeping the rest unchanged.
    /// </summary>
    public static string ToLowerFirstLetter(this string text)
    {
        if (string.IsNullOrEmpty(text))
            return text;

        // A single allocation copies the text and then changes only index 0; the empty check above
        // keeps span[0] in range.
        return string.Create(text.Length, text, (span, s) =>
        {
            s.CopyTo(span);
            span[0] = char.ToLowerInvariant(span[0]);
        });
    }

    /// <summary>
    /// Converts the first letter of the string to uppercase, keeping the rest unchanged.
    /// </summary>
    public static string ToUpperFirstLetter(this string text)
    {
        if (string.IsNullOrEmpty(text))
            return text;

        return string.Create(text.Length, text, (span, s) =>
        {
            s.CopyTo(span);
            span[0] = char.ToUpperInvariant(span[0]);
        });
    }

    /// <summary>
    /// Any ReportItemType other than the four listed maps to null, so callers must handle a null
    /// area name.
    /// </summary>
    public static string? ToAreaString(this ReportItemType type)
    {
        return type switch
        {
            ReportItemType.Row => "row",
            ReportItemType.Column => "column",
            ReportItemType.DataField => "data",
            ReportItemType.Filter => "filter",
            _ => null
        };
    }
}
