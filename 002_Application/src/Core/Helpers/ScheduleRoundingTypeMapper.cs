using Domain.WorkTimes;

namespace Application.Core.Helpers;

public static class ScheduleRoundingTypeMapper
{
    /// <summary>
    /// Maps the Polish rounding names exactly, with case and diacritics counting. The "przed" and
    /// "po" prefixes select the Before and After variants. Any other text, including null, maps to
    /// Off.
    /// </summary>
    public static WorkTimeRounding MapRoundingType(string type)
    {
        return type switch
        {
            "po zaokrąglaj do najbliższej granicy" => WorkTimeRounding.AfterRoundToNearest,
            "po zaokrąglaj do przodu" => WorkTimeRounding.AfterRoundUp,
            "po zaokrąglaj do tyłu" => WorkTimeRounding.AfterRoundDown,
            "przed zaokrąglaj do najbliższej granicy" => WorkTimeRounding.BeforeRoundToNearest,
            "przed zaokrąglaj do przodu" => WorkTimeRounding.BeforeRoundUp,
            "przed zaokrąglaj do tyłu" => WorkTimeRounding.BeforeRoundDown,
            "zaokrąglaj do najbliższej granicy" => WorkTimeRounding.RoundToNearest,
            "zaokrąglaj do przodu" => WorkTimeRounding.RoundUp,
            "zaokrąglaj do tyłu" => WorkTimeRounding.RoundDown,
            _ => WorkTimeRounding.Off
        };
    }
}
