/*
 * Declares night-hour operations over cached models: structure queries per user, configuration
 * updates, mapping to grid models, export and its history, and day and month lookups.
 */
namespace Application.Core.Solid.NightHours;

public interface INightHoursManager
{
    IEnumerable<NightHourCacheModel> GetByStructure(string userId, Guid companyId);
    Task UpdateConfiguration(NightHoursConfigurationCacheModel model);

    IEnumerable<NightHourDxModel> MapToDxModel(IEnumerable<NightHourCacheModel> cacheModels);

    Task Export(Guid companyId);
    
    /// <summary>
    /// Takes work time ids, while Export takes a whole company id.
    /// </summary>
    Task ExportEnqueue(List<int> workTimeIds);

    IEnumerable<NightHourExportHistoryDxModel> GetExportHistory(string cacheId, string userId, Guid companyId);

    /// <summary>
    /// The nullable return allows for no entry on that day.
    /// </summary>
    NightHourCacheModel? FindByDay(string userId, DateTime day, Guid companyId);
    double GetTotalMonthHours(string userId, DateTime month, Guid companyId);
    Task<NightHoursConfigurationCacheModel> GetNightHoursConfiguration(Guid companyId, CancellationToken cancellationToken = default);
}
