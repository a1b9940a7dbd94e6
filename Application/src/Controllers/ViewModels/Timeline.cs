/*
 * One entry on a timesheet timeline: a time, a text description and flags for active, work time,
 * schedule and optional.
 */
namespace Application.Controllers.ViewModels;

public class Timeline
{
    public string Time { get; set; }
    public string Description { get; set; }
    public bool Active { get; set; }
    public bool IsWorkTime { get; set; }
    public bool IsWorkTimeSchedule { get; set; }
    public bool Optional { get; set; }

    public void AddDescription(string desc)
    {
        // The first call starts from an empty string, and later calls join with " - ", so "A" then
        // "B" gives "A - B".
        if (Description == null) Description = string.Empty;
        else Description += " - ";
        Description += desc;
    }
}
