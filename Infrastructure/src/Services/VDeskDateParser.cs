using System.Globalization;
using Domain.Common;

namespace Infrastructure.Services;

/// <summary>
/// Reads a V-Desk date (ISO text, with or without time); null when the text is no date.
/// </summary>
public static class VDeskDateParser
{
    public static UnixTimestamp? Parse(string value)
    {
        if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            return null;

        return new UnixTimestamp(((DateTimeOffset)date).ToUnixTimeMilliseconds());
    }
}
