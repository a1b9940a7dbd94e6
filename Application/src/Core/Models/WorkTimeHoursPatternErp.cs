/*
 * Extends WorkTimePatternErp, forwarding epGuId, with one day's start and finish times and type.
 */
namespace Application.Core.Models;

public class WorkTimeHoursPatternErp(string epGuId) : WorkTimePatternErp(epGuId)
{
    public DateTime Day { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime FinishTime { get; set; }
    public string WorkTimeType { get; set; }
}
