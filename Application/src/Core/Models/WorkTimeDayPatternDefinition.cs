/*
 * Defines a named day pattern with a temp flag, font and background colours, and its
 * WorkTimeDefinition blocks, which start empty.
 */
using System.Collections.Generic;

namespace Application.Core.Models;

public class WorkTimeDayPatternDefinition
{
    public int PatternId { get; set; }
    public string Name { get; set; }
    public bool Temp { get; set; }
    public string FontColor { get; set; }
    public string BackgroundColor { get; set; }
    public List<WorkTimeDefinition> WorkTime { get; set; } = [];

    /// <summary>
    /// Removes surrounding whitespace from the text fields, leaving null values as null.
    /// </summary>
    public void Trim()
    {
        Name = Name?.Trim();
        FontColor = FontColor?.Trim();
        BackgroundColor = BackgroundColor?.Trim();
    }
}
