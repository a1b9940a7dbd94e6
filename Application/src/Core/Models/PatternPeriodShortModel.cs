/*
 * A short model of a pattern period with its ordered day links. It is compared with a
 * WorkTimePeriodicPatternDefinition by name and by each day's position and PatternDayId.
 */
namespace Application.Core.Models;

/// <summary>
/// Short model of pattern period
/// </summary>
public class PatternPeriodShortModel
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int? ErpId { get; set; }
    public List<PatternPeriodPatternDayShortModel> Days { get; set; } = new();
    public bool Equals(WorkTimePeriodicPatternDefinition src)
    {
        if (Name != src.Name)
        {
            return false;
        }

        if (Days.Count != src.DayPatterns.Count)
        {
            return false;
        }

        // Days are paired by list position, so both lists must be in the same order for each Index
        // to meet the matching Position.
        for (int i = 0; i < Days.Count; i++)
        {
            var a = Days[i];
            var b = src.DayPatterns[i];

            if (a.Index != b.Position)
            {
                return false;
            }

            if (a.PatternDayId != b.PatternDayId)
            {
                return false;
            }
        }

        return true;
    }
}
