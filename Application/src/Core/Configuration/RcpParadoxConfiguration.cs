/*
 * Settings for a Paradox path source. ReaderIds is a comma-separated string of ids, and the
 * multiple-work-time, rounds and ticket-log flags all default to true.
 */
namespace Application.Core.Configuration;

public class RcpParadoxConfiguration
{
    public string PathParadox { get; set; }
    public string ReaderIds { get; set; } = "13, 215, 1";
    public int ImportStartEventId { get; set; }
    public bool AllowEmptyEntrance { get; set; }
    public bool DisableMultipleWorkTimes { get; set; } = true;
    public bool DisableRounds { get; set; } = true;
    public bool EnableTicketLogs { get; set; } = true;
}
