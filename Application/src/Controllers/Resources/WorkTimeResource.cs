using Domain.Common;

namespace Application.Controllers.Resources;

/// <summary>
/// A work time as sent to the client: the day, entrance and exit as Unix milliseconds and the
/// worked hours.
/// </summary>
public class WorkTimeResource
{
    public UnixTimestamp Date { get; set; }

    public UnixTimestamp? Entrance { get; set; }

    public UnixTimestamp? Exit { get; set; }

    public double? CountOfHours { get; set; }
}
