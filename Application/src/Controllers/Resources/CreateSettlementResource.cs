using Domain.Common;

namespace Application.Controllers.Resources;

/// <summary>
/// A settlement as the client sends it: the day and the two times as Unix milliseconds.
/// </summary>
public class CreateSettlementResource
{
    public UnixTimestamp Date { get; set; }

    public UnixTimestamp TimeStart { get; set; }

    public UnixTimestamp TimeEnd { get; set; }

    public string Description { get; set; }

    public string Number { get; set; }

    public decimal RatePerHour { get; set; }

    public string UserId { get; set; }

    /// <summary>Time of day of TimeStart, read in local time as Settlement does.</summary>
    public TimeSpan GetStartTime() => ToTimeOfDay(TimeStart);

    public TimeSpan GetTimeEnd() => ToTimeOfDay(TimeEnd);

    private static TimeSpan ToTimeOfDay(UnixTimestamp milliseconds)
    {
        var time = DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).LocalDateTime;
        return new TimeSpan(time.Hour, time.Minute, time.Second);
    }
}
