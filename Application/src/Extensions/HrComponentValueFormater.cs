/*
 * Formats an HR component value for display following a format definition. A value can hold
 * several numbers separated by line breaks. They may first be summed into one number, then shown
 * as hours and minutes. Each part is then reformatted with the definition's decimal pattern and
 * the parts are rejoined with " \n ". Percent and currency suffixes are added last.
 */
using System.Globalization;

using Application.CaApplication.Shared;

using Domain.Helpers;

namespace Application.Extensions;

public static class HrComponentValueFormater
{
    public static string? Format(this HrComponentValueFormatDefinitionDto formatDefinitionDto, string? value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }

        if (formatDefinitionDto.SumMultivalueAmounts)
        {
            // Parts that fail to parse add nothing to the sum. The formatted sum then replaces the
            // whole value.
            double sum = value.Split([" \n ", "\n"], StringSplitOptions.None)
                .ParseToDoubles()
                .ToArray()
                .Sum();

            value = sum.FormatDecimal(formatDefinitionDto.DecimalPipe);
        }

        if (formatDefinitionDto.PresentHoursAndMinutes && value?.TryParseDecimalHours(out TimeSpan result) == true)
        {
            value = result.ToShortTime();
        }

        // A part that parses as a double is formatted with the decimal pattern. Any other part is
        // kept in its NumberStringCommaToDot form.
        string[]? splittedValues = value?.Split([" \n ", "\n"], StringSplitOptions.None);

        if (splittedValues is not null)
        {
            for (int i = 0; i < splittedValues.Length; i++)
            {
                string numberToCheck = splittedValues[i].NumberStringCommaToDot();

                if (double.TryParse(numberToCheck, NumberStyles.Float, CultureInfo.InvariantCulture, out double numberValue))
                {
                    string formattedValue = numberValue.FormatDecimal(formatDefinitionDto.DecimalPipe);

                    // The value is rebuilt from the split parts, so overwriting it does not affect
                    // the parts still to be read.
                    value = i == 0 ? formattedValue : value + " \n " + formattedValue;
                }
                else
                {
                    value = i == 0 ? numberToCheck : value + " \n " + numberToCheck;
                }
            }
        }

        if (formatDefinitionDto.Procent)
        {
            value += " %";
        }

        if (formatDefinitionDto.Currency)
        {
            value += " zł";
        }

        return value;
    }
}
