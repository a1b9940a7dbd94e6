/*
 * Carries a pattern day with its display colours, a day-off flag and its time definitions, and
 * compares it field by field with a WorkTimeDayPatternDefinition. Equals stops at the first
 * differing field and returns false, and returns true only when every field and every paired time
 * definition matches.
 */
using Domain;

namespace Application.Core.Models;

/// <summary>
/// Represents short model of <see cref="PatternDay"/>
/// </summary>
public class PatternDayShortModel
{
    public int Id { get; set; }
    public string Name { get; set; }
    public bool DisableErpUpdate { get; set; }
    public bool ErpTemp { get; set; }
    public string BackgroundColor { get; set; }
    public string Color { get; set; }
    public bool DayOff { get; set; }
    public int? ErpId { get; set; }
    public List<PatternDayTimeDefinitionShortModel> TimeDefinitions { get; set; } = new();
    /// <summary>
    /// ErpTemp is matched against Temp and Color against FontColor, because the two models use
    /// different names for these fields.
    /// </summary>
    public bool Equals(WorkTimeDayPatternDefinition src)
    {
        if (ErpTemp != src.Temp)
        {
            return false;
        }
        if (Name != src.Name)
        {
            return false;
        }
        if (Color != src.FontColor)
        {
            return false;
        }
        if (BackgroundColor != src.BackgroundColor)
        {
            return false;
        }
        // DayOff must equal whether src has no WorkTime entries. A day-off model with one src work
        // time is unequal, and so is a working model with none.
        if (DayOff != (src.WorkTime.Count == 0))
        {
            return false;
        }
        if (TimeDefinitions.Count != src.WorkTime.Count)
        {
            return false;
        }
        // Definitions are paired by list position, not by Index, so the same entries in another
        // order compare unequal. EndTime is matched against FinishTime.
        for (int i = 0; i < TimeDefinitions.Count; i++)
        {
            var a = TimeDefinitions[i];
            var b = src.WorkTime[i];
            if (a.StartTime != b.StartTime)
            {
                return false;
            }
            if (a.EndTime != b.FinishTime)
            {
                return false;
            }
            if (a.WorkTimeTicks != b.WorkTimeTicks)
            {
                return false;
            }
            if (a.Belong != b.Belong)
            {
                return false;
            }
        }
        return true;
    }
}
