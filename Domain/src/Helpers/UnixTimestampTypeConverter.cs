/*
 * Converts between strings and UnixTimestamp for TypeConverter-based binding. A string of
 * whole-number text becomes a timestamp, and a timestamp becomes its number as text. A blank
 * string maps to null, and a null value maps to an empty string. Other source or target types go
 * to the base converter.
 */
using System.ComponentModel;
using System.Globalization;
using Domain.Common;

namespace Domain.Helpers;

public class UnixTimestampTypeConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
    {
        return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
    }

    public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
    {
        if (value is string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return null; // zwróci nulla jeśli pole jest puste
            }

            // long.TryParse uses the current culture, so "1700000000" parses, while "1.5" or
            // letters fail and reach the throw below.
            if (long.TryParse(str, out var result))
            {
                return new UnixTimestamp(result);
            }

            throw new FormatException($"'{value}' is not a valid Unix timestamp format.");
        }

        return base.ConvertFrom(context, culture, value);
    }

    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
    {
        return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
    }

    public override object? ConvertTo(
        ITypeDescriptorContext? context,
        CultureInfo? culture,
        object? value,
        Type? destinationType)
    {
        if (destinationType == typeof(string))
        {
            if (value is UnixTimestamp timestamp)
            {
                // ToString() also uses the current culture, so the text round-trips through the
                // long.TryParse in ConvertFrom.
                return timestamp.Value.ToString();
            }

            return value is null ? string.Empty : base.ConvertTo(context, culture, value, destinationType);
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }
}
