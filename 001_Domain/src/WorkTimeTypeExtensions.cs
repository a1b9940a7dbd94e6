using Domain.Enums;

namespace Domain;

public static class WorkTimeTypeExtensions
{
    /// <summary>
    /// Every type whose name starts with Presence; a new Presence type has to be added here by
    /// hand.
    /// </summary>
    public static bool IsPresenceWorkType(this WorkTimeType type) => type
        is WorkTimeType.Presence
        or WorkTimeType.PresenceRemoteWork
        or WorkTimeType.PresenceRemoteWorkOccasional
        or WorkTimeType.PresenceHybrid
        or WorkTimeType.PresenceByDayNorm
        or WorkTimeType.PresenceRemoteWorkByDayNorm
        or WorkTimeType.PresenceRemoteWorkOccasionalByDayNorm;

    /// <summary>
    /// Only the remote types that have no day norm require an application; the ByDayNorm and Hybrid
    /// variants are excluded.
    /// </summary>
    public static bool RequiresRemoteWorkApplication(this WorkTimeType type) => type
        is WorkTimeType.RemoteWork
        or WorkTimeType.RemoteWorkOccasional
        or WorkTimeType.PresenceRemoteWork
        or WorkTimeType.PresenceRemoteWorkOccasional;
}
