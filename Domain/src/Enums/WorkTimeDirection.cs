using System.Text.Json.Serialization;

namespace Domain.Enums;

/// <summary>
/// Direction of a time-clock (RCP) event; the names map the event's rcpMode text.
/// </summary>
public enum WorkTimeDirection
{
    [JsonStringEnumMemberName("Entry")]
    Start = 0,
    [JsonStringEnumMemberName("Exit")]
    End = 1,
    BusinessTripEnd = 2,
    LunchBetweenDuration = 3
}
