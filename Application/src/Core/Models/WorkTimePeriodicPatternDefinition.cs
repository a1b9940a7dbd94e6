/*
 * Defines a named periodic pattern as an ordered list of DayPatternOrder entries; Trim strips Name
 * and keeps null as null.
 */
using System.Collections.Generic;

namespace Application.Core.Models;

public class WorkTimePeriodicPatternDefinition
{
    public int PatternId { get; set; }

    public string Name { get; set; }

    public List<DayPatternOrder> DayPatterns { get; set; } = [];

    public void Trim()
    {
        Name = Name?.Trim();
    }
}
