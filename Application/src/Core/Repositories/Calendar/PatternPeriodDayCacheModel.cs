/*
 * Cached day of a pattern period with display colors and day-type flags; Times holds its time
 * ranges and starts as an empty list.
 */
namespace Application.Core.Repositories.Calendar;

public class PatternPeriodDayCacheModel
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string UniqueShortcut { get; set; }
    public int Index { get; set; }
    public string Color { get; set; }
    public string BackgroundColor { get; set; }
    public bool DayOff { get; set; }
    public bool Holiday { get; set; }
    public bool Sunday { get; set; }
    public bool ShowOnAdditional { get; set; }

    public List<PatternPeriodTimeCacheModel> Times { get; set; }

    public PatternPeriodDayCacheModel()
    {
        Times = [];
    }
}
