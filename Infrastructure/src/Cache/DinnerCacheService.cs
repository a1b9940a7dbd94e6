/*
 * Caches dinners with the ordering user's display name and group name. It writes edits of subsidy,
 * supplement and status back through a context, and tells the company's connected SignalR clients
 * when dinner items change. The hub service passed to the constructor is kept in the csr field and
 * used only by NotifySignalRListeners.
 */
using Application.Abstractions;
using Application.Core.Solid.Cache;
using Application.Core.Repositories.Dinner;
using Application.Signalr;
using Domain.Dinners;
using Microsoft.AspNetCore.SignalR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Cache;

internal sealed class DinnerCacheService : CacheService<Dinner, DinnerCacheModel>
{
     public DinnerCacheService(IHubConnectionService hub, ILogger<DinnerCacheService> logger) : base(logger)
     {
         csr = hub;
     }
     protected override string GetCacheName() => nameof(DinnerCacheService);

    /// <summary>
    /// User and Group are included because MapToCacheModel reads User.DisplayName without a null
    /// check and Group?.Name, which leaves Department null for a dinner with no group.
    /// </summary>
    public override IQueryable<Dinner> GetQueryDomain(IAppDbContext context) =>
        context.Dinners
            .Include(c => c.User)
            .Include(c => c.Group).AsQueryable();

    protected override DinnerCacheModel MapToCacheModel(Dinner domain) =>
        new()
        {
            Id = domain.Id,
            Department = domain.Group?.Name,
            CompanyId = domain.CompanyId,
            Subsidy = domain.Subsidy,
            Supplement = domain.Supplement,
            Status = domain.Status,
            User = domain.User.DisplayName,
            UserId = domain.UserId,
            DateTime = domain.DateTime,
            CreatedDate = domain.CreatedDate,
            LastModifiedDate = domain.LastModifiedDate
        };

    /// <summary>
    /// For each model, attaches a stub Dinner holding only Id and LastModifiedDate and marks just
    /// four properties modified, so no row is read first and only those columns would be written.
    /// Saving is left to the caller. Two models with the same Id make the second Attach throw,
    /// since the context already tracks that key.
    /// </summary>
    public override void UpdateEntityRange(IEnumerable<DinnerCacheModel> cacheModels, IAppDbContext context)
    {
        foreach (var item in cacheModels)
        {
            var dinner = new Dinner { Id = item.Id, LastModifiedDate = item.LastModifiedDate };
            
            context.Dinners.Attach(dinner);
            
            var dinnerEntry = context.Entry(dinner);
            dinnerEntry.Property(e => e.LastModifiedDate).IsModified = true;
            
            dinner.Subsidy = item.Subsidy;
            dinner.Supplement = item.Supplement;
            dinner.Status = item.Status;
            
            dinnerEntry.Property(e => e.Subsidy).IsModified = true;
            dinnerEntry.Property(e => e.Supplement).IsModified = true;
            dinnerEntry.Property(e => e.Status).IsModified = true;
        }
    }

    protected override object GetCacheKey(DinnerCacheModel item) => item.Id;
    
    private IHubConnectionService csr;

     protected override async Task NotifySignalRListeners(List<DinnerCacheModel> items)
     {
         // Without this guard, First would throw on an empty list.
         if (items.Count == 0) return;

         // Only the first item's company is notified, so when one call holds items from several
         // companies, only that company's connections hear of it.
         var companyId = items.First().CompanyId;
         var connections = csr.GetConnections(companyId.ToString());

         await csr.Clients.Clients(connections.Select(c => c.ConnectionId).ToList())
             .SendAsync("dinner_updated");
     }
}
