/*
 * Adds an integer Offset to the day pattern, forwarding epGuId unchanged.
 */
namespace Application.Core.Models;

public class WorkTimePeriodicPatternErp(string epGuId) : WorkTimeDayPatternErp(epGuId)
{
    public int Offset { get; set; }
}
