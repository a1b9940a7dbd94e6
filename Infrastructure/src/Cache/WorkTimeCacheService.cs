/*
 * Caches WorkTime records as WorkTimeCacheModel items on top of the generic CacheService,
 * supplying its query, key, mapping, cache name and SignalR notification. UpdateEntity writes a
 * cached item back by attaching a stub entity and marking only the changed columns modified. It
 * also stages a change-history row when the entrance or exit moved.
 */
using Application.Abstractions;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.Signalr;
using Domain;
using Microsoft.EntityFrameworkCore;

using Microsoft.Extensions.Logging;

using Persistence;

namespace Infrastructure.Cache;

internal sealed class WorkTimeCacheService
    : CacheService<WorkTime, WorkTimeCacheModel>
{
    private ISignalRService signalRService;
    public WorkTimeCacheService(
        ISignalRService signalRService,
        ILogger<WorkTimeCacheService> logger) : base(logger)
    {
        this.signalRService = signalRService;
    }

    /// <summary>
    /// Nothing is saved here; the caller's context must save to issue the UPDATE and any history
    /// INSERT.
    /// </summary>
    public override void UpdateEntity(WorkTimeCacheModel cacheModel, IAppDbContext context)
    {
        var worktime = new WorkTime { Id = cacheModel.Id, LastModified = cacheModel.LastModified };
        // The stub carries only Id and the fields set below, so only properties marked modified
        // reach the database. Attach throws if the context already tracks a WorkTime with this Id.
        context.WorkTimes.Attach(worktime);
        var entry = context.Entry(worktime);
        entry.Property(e => e.LastModified).IsModified = true;
        if (cacheModel.NightHoursUpdated)
        {
            worktime.NightExportStatus = cacheModel.NightExportStatus;
            entry.Property(e => e.NightExportStatus).IsModified = true;
        }
        var history = false;
        if (cacheModel.LocalEntranceChanged)
        {
            history = true;
            worktime.StartDateOriginal = cacheModel.EntranceOriginal;
            worktime.StartDate = cacheModel.Entrance;
            entry.Property(e => e.StartDateOriginal).IsModified = true;
            entry.Property(e => e.StartDate).IsModified = true;
        }

        if (cacheModel.LocalExitChanged)
        {
            history = true;
            worktime.EndDateOriginal = cacheModel.ExitOriginal;
            worktime.EndDate = cacheModel.Exit;
            entry.Property(e => e.EndDateOriginal).IsModified = true;
            entry.Property(e => e.EndDate).IsModified = true;
        }

        if (history)
        {
            // A missing previous value falls back to the current one, so the unchanged side shows
            // equal before and after values. With only the exit changed and entrance 08:00,
            // EntranceBefore and EntranceAfter are both 08:00. Only the time of day is stored.
            var wtHis = new WorkTimeChangeHistory
            {
                WorkTimeId = worktime.Id,
                UserId = cacheModel.UserId,
                OriginalEntrance = cacheModel.EntranceOriginal?.TimeOfDay,
                EntranceBefore = cacheModel.LocalPreviousEntrance?.TimeOfDay ?? cacheModel.Entrance?.TimeOfDay,
                EntranceAfter = cacheModel.Entrance?.TimeOfDay,
                OriginalExit = cacheModel.ExitOriginal?.TimeOfDay,
                ExitBefore = cacheModel.LocalPreviousExit?.TimeOfDay ?? cacheModel.Exit?.TimeOfDay,
                ExitAfter = cacheModel.Exit?.TimeOfDay,
                Origin = cacheModel.ChangeOrigin
            };

            context.Entry(wtHis).State = EntityState.Added;
        }

    }

    protected override string GetCacheName()
    {
        return "WorkTimeCacheService";
    }

    /// <summary>
    /// Each WorkTime comes with its Applications and ChangeHistories loaded.
    /// </summary>
    public override IQueryable<WorkTime> GetQueryDomain(IAppDbContext context)
        => context.WorkTimes
        .Include(c => c.Applications)
        .Include(c => c.ChangeHistories)
        .AsQueryable();

    protected override WorkTimeCacheModel MapToCacheModel(WorkTime domain)
    {
        return WorkTimeCacheModelMapper.ToCacheModel(domain);
    }
    protected override object GetCacheKey(WorkTimeCacheModel item)
    {
        return item.Id;
    }
    protected override async Task NotifySignalRListeners(List<WorkTimeCacheModel> items)
    {
        // Notification is skipped when no SignalR service was injected.
        if (signalRService != null)
        {
            await signalRService.WorkTimesUpdated(items);
        }
    }
}
