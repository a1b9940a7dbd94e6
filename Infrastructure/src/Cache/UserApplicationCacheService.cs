/*
 * Caches user applications, keyed by application Id and loaded through a select-only projection,
 * and writes changes back without reading rows. Updates attach stub entities and mark only the
 * changed columns. Deletions remove stubs of each application and of its overtime collects.
 * RemoveDeleted drops items flagged ToDelete from the cache, and each changed batch goes to
 * ISignalRService.UserApplicationUpdated.
 */
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.Signalr;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Cache;

internal sealed class UserApplicationCacheService
    : CacheService<Domain.UserApplication, UserApplicationCacheModel>
{
    protected override string GetCacheName() => "UserApplicationCacheService";

    private readonly ISignalRService _signalRService;

    public UserApplicationCacheService(ISignalRService signalRService, ILogger<UserApplicationCacheService> logger)
        : base(logger)
    {
        _signalRService = signalRService;
        CacheQueryType = CacheQueryType.SelectQuery;
    }

    public override async Task RemoveDeleted()
    {
        // The Ids are gathered into a list first, so removal works on a fixed set of Ids rather
        // than on a live query over the cache.
        var idsToDelete = GetCache().Where(c => c.ToDelete).Select(c => c.Id).ToList();

        await RemoveFromCacheRange(idsToDelete, true);
    }

    public override void UpdateEntityRange(IEnumerable<UserApplicationCacheModel> cacheModels,
        Application.Abstractions.IAppDbContext context)
    {
        // Changes are only staged on the context; nothing here saves them.
        foreach (var cacheModel in cacheModels)
        {
            // A stub holding only Id and LastModified stands in for the row. Attaching it and
            // flagging LastModified makes the next save update that single column. EF rejects a
            // second instance with the same key in one context, so each Id should appear once and
            // not already be tracked.
            var application = new Domain.UserApplication
            {
                Id = cacheModel.Id,
                LastModified = cacheModel.LastModified
            };
            context.UserApplications.Attach(application);
            var attach = context.Entry(application);

            attach.Property(e => e.LastModified).IsModified = true;

            // A status change also writes Status and ErpStatus and inserts the acceptances marked
            // ToAdd as new history rows linked by ApplicationId. For example, if StatusUpdated is
            // false, only LastModified is written, even when two acceptances are marked ToAdd.
            if (cacheModel.StatusUpdated)
            {
                application.Status = cacheModel.Status;
                application.ErpStatus = cacheModel.ErpStatus;

                attach.Property(e => e.Status).IsModified = true;
                attach.Property(e => e.ErpStatus).IsModified = true;

                var acceptances = cacheModel.Acceptances
                    .Where(c => c.ToAdd)
                    .Select(c => new Domain.UserApplications.AcceptanceHistory
                    {
                        ApplicationId = application.Id,
                        Note = c.Note,
                        DateTime = c.DateTime,
                        RoleId = c.RoleId,
                        UserId = c.UserId,
                        Status = c.Status
                    });

                foreach (Domain.UserApplications.AcceptanceHistory c in acceptances)
                    context.Entry(c).State = Microsoft.EntityFrameworkCore.EntityState.Added;
            }
        }
    }

    public override void DeleteEntityRange(IEnumerable<UserApplicationCacheModel> cacheModels,
        Application.Abstractions.IAppDbContext context)
    {
        // The stubs carry only Ids. RemoveRange on untracked stubs starts tracking them as
        // Deleted, so the rows are deleted on save without being loaded.
        var applications = cacheModels.Select(c => new Domain.UserApplication
        {
            Id = c.Id,
            Overtimes = c.Overtimes.Select(o => new Domain.OvertimeCollect
            {
                Id = o.Id
            }).ToList()
        }).ToList();

        if (applications.Count == 0) return;

        // Each application's overtime collects are marked for removal first, so they are deleted
        // in the same save as their application.
        foreach (Domain.UserApplication application in applications)
            context.RemoveRange(application.Overtimes);

        context.UserApplications.RemoveRange(applications);
    }

    public override IQueryable<Domain.UserApplication> GetQueryDomain(Application.Abstractions.IAppDbContext context)
        => context.UserApplications.AsQueryable();

    protected override IQueryable<UserApplicationCacheModel> GetQuerySelectOnly(IQueryable<Domain.UserApplication> query)
        => UserApplicationCacheModelMapper.ProjectToCacheModel(query).AsQueryable();

    protected override async Task NotifySignalRListeners(List<UserApplicationCacheModel> items)
    {
        if (_signalRService is not null)
        {
            await _signalRService.UserApplicationUpdated(items);
        }
    }

    protected override object GetCacheKey(UserApplicationCacheModel item) => item.Id;
}
