/*
 * Maps a WorkTime to a WorkTimeResource with Mapperly: Day becomes a Unix timestamp in Date, and
 * static WorkTime helpers compute Entrance, Exit and CountOfHours from the whole WorkTime.
 */
using Application.Controllers.Resources;
using Domain;
using Domain.Common;
using Domain.Helpers;
using Riok.Mapperly.Abstractions;

namespace Application.Mapping.New;

[Mapper]
public static partial class WorkTimeDomainMapper
{
    /// <summary>
    /// Source and result are both nullable, so a null WorkTime gives a null resource.
    /// </summary>
    [MapProperty(nameof(WorkTime.Day), nameof(WorkTimeResource.Date), Use = nameof(FromDateTimeToMillis))]
    [MapPropertyFromSource(nameof(WorkTimeResource.Entrance), Use = nameof(GetEntrance))]
    [MapPropertyFromSource(nameof(WorkTimeResource.Exit), Use = nameof(GetExit))]
    [MapPropertyFromSource(nameof(WorkTimeResource.CountOfHours), Use = nameof(CalculateHours))]
    public static partial WorkTimeResource? ToWorkTimeResource(WorkTime? source);

    /// <summary>
    /// MapPropertyFromSource passes the whole source object, so these helpers take a WorkTime
    /// rather than a single property.
    /// </summary>
    private static UnixTimestamp? GetEntrance(WorkTime src) => WorkTime.GetEntrance(src);
    private static UnixTimestamp? GetExit(WorkTime src) => WorkTime.GetExit(src);
    private static double? CalculateHours(WorkTime src) => WorkTime.CalculateHours(src);
    private static UnixTimestamp FromDateTimeToMillis(DateTime dateTime)
        => dateTime.ToUnixTimestamp();
}
