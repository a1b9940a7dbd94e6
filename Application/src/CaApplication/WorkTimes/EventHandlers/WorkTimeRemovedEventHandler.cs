/*
 * When a work time is removed, deletes the user applications linked to it through WorkTimeId and
 * evicts them and the work time from their caches. The deletions are only marked on the context
 * here, not saved.
 */
using Application.Abstractions;
using Application.Core.Solid.Cache;
using Domain;
using Domain.WorkTimes;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.WorkTimes.EventHandlers;

public class WorkTimeRemovedEventHandler : INotificationHandler<WorkTimeRemovedEvent>
{
  private readonly IAppDbContext _context;
  private readonly ILogger<WorkTimeRemovedEventHandler> _logger;
  private readonly ICacheManager _cacheManager;

  public WorkTimeRemovedEventHandler(
    IAppDbContext context,
    ILogger<WorkTimeRemovedEventHandler> logger,
    ICacheManager cacheManager
  )
  {
    _context = context;
    _logger = logger;
    _cacheManager = cacheManager;
  }

  public async Task Handle(WorkTimeRemovedEvent notification, CancellationToken cancellationToken)
  {
    _logger.LogInformation("Domain Event: {DomainEvent}", notification.GetType().Name);
    var relatedApplications = await _context.UserApplications
      .Where(x => x.WorkTimeId == notification.Id)
      .ToListAsync(cancellationToken);
    // Skipped when nothing is linked, so no empty range is sent to the cache.
    if (relatedApplications.Count > 0)
    {
      _context.UserApplications.RemoveRange(relatedApplications);
      var ids = relatedApplications.Select(x => x.Id).ToList();
      await _cacheManager.UserApplicationCache.RemoveFromCacheRange(ids, true);
    }

    // The work time's cache entry is evicted whether or not any applications were found.
    await _cacheManager.WorkTimeCache.RemoveFromCache(notification.Id, true);
  }
}
