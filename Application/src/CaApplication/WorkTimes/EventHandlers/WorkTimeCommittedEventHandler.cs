/*
 * Reacts to a committed work time by reloading the work-time and logged-in-user caches and then,
 * for closed entries, recalculating overtime for that day. Handle always reloads the caches before
 * the overtime step runs, so a failing reload stops the recalculation.
 */
using Application.Abstractions;
using Application.Core.Container;
using Application.Core.Repositories.Overtimes;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Domain;
using Domain.WorkTimes;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.WorkTimes.EventHandlers;

public class WorkTimeCommittedEventHandler : INotificationHandler<WorkTimeCommittedEvent>
{
  private readonly ILogger<WorkTimeCommittedEventHandler> _logger;
  private readonly ICacheManager _cacheManager;
  private readonly ICache _userCache;
  private readonly IOvertimeManager _overtimeManager;
  private readonly IAppDbContext _context;

  public WorkTimeCommittedEventHandler(
    ILogger<WorkTimeCommittedEventHandler> logger,
    ICacheManager cacheManager,
    ICache userCache,
    IOvertimeManager overtimeManager,
    IAppDbContext context)
  {
    _logger = logger;
    _cacheManager = cacheManager;
    _userCache = userCache;
    _overtimeManager = overtimeManager;
    _context = context;
  }

  public async Task Handle(WorkTimeCommittedEvent notification, CancellationToken cancellationToken)
  {
    _logger.LogInformation("Domain Event: {DomainEvent}", notification.GetType().Name);
    // The reload point is the entry's last modification time, or its creation time when it was
    // never modified.
    await _cacheManager.ReloadCache(_context, notification.WorkTime.LastModified ?? notification.WorkTime.Created,
      CacheType.WorkTimeCache, CacheType.LoginUserCache);
    await UpdateOvertimes(notification.WorkTime);
  }

  private async Task UpdateOvertimes(WorkTime workTime)
  {
    // When Closed() is false nothing more happens, so open entries never trigger overtime.
    if (!workTime.Closed())
      return;
    // Overtime is recalculated only when the owner's cached user record allows automatic
    // calculation for this company.
    if (_userCache.Find(workTime.UserId).CanCalendarWorkTimeOvertimeAutoCalculate(workTime.CompanyId))
      await _overtimeManager.CalculateDay(workTime.Day, workTime.UserId, workTime.CompanyId);
  }
}
