/*
 * Turns a stored schedule value into display text, with the conversion chosen by the component
 * value type.
 */
using Domain.Helpers;
using System.Globalization;
using Domain.Hr;

namespace Application.Core.Solid.WorkTimeSchedule;

public static class WorkTimeScheduleHelper
{
    public static string WorkTimeScheduleGetValueForView(string value, ComponentValueType type = ComponentValueType.Napis)
    {
        // The type is compared by its raw numeric value, so any member equal to 0xFF has its text
        // passed through ValidateStringifyDecimal first.
        if ((int)type == 0xFF)
        {
            value = BasicExtensions.ValidateStringifyDecimal(value);
        }

        if (type == ComponentValueType.UlamekJakoCzas)
        {
            // Text that already contains a colon is returned unchanged; otherwise an
            // invariant-culture number such as "1.5" goes through ToShortTime, and unparsable text
            // is returned as it came.
            if(value.IndexOf(':') != -1)
            {
                return value;
            }

            if (double.TryParse(value, CultureInfo.InvariantCulture, out double val))
            {
                return val.ToShortTime();
            }
        }

        return value;
    }
}
