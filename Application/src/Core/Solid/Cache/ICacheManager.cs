/*
 * Groups the application's typed caches behind one manager. It declares two ways to reload them:
 * across several cache kinds by modification date, or by a single key in one cache.
 */
using Application.Abstractions;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.HrComponent;
using Application.Core.Repositories.Dinner;
using Application.Core.Repositories.Overtimes;
using Application.Core.Solid.NightHours;
using Domain;
using Domain.Dinners;
using Domain.WorkTimes;

namespace Application.Core.Solid.Cache;

public interface ICacheManager
{
    Task ReloadCache(IAppDbContext context, DateTime modifiedDate, params CacheType[] caches);
    /// <summary>
    /// This generic overload targets a single entry in one cache, by a key of any type.
    /// </summary>
    Task ReloadCache<T>(IAppDbContext context, T id, CacheType cache);

    /// <summary>
    /// Returns the load work as a list of tasks, which the caller awaits.
    /// </summary>
    List<Task> LoadAllTasks();
    ICacheService<Domain.Application, ApplicationBase> ApplicationCache { get; }
    ICacheService<UserApplication, UserApplicationCacheModel> UserApplicationCache { get; }
    ICacheService<HrComponentModel, HrComponentCacheModel> HrComponentCache { get; }
    ICacheService<WorkTime, WorkTimeCacheModel> WorkTimeCache { get; }
    ICacheService<OvertimeSummary, OvertimeSummaryCacheModel> OvertimeCache { get; }
    ICacheService<Dinner, DinnerCacheModel> DinnerCache { get; }
    /// <summary>
    /// Unlike the other caches, its source type is another cache's model, WorkTimeCacheModel, not a
    /// domain entity.
    /// </summary>
    ICacheService<WorkTimeCacheModel, NightHourCacheModel> NightHours { get; }
    ICacheService<Company, NightHoursConfigurationCacheModel> NightHoursConfigurationCache { get; }
    ICacheService<WorkTimeExportedNightHours, ExportedNightHoursCacheModel> ExportedNightHoursCache { get; }
}
