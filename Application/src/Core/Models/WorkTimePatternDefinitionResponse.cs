/*
 * Carries the periodic patterns, day patterns and work types of a work-time pattern definition,
 * each starting as an empty list.
 */
using Domain;

namespace Application.Core.Models;

public class WorkTimePatternDefinitionResponse
{
    public List<WorkTimePeriodicPatternDefinition> PeriodicPatterns { get; init; } = new();
    public List<WorkTimeDayPatternDefinition> DayPatterns { get; init; } = new();
    public List<WorkTimeTypeDefinition> WorkTypes { get; init; } = new();
}
