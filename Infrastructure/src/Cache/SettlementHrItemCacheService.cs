/*
 * Caches the HR items of user applications, keyed by item Id, using a select-only load.
 * GetQuerySelectOnly projects the UserApplicationHrItems query into SettlementHrItemCacheModel
 * through AutoMapper's ProjectTo, so only the mapped columns are read. After changes, every
 * connection known to the hub gets a notification without a payload.
 */
using Application.Core.Repositories.Settlement;
using Application.Core.Solid.Cache;
using Application.Signalr;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Domain;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Cache;

internal sealed class SettlementHrItemCacheService
    : CacheService<UserApplicationHrItem, SettlementHrItemCacheModel>
{
    private readonly IMapper _mapper;
    private readonly IHubConnectionService _hub;

    public SettlementHrItemCacheService(IMapper mapper, IHubConnectionService hub, ILogger<SettlementHrItemCacheService> logger)
        : base(logger)
    {
        _mapper = mapper;
        _hub = hub;
        CacheQueryType = CacheQueryType.SelectQuery;
    }

    protected override string GetCacheName() => "SettlementHrItemCacheService";

    protected override object GetCacheKey(SettlementHrItemCacheModel item) => item.Id;

    public override IQueryable<UserApplicationHrItem> GetQueryDomain(Application.Abstractions.IAppDbContext context)
        => context.UserApplicationHrItems.AsQueryable();

    protected override async Task NotifySignalRListeners(List<SettlementHrItemCacheModel> items)
    {
        // GetConnections is called without a company and the items are not inspected, so each
        // change batch reaches all connections whatever their owner.
        var connections = _hub.GetConnections();

        await _hub.Clients.Clients(connections.Select(c => c.ConnectionId).ToList())
            .SendAsync("settlement_hr_item_updated");
    }

    protected override IQueryable<SettlementHrItemCacheModel> GetQuerySelectOnly(IQueryable<UserApplicationHrItem> query)
        => query.ProjectTo<SettlementHrItemCacheModel>(_mapper.ConfigurationProvider).AsQueryable();
}
