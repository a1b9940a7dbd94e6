/*
 * One timesheet day: its day and time texts, the last work-time id and its timeline entries,
 * starting as an empty list.
 */
namespace Application.Controllers.ViewModels;

public class TimesheetViewModel
{
    public int LastWorkTimeId { get; set; }
    public string Day { get; set; }
    public string Time { get; set; }
    public ICollection<Timeline> Timelines { get; set; } = new List<Timeline>();
}
