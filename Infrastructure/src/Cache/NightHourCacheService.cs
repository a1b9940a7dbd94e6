/*
 * Builds night-hour summaries per company, user and day from four other caches instead of from the
 * database. Once the work-time, user, configuration and exported-hours caches all report loaded,
 * the whole cache is rebuilt. After that, work-time and exported-hours changes rebuild only the
 * affected keys, and configuration changes rebuild everything. Each rebuild removes the stale
 * entries before adding new ones, then notifies SignalR listeners.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Core.Container;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.Core.Solid.NightHours;
using Application.Signalr;
using Domain;
using Domain.Common;
using Domain.Helpers;
using Domain.WorkTimes;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Cache;

internal sealed class NightHourCacheService : CacheService<WorkTimeCacheModel, NightHourCacheModel>
{
    private readonly ICacheService<WorkTime, WorkTimeCacheModel> _workTimeCache;
    private readonly ICacheService<Company, NightHoursConfigurationCacheModel> _configurationCache;
    private readonly ICacheService<WorkTimeExportedNightHours, ExportedNightHoursCacheModel> _exportedHoursCache;
    private readonly ICache _userCache;
    private readonly ISignalRService _signalRService;

    public NightHourCacheService(ILogger<NightHourCacheService> logger,
        ICacheService<WorkTime, WorkTimeCacheModel> workTimeCache,
        ICacheService<Company, NightHoursConfigurationCacheModel> configurationCache,
        ICacheService<WorkTimeExportedNightHours, ExportedNightHoursCacheModel> exportedHoursCache,
        ICache userCache,
        ISignalRService signalRService) : base(logger)
    {
        // GetQueryDomain throws, so entries come only from UpdateCache.
        CacheQueryType = CacheQueryType.None;
        _workTimeCache = workTimeCache;
        _configurationCache = configurationCache;
        _exportedHoursCache = exportedHoursCache;
        _userCache = userCache;
        _signalRService = signalRService;

        // Only the user cache's load event is handled, so user changes after loading don't refresh
        // names or departments.
        _userCache.CacheLoaded += OnDependencyLoaded;

        _workTimeCache.CacheLoaded += OnDependencyLoaded;
        _workTimeCache.CacheUpdated += WorkTimeCacheOnCacheUpdated;
        // Removals share the update handler; removed work-times are still found through the
        // WorkTimes lists of existing night-hour entries.
        _workTimeCache.CacheRemoved += WorkTimeCacheOnCacheUpdated;

        _configurationCache.CacheLoaded += OnDependencyLoaded;
        // The event ids are ignored because a company's night window affects all its entries, so a
        // full rebuild follows.
        _configurationCache.CacheUpdated += async _ => await OnDependencyLoaded();
        _configurationCache.CacheRemoved += async _ => await OnDependencyLoaded();

        _exportedHoursCache.CacheLoaded += OnDependencyLoaded;
        _exportedHoursCache.CacheUpdated += ExportedHoursCacheOnCacheUpdated;
    }

    private async Task ExportedHoursCacheOnCacheUpdated(List<object> ids)
    {
        // Pobranie workTimeId dla wskazanych ExportedNightHours
        var workTimeIds = _exportedHoursCache.GetCache()
            .Where(c => ids.Contains(c.Id))
            .Select(c => c.WorkTimeId)
            .ToList();

        // Ids missing from the exported-hours cache are dropped; if none remain, UpdateCache gets
        // an empty list and returns without changes.
        await UpdateCache(workTimeIds);
    }
    

    private async Task WorkTimeCacheOnCacheUpdated(List<object> ids)
    {
        // Work-time cache ids must be boxed ints, or Cast throws InvalidCastException.
        var workTimeIds = ids.Cast<int>().ToList();
        await UpdateCache(workTimeIds);
    }

    private async Task OnDependencyLoaded()
    {
        // Each dependency's load event lands here, so the rebuild happens only when the last of
        // the four finishes.
        if (!CanLoad())
        {
            return;
        }

        await Load(null);

        // The timer covers only UpdateCache, not Load.
        var watch = new Stopwatch();
        watch.Start();
        await UpdateCache();
        var loadTime = ((UnixTimestamp)watch.ElapsedMilliseconds).MillisecondsToTime();
        Logger.LogInformation($"(local) Cache loaded ({loadTime}) [{GetCacheName()}]");
    }

    /// This method builds night-hours cache models.
    /// If provided with workTimeIds it will update partially. If it doesn't, it will build every model from scratch
    private async Task UpdateCache(List<int> workTimeIds = null)
    {
        // Stays null for a full rebuild; a partial rebuild fills it with the exact keys to delete
        // and rebuild.
        List<NightHourCacheModelKey> keysToUpdate = null;
        List<WorkTimeCacheModel> workTimes;
        if (workTimeIds == null)
        {
            workTimes = _workTimeCache.GetCache().ToList();
        }
        else
        {
            // An empty list means nothing changed, unlike null, which means rebuild everything.
            if (workTimeIds.Count == 0)
                return;

            // Pobranie kluczy z WorkTimeCache wg cache.Id == workTimeId
            var keysFromWorkTimeCache = _workTimeCache.GetCache()
                .Where(c => workTimeIds.Contains(c.Id))
                .Select(c => new NightHourCacheModelKey(c.CompanyId, c.UserId, c.Date));

            // Pobranie kluczy z NightHourCache dla istniejących modeli z podanych workTimeIds
            var keysFromNightHourCache = GetCache()
                .Where(c => c.WorkTimes.Any(wt => workTimeIds.Contains(wt.WorkTimeId)))
                .Select(c => c.Key);

            // Połączenie i dedupe
            keysToUpdate = keysFromWorkTimeCache.Concat(keysFromNightHourCache).Distinct().ToList();

            if (keysToUpdate.Count == 0)
                return;

            // Filtrujemy worktime zgodnie z kluczem:
            workTimes = _workTimeCache.GetCache()
                .Where(c => keysToUpdate.Any(k =>
                    k.Day == c.Date &&
                    k.CompanyId == c.CompanyId &&
                    k.UserId == c.UserId))
                .ToList();

        }

        var mappedItems = MapWorkTimes(workTimes);

        // Usunięcie wszystkich rekordów zawartych w pierwotnym zapytaniu cache, które nie zostały utworzone ponownie
        // lub zostały oznaczone do usunięcia
        var keysToRemove = keysToUpdate ?? mappedItems.Select(i => i.Key).ToList();
        var cacheToDelete = GetCache()
            .Where(c => keysToRemove.Contains(c.Key) || c.ToDelete)
            .Select(c => c.Id)
            .ToList();

        // Removal comes before adding because new models get fresh Guid ids and would otherwise
        // sit beside the old entries for the same key.
        await RemoveFromCacheRange(cacheToDelete);

        AddSafeRange(mappedItems);

        await NotifySignalRListeners(mappedItems);
    }

    private List<NightHourCacheModel> MapWorkTimes(ICollection<WorkTimeCacheModel> workTimes)
    {
        var existingItems = GetCache().ToList();
        var configCache = _configurationCache.GetCache().ToList();

        // Only rows whose ClosedRow() is true count. Groups are per company, user and single date,
        // so each model covers one day.
        var workTimeGroupedMonthly = workTimes
            .Where(c => c.ClosedRow())
            .ToLookup(c => Tuple.Create(c.CompanyId, c.UserId, c.Date));
        var exportedHours = _exportedHoursCache.GetCache().ToList();

        // Add or Update records
        var list = new List<NightHourCacheModel>();
        foreach (var workTimeGroup in workTimeGroupedMonthly)
        {
            var key = workTimeGroup.Key;
            // A new Guid is used on every rebuild, so cache ids are not stable across updates.
            var nightModel = new NightHourCacheModel
            {
                Id = Guid.NewGuid().ToString()
            };
            // Companies without a configuration use the default night window.
            var configuration = configCache.FirstOrDefault(c => c.CompanyId == key.Item1)
                                ?? NightHoursConfigurationCacheModel.CreateDefault();

            foreach (var workTime in workTimeGroup)
            {
                var nightHoursTotalHours = NightHours.Calculate(workTime.Entrance.Value, workTime.Exit.Value,
                    configuration.Start, configuration.End).TotalHours;

                // The key is set from the first work-time in the group. All of them share company,
                // user and date, so the export start and end are that day.
                nightModel.Key ??= new NightHourCacheModelKey(workTime.CompanyId, workTime.UserId, workTime.Date)
                {
                    Month = workTime.Date.GetFirstDayOfMonth(),
                    ExportStartDate = workTime.Date,
                    ExportEnd = workTime.Date
                };

                if (!nightHoursTotalHours.Equals(0))
                {
                    // Only the newest export per work-time counts. For example, exports of 2.0 h
                    // then 1.5 h add 1.5 h.
                    var lastExportedWorkTimeHours = exportedHours
                        .Where(c => c.WorkTimeId == workTime.Id)
                        .OrderByDescending(c => c.CreatedDate)
                        .FirstOrDefault();

                    if (lastExportedWorkTimeHours != null)
                    {
                        nightModel.ExportedHours += lastExportedWorkTimeHours.ExportedHours;
                        nightModel.LastExportedHours.Add(lastExportedWorkTimeHours);
                    }

                    // This is overwritten by each contributing work-time, so the last one with
                    // night hours sets the status.
                    nightModel.ErpStatus = workTime.NightExportStatus;
                    nightModel.NightHoursTotal += TimeSpan.FromHours(nightHoursTotalHours);
                    nightModel.NightHoursTotalHours += nightHoursTotalHours;
                    nightModel.WorkTimes.Add(new NightHourWorkTimeCacheModel
                    {
                        WorkTimeId = workTime.Id,
                        NightHours = nightHoursTotalHours
                    });

                    // The user is looked up once per model, on its first work-time with night
                    // hours.
                    if (nightModel.UserName == null)
                    {
                        var user = _userCache.FindUser(workTime.UserId);
                        nightModel.UserName = user?.DisplayName;
                        nightModel.Department = user?.GetDepartment(workTime.CompanyId);
                    }
                }
            }

            // Skip night hours with 0 night hours total
            if (nightModel.NightHoursTotalHours.Equals(0))
            {
                // A day whose night hours drop to zero gets no new model, and its existing entry
                // is told to Delete().
                existingItems.FirstOrDefault(c => c.Key == nightModel.Key)?.Delete();
                continue;
            }

            list.Add(nightModel);
        }

        return list;
    }

    protected override bool CanLoad()
    {
        // All four sources must be loaded, since MapWorkTimes reads every one of them.
        return _workTimeCache.Loaded
               && _userCache.Loaded
               && _configurationCache.Loaded
               && _exportedHoursCache.Loaded;
    }


    protected override string GetCacheName()
    {
        return nameof(NightHourCacheService);
    }

    protected override object GetCacheKey(NightHourCacheModel item)
    {
        return item.Id;
    }

    public override IQueryable<WorkTimeCacheModel> GetQueryDomain(IAppDbContext context)
    {
        throw new NotSupportedException();
    }

    protected override async Task NotifySignalRListeners(List<NightHourCacheModel> items)
    {
        // The items are not sent; listeners only get a notice that night hours changed.
        if (_signalRService != null)
        {
            await _signalRService.NightHoursUpdated();
        }
    }
}
