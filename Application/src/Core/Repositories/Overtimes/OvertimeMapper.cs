#pragma warning disable CS0108 // "Element" hides inherited member.

using Domain;
using Domain.Abstractions;
using Riok.Mapperly.Abstractions;
using System.Runtime.CompilerServices;
using Application.Core.Models;

namespace Application.Core.Repositories.Overtimes;

[Mapper(IgnoreObsoleteMembersStrategy = IgnoreObsoleteMembersStrategy.Both, 
    PropertyNameMappingStrategy = PropertyNameMappingStrategy.CaseInsensitive)]
public static partial class OvertimeMapper
{
    /// <summary>
    /// A null summary returns null rather than throwing. The method is not generated, so a property
    /// added to OvertimeSummaryCacheModel stays at its default until it is assigned here. GroupName
    /// and the three Dx totals are computed from the whole summary rather than copied. DisplayName
    /// is null when User is null. Overtimes stays null when the source list is null; otherwise it
    /// becomes a new list with each item mapped by ToOverTimeCacheModel.
    /// </summary>
    public static OvertimeSummaryCacheModel? ToOvertimeSummaryCacheModel(this OvertimeSummary overtimeSummary)
    {
        if (overtimeSummary is null)
            return null;

        var result = new OvertimeSummaryCacheModel
        {
            CompanyId = overtimeSummary.CompanyId,
            GroupId = overtimeSummary.GroupId,
            UserId = overtimeSummary.UserId,

            // --- Custom / computed properties ---
            GroupName = MapGroupName(overtimeSummary),
            DisplayName = overtimeSummary.User?.DisplayName,
            DxTotalFromWorkdaysMilliseconds = MapOvertimeFromWorkedDays(overtimeSummary),
            DxTotalFromHolidaysMilliseconds = MapOvertimeFromHolidays(overtimeSummary),
            DxTotalDays = MapOvertimeDays(overtimeSummary),

            Overtimes = overtimeSummary.Overtimes is null ? null : MapToListOfOvertimeCacheModel(overtimeSummary.Overtimes),

            Id = overtimeSummary.Id,
            Date = overtimeSummary.Date,
            Break = overtimeSummary.Break,
            Schedule = overtimeSummary.Schedule,
            HoursWorked = overtimeSummary.HoursWorked,
            DaysCollected = overtimeSummary.DaysCollected,
            HoursCollected = overtimeSummary.HoursCollected,
            HolidayHoursCollected = overtimeSummary.HolidayHoursCollected,
            DaysToTransfer = overtimeSummary.DaysToTransfer,
            HolidayHoursTotalToTransfer = overtimeSummary.HolidayHoursTotalToTransfer,
            NightHolidayHoursTotalToTransfer = overtimeSummary.NightHolidayHoursTotalToTransfer,
            WorkedHoursToTransfer = overtimeSummary.WorkedHoursToTransfer,
            NightWorkedHoursToTransfer = overtimeSummary.NightWorkedHoursToTransfer,
            HolidayHoursToTransfer = overtimeSummary.HolidayHoursToTransfer,
            NightHolidayHoursToTransfer = overtimeSummary.NightHolidayHoursToTransfer,
            DaysTransferred = overtimeSummary.DaysTransferred,
            HolidayHoursTotalTransferred = overtimeSummary.HolidayHoursTotalTransferred,
            NightHolidayHoursTotalTransferred = overtimeSummary.NightHolidayHoursTotalTransferred,
            WorkedHoursTransferred = overtimeSummary.WorkedHoursTransferred,
            NightWorkedHoursTransferred = overtimeSummary.NightWorkedHoursTransferred,
            HolidayHoursTransferred = overtimeSummary.HolidayHoursTransferred,
            NightHolidayHoursTransferred = overtimeSummary.NightHolidayHoursTransferred,
            DaysTransferredHistory = overtimeSummary.DaysTransferredHistory,
            WorkedHoursTransferredHistory = overtimeSummary.WorkedHoursTransferredHistory,
            NightWorkedHoursTransferredHistory = overtimeSummary.NightWorkedHoursTransferredHistory,
            HolidayHoursTransferredHistory = overtimeSummary.HolidayHoursTransferredHistory,
            NightHolidayHoursTransferredHistory = overtimeSummary.NightHolidayHoursTransferredHistory,
            HolidayHoursTotalTransferredHistory = overtimeSummary.HolidayHoursTotalTransferredHistory,
            NightHolidayHoursTotalTransferredHistory = overtimeSummary.NightHolidayHoursTotalTransferredHistory,
        };
        return result;
    }

    /// <summary>
    /// These wrappers give each computed cache property a named method. Each one only forwards to
    /// the matching extension method on OvertimeSummary.
    /// </summary>
    private static string MapGroupName(this OvertimeSummary source)
        => source.GetDepartmentName();

    private static double MapOvertimeDays(this OvertimeSummary source)
        => source.GetOvertimeDays();
    private static double MapOvertimeFromWorkedDays(this OvertimeSummary source)
        => source.GetOvertimeFromWorkedDays();
    private static double MapOvertimeFromHolidays(this OvertimeSummary source)
        => source.GetOvertimeFromHolidays();


    /// <summary>
    /// The night work, night holiday and day-hour values are not copied from a source property.
    /// Each is produced by passing the whole cache model to the named helper. Every other target
    /// member is matched by name, and exportStatus defaults to None when no status is given.
    /// </summary>
    [MapPropertyFromSource(nameof(OvertimeSummaryDxModel.NightWorkedHours), Use = nameof(MapNightOvertimeFromWorkedDays))]
    [MapPropertyFromSource(nameof(OvertimeSummaryDxModel.NightHolidayHours), Use = nameof(MapNightOvertimeFromHolidays))]
    [MapPropertyFromSource(nameof(OvertimeSummaryDxModel.NightDayHours), Use = nameof(MapOvertimeFromDays))]
    public static partial OvertimeSummaryDxModel? ToOvertimeSummaryDxModel(this OvertimeSummaryCacheModel? overtimeSummary, OvertimeExportStatus exportStatus = OvertimeExportStatus.None);

    /// <summary>
    /// These helpers are referenced by name from the attributes on ToOvertimeSummaryDxModel, so
    /// renaming one requires changing its nameof as well.
    /// </summary>
    private static double MapNightOvertimeFromWorkedDays(OvertimeSummaryCacheModel source)
        => source.GetNightOvertimeFromWorkedDays();
    private static double MapNightOvertimeFromHolidays(OvertimeSummaryCacheModel source)
        => source.GetNightOvertimeFromHolidays();
    private static double MapOvertimeFromDays(OvertimeSummaryCacheModel source)
        => source.GetOvertimeFromDays();

    /// <summary>
    /// Navigation properties are ignored so the cached model does not pull
    /// in related entities; any new source member must be mapped or ignored here.
    /// </summary>
    [MapProperty(nameof(Domain.Overtime.Destinations), nameof(OvertimeCacheModel.Destinations))]
    [MapProperty(nameof(Domain.Overtime.Collected), nameof(OvertimeCacheModel.Collected))]
    [MapperIgnoreSource(nameof(Overtime.Company))]
    [MapperIgnoreSource(nameof(Overtime.User))]
    public static partial OvertimeCacheModel? ToOverTimeCacheModel(this Overtime source);

    /// <summary>
    /// Flattens the Date of the nested Destination and Source entries into DestinationDay and
    /// SourceDay. These are the dates that OvertimeCollectCacheModel formats into its tooltips.
    /// </summary>
    [MapProperty(new[] { nameof(OvertimeCollect.Destination), nameof(Domain.Abstractions.OvertimeUnit.Date) }, nameof(OvertimeCollectCacheModel.DestinationDay))]
    [MapProperty(new[] { nameof(OvertimeCollect.Source), nameof(Domain.Abstractions.OvertimeUnit.Date) }, nameof(OvertimeCollectCacheModel.SourceDay))]
    public static partial OvertimeCollectCacheModel? ToOvertimeCollectCacheModel(this OvertimeCollect source);

    /// <summary>
    /// Used by ToOvertimeSummaryCacheModel to turn the summary's Overtimes collection into a new
    /// list of cache models, one per element.
    /// </summary>
    private static partial List<OvertimeCacheModel> MapToListOfOvertimeCacheModel(ICollection<Domain.Overtime> source);
    /// <summary>
    /// Declares the list form of ToOvertimeCollectCacheModel, converting each OvertimeCollect
    /// element into a new list.
    /// </summary>
    private static partial List<OvertimeCollectCacheModel> MapToListOfOvertimeCollectCacheModel(ICollection<Domain.OvertimeCollect> source);
}
