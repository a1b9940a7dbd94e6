/*
 * Maps a Polish rounding description to a WorkTimeRounding value.
 */
using Domain.WorkTimes;

namespace Application.Core.Helpers;

public static class ScheduleRoundingTypeMapper
{
    public static WorkTimeRounding MapRoundingType(string type)
    {
        // Matching is exact and case-sensitive. The "po" and "przed" prefixes select the After and
        // Before variants. Any other text, including null, gives None, which
        // GetUserRoundingOptions treats as "no option".
        return type switch
        {
            "po zaokrąglaj do najbliższej granicy" => WorkTimeRounding.AfterRound,
            "po zaokrąglaj do przodu" => WorkTimeRounding.AfterRoundForward,
            "po zaokrąglaj do tyłu" => WorkTimeRounding.AfterRoundBackward,
            "przed zaokrąglaj do najbliższej granicy" => WorkTimeRounding.BeforeRound,
            "przed zaokrąglaj do przodu" => WorkTimeRounding.BeforeRoundForward,
            "przed zaokrąglaj do tyłu" => WorkTimeRounding.BeforeRoundBackward,
            "zaokrąglaj do najbliższej granicy" => WorkTimeRounding.Round,
            "zaokrąglaj do przodu" => WorkTimeRounding.RoundForward,
            "zaokrąglaj do tyłu" => WorkTimeRounding.RoundBackward,
            _ => WorkTimeRounding.None
        };
    }
}
