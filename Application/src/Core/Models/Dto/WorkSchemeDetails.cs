using Domain.Common;

namespace Application.Core.Models.Dto;

/// <summary>
/// Planned and scheduled work of a user's billing period, in ticks, for the whole period and for
/// the month asked for.
/// </summary>
public class WorkSchemeDetails
{
    public int Holidays { get; set; }
    public UnixTimestamp StartDate { get; set; }
    public UnixTimestamp EndDate { get; set; }
    public long PlannedHoursToWorkTicks { get; set; }
    public long PlannedHoursToWorkTicksFromMonth { get; set; }
    public long CurrentHoursToWorkTicks { get; set; }
    public long CurrentHoursToWorkTicksFromMonth { get; set; }
}
