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

    /// <summary>
    /// Time at work, on site or remote, is what night hours can be offset against; exits, breaks
    /// and absences are not.
    /// </summary>
    public static bool CanOffsetNightHours(this WorkTimeType type) => type is WorkTimeType.Default or WorkTimeType.WorkTime
        || type.IsPresenceWorkType() || type.RequiresRemoteWorkApplication();

    public static bool IsOneOf(this WorkTimeType type, params WorkTimeType[] types) => types.Contains(type);

    /// <summary>
    /// The type's name, which is also the key its translation is looked up by.
    /// </summary>
    public static string GetTranslationKey(this WorkTimeType type) => WorkTime.GetTypeName(type);
}
