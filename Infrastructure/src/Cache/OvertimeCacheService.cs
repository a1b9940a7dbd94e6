/*
 * Keeps overtime summaries in the cache, keyed by summary Id, and tells the owning company's
 * SignalR connections when they change. Each summary is loaded with its user, its group and its
 * overtimes. Each overtime brings its collected entry with that entry's destination, and its
 * destinations with their sources. OvertimeMapper then flattens the result into the cache model.
 */
using Application.Core.Repositories.Overtimes;
using Application.Core.Solid.Cache;
using Application.Signalr;
using Domain;
using Microsoft.AspNetCore.SignalR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Cache;

internal sealed class OvertimeCacheService
    : CacheService<OvertimeSummary, OvertimeSummaryCacheModel>
{
    private readonly IHubConnectionService _hub;

    public OvertimeCacheService(IHubConnectionService hub, ILogger<OvertimeCacheService> logger)
        : base(logger)
    {
        _hub = hub;
        CacheQueryType = CacheQueryType.IncludeAll;
    }

    protected override string GetCacheName() => "OvertimeCacheService";

    public override IQueryable<OvertimeSummary> GetQueryDomain(Application.Abstractions.IAppDbContext context)
        => context.OvertimeSummaries
            .Include(c => c.User)
            .Include(c => c.Group)
            .Include(c => c.Overtimes)
            .ThenInclude(c => c.Collected)
            .ThenInclude(c => c.Destination)
            .Include(c => c.Overtimes)
            .ThenInclude(c => c.Destinations)
            .ThenInclude(c => c.Source)
            .AsSplitQuery()
            .AsQueryable();

    protected override OvertimeSummaryCacheModel MapToCacheModel(OvertimeSummary domain)
        => OvertimeMapper.ToOvertimeSummaryCacheModel(domain);

    protected override object GetCacheKey(OvertimeSummaryCacheModel item) => item.Id;

    protected override async Task NotifySignalRListeners(List<OvertimeSummaryCacheModel> items)
    {
        if (items.Count == 0) return;

        if (_hub is null) return;

        var userIds = items.Select(s => s.UserId).ToList();
        // The company comes from the first item only, so a batch is expected to belong to one
        // company. Its connections are fetched once for all sends.
        var companyId = items.First().CompanyId;
        var connections = _hub.GetConnections(companyId.ToString()).ToList();

        // Above ten items, one message without a payload goes to every company connection.
        // Otherwise each item's user gets a separate message. For example, three items give three
        // sends, each carrying a userId. The count includes repeated user Ids because the list is
        // not made distinct.
        if (userIds.Count > 10)
        {
            var connectionIds = connections.Select(c => c.ConnectionId).ToList();
            await _hub.Clients.Clients(connectionIds)
                .SendAsync("overtime_updated");
        }
        else
        {
            foreach (var userId in userIds)
            {
                var connectionIds = connections.Select(c => c.ConnectionId).ToList();
                await _hub.Clients.Clients(connectionIds)
                    .SendAsync("overtime_updated", new { userId });
            }
        }
    }
}
