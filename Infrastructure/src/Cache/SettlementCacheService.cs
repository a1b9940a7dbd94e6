/*
 * Caches settlements, keyed by settlement Id, together with copies of their acceptance histories.
 * GetQueryDomain supplies the query with the histories included. MapToCacheModel flattens each
 * settlement and its histories into cache models. The notification hands each changed batch to
 * ISignalRService.SettlementUpdated in a single call.
 */
using Application.Core.Repositories.Settlement;
using Application.Core.Solid.Cache;
using Application.Signalr;
using Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Cache;

public class SettlementCacheService
    : CacheService<Settlement, SettlementCacheModel>
{
    private readonly ISignalRService _signalRService;

    public SettlementCacheService(ISignalRService signalRService, ILogger<SettlementCacheService> logger)
        : base(logger)
    {
        _signalRService = signalRService;
    }

    protected override string GetCacheName() => "SettlementCacheService";

    public override IQueryable<Settlement> GetQueryDomain(Application.Abstractions.IAppDbContext context)
        => context.Settlements.Include(c => c.AcceptanceHistories).AsQueryable();

    protected override SettlementCacheModel MapToCacheModel(Settlement domain)
        => new SettlementCacheModel
        {
            Id = domain.Id,
            CompanyId = domain.CompanyId,
            Date = domain.Date,
            Description = domain.Description,
            Number = domain.Number,
            Status = domain.Status,
            ApplicationId = domain.ApplicationId,
            ErpId = domain.ErpId,
            ErpStatus = domain.ErpStatus,
            TimeEnd = domain.TimeEnd,
            TimeStart = domain.TimeStart,
            UserId = domain.UserId,
            RatePerHour = domain.RatePerHour,
            AcceptanceRoleId = domain.AcceptanceRoleId,
            AcceptanceUserId = domain.AcceptanceUserId,
            AcceptanceHistories = domain.AcceptanceHistories.Select(c =>
                new SettlementAcceptanceHistoryCacheModel
                {
                    Id = c.Id,
                    Status = c.Status,
                    DateTime = c.DateTime,
                    RoleId = c.RoleId,
                    UserId = c.UserId
                }).ToList()
        };

    protected override async Task NotifySignalRListeners(List<SettlementCacheModel> items)
    {
        await _signalRService.SettlementUpdated(items);
    }

    protected override object GetCacheKey(SettlementCacheModel item) => item.Id;
}
