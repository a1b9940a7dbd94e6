using System;

namespace lanreRex.Translate.Extensions;

/// <summary>
/// Extension methods for string manipulation
/// </summary>
internal static class StringExtensions
{
    /// <summary>
    /// Checks if the first character of the string is an uppercase letter
    /// </summary>
    /// <param name="input">String to check</param>
    /// <returns>True if the first character is uppercase</returns>
    /// <exception cref="ArgumentNullException">Thrown when input is null, empty or whitespace</exception>
    public static bool FirstCharIsUpper(this string input)
    {
        // Throws ArgumentNullException even for empty or whitespace text, not only for null.
        if (string.IsNullOrWhiteSpace(input))
            throw new ArgumentNullException(nameof(input));

        // Leading whitespace is ignored, so "  Hello" counts as upper case.
        input = input.Trim();

        // A first character that is not a letter, such as a digit or a quote, counts as not upper
        // case, so the callers lower the whole translation.
        return char.IsUpper(input[0]);
    }

    /// <summary>
    /// Converts a string to have the first character uppercase and the rest lowercase
    /// </summary>
    /// <param name="input">String to convert</param>
    /// <returns>String with the first character uppercase and the rest lowercase</returns>
    /// <exception cref="ArgumentNullException">Thrown when input is null, empty or whitespace</exception>
    public static string FirstCharToUpper(this string input)
    {
        if (string.IsNullOrWhiteSpace(input))
            throw new ArgumentNullException(nameof(input));

        // The result is trimmed, so it can be shorter than the input. For example, " new YORK "
        // gives "New york", which is 8 characters instead of 10.
        var trimmed = input.AsSpan().Trim();

        return string.Create(trimmed.Length, trimmed, (span, value) =>
        {
            value.CopyTo(span);
            // Only the first character is raised, even when it is not a letter.
            span[0] = char.ToUpper(span[0]);

            if (span.Length > 1)
                for (var i = 1; i < span.Length; i++)
                    span[i] = char.ToLower(span[i]);
        });
    }
}
