/*
 * Extends WorkTimePatternErp, forwarding epGuId, with a pattern id and date range.
 */
namespace Application.Core.Models;

public class WorkTimeDayPatternErp(string epGuId) : WorkTimePatternErp(epGuId)
{
    public int PatternId { get; set; }
    public DateTime PatternStartDate { get; set; }
    public DateTime PatternFinishDate { get; set; }
}
