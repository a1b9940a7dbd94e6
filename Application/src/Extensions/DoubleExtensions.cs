/*
 * Parses and formats numbers that use a comma as decimal separator. ParseToDoubles lazily turns
 * strings into doubles after NumberStringCommaToDot. FormatDecimal turns a pattern like "1.0-2"
 * into a .NET custom format string built on the stack. The pattern gives the minimum integer
 * digits, the minimum decimals and the maximum decimals. The string is applied with one of two
 * cached NumberFormatInfo instances; the grouping one puts a space between thousands.
 */
using System.Globalization;

using Domain.Helpers;

namespace Application.Extensions;

public static class DoubleExtensions
{
    private static readonly NumberFormatInfo CachedNumberFormatInfo = new NumberFormatInfo
    {
        NumberDecimalSeparator = ",",
        NumberGroupSeparator = string.Empty
    };

    private static readonly NumberFormatInfo CachedNumberFormatInfoWithGrouping =  new NumberFormatInfo
    {
        NumberDecimalSeparator = ",",
        NumberGroupSeparator = " "
    };

    public static IEnumerable<double> ParseToDoubles(this IEnumerable<string> values)
    {
        foreach (string value in values)
        {
            // Entries that fail to parse are dropped, not reported, so the output can be shorter
            // than the input.
            if (double.TryParse(value.NumberStringCommaToDot(), NumberStyles.Float, CultureInfo.InvariantCulture, out double result))
            {
                yield return result;
            }
        } 
    }

    public static string FormatDecimal(this double number, string format, bool separateThousands = false)
    {
        if (string.IsNullOrEmpty(format))
        {
            format = "1.0-2"; // Default format
        }

        ReadOnlySpan<char> formatSpan = format.AsSpan();
        int parts = formatSpan.IndexOf('-');
        // The '-' must be present and followed by something. For example, "1.0" and "1.0-" both
        // throw.
        if (parts == -1 || parts == formatSpan.Length - 1)
        {
            throw new ArgumentException("Format must be in the form '1.0-2' where 1 is the minimum integer digits, 0 is the minimum decimal places, and 2 is the maximum decimal places.");
        }

        ReadOnlySpan<char> part1 = formatSpan.Slice(0, parts);
        ReadOnlySpan<char> part3 = formatSpan.Slice(parts + 1);

        int decIndex = part1.IndexOf('.');
        // "1-2" and "1.-2" fail here. An empty integer part, as in ".0-2", passes this check but
        // fails the integer parse below.
        if (decIndex == -1 || decIndex == part1.Length - 1)
        {
            throw new ArgumentException("Format must include both integer and decimal parts.");
        }

        ReadOnlySpan<char> part1_1 = part1.Slice(0, decIndex);
        ReadOnlySpan<char> part1_2 = part1.Slice(decIndex + 1);

        if (!int.TryParse(part1_1, out int minIntegerDigits) ||
            !int.TryParse(part1_2, out int minDecimalPlaces) ||
            !int.TryParse(part3, out int maxDecimalPlaces))
        {
            throw new ArgumentException("Format parts must be valid integers.");
        }

        // This always equals maxDecimalPlaces: one buffer slot for each possible decimal.
        int totalDecimalPlaces = minDecimalPlaces + (maxDecimalPlaces - minDecimalPlaces);

        // The buffer holds an optional "#,##" prefix, the minimum integer zeros, the point, then
        // the decimal slots. For "1.0-2" without grouping it is "0.##", so 3.14159 gives "3,14"
        // and 3 gives "3". A maximum below the minimum makes a slice overrun and throw
        // ArgumentOutOfRangeException.
        Span<char> customFormatSpanInitial = stackalloc char[(separateThousands ? 4 : 0) + minIntegerDigits + 1 + totalDecimalPlaces];
        int index = 0;

        if (separateThousands)
        {
            // The "#,##" prefix turns on thousands grouping with the NumberGroupSeparator. For
            // example, 1234567.5 with "1.0-2" gives "1 234 567,5".
            customFormatSpanInitial[index++] = '#';
            customFormatSpanInitial[index++] = ',';
            customFormatSpanInitial[index++] = '#';
            customFormatSpanInitial[index++] = '#';
        }

        customFormatSpanInitial.Slice(index, minIntegerDigits).Fill('0');
        index += minIntegerDigits;
        customFormatSpanInitial[index++] = '.';

        customFormatSpanInitial.Slice(index, minDecimalPlaces).Fill('0');
        index = index + minDecimalPlaces;
        customFormatSpanInitial.Slice(index, maxDecimalPlaces - minDecimalPlaces).Fill('#');

        NumberFormatInfo numberFormatInfo = separateThousands ? CachedNumberFormatInfoWithGrouping : CachedNumberFormatInfo;

        return number.ToString(new string(customFormatSpanInitial), numberFormatInfo);
    }
}
