/*
 * Describes a work-time type: a name, an int category matched against ScheduleBelongs, and a fixed
 * duration. GetName returns Name trimmed, or null.
 */
using System;

namespace Application.Core.Models;

public class WorkTimeTypeDefinition
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int BelongsToWorkTime { get; set; }
    public TimeSpan WorkTimeValue { get; set; }

    public string GetName()
    {
        return Name?.Trim();
    }
}
