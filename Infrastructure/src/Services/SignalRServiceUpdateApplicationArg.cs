using Domain.Common;

namespace Infrastructure.Services;

/// <summary>
/// The calendar change that "calendar_notify" carries to the clients: which request or work time
/// of which user changed, over which days.
/// </summary>
public class SignalRServiceUpdateApplicationArg
{
    public enum SignalRServiceUpdateApplicationArgType
    {
        Application,
        WorkTime
    }

    public UnixTimestamp startDate { get; set; }
    public UnixTimestamp endDate { get; set; }
    public string userId { get; set; }
    public int id { get; set; }
    public SignalRServiceUpdateApplicationArgType type { get; set; }
}
