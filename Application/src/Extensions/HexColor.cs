using System.Globalization;

namespace Application.Extensions;

/// <summary>
/// A colour written as "#RRGGBB" (or "#RGB").
/// </summary>
public readonly struct HexColor(string hex)
{
    public string Hex { get; } = hex;

    /// <summary>
    /// Black text on light colours and white text on dark ones, by the colour's perceived
    /// brightness; a value that is not a colour gets black.
    /// </summary>
    public string GetAutoFontColor()
    {
        var value = Hex?.Trim().TrimStart('#') ?? string.Empty;
        if (value.Length == 3)
            value = string.Concat(value.Select(c => new string(c, 2)));

        if (value.Length < 6 || !int.TryParse(value[..6], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var rgb))
            return "#000000";

        var r = (rgb >> 16) & 0xFF;
        var g = (rgb >> 8) & 0xFF;
        var b = rgb & 0xFF;
        var brightness = (0.299 * r + 0.587 * g + 0.114 * b) / 255;
        return brightness > 0.5 ? "#000000" : "#FFFFFF";
    }
}
