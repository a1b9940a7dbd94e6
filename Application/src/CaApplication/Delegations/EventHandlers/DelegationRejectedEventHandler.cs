/*
 * Applies the side effects of a rejected delegation. The linked user application is set to the
 * rejected status and notified, the delegation's work times are removed, and the application, work
 * time and delegation caches are refreshed before the company's listeners are told. Each database
 * change is saved before its matching cache update, so caches are loaded or pruned from persisted
 * data.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Interfaces;
using Application.Core.Repositories.Delegation;
using Application.Core.Solid.Cache;
using Domain.Delegations;
using Domain.Enums;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Delegations.EventHandlers;

public class DelegationRejectedEventHandler : INotificationHandler<DelegationRejectedEvent>
{
    private readonly IAppDbContext context;
    private readonly IApplicationNotificationService _service;
    private readonly ILogger<DelegationCreatedEventHandler> _logger;
    private readonly ICacheManager cacheManager;
    
    private readonly IDelegationRepository delegationRepository;
    private readonly IDelegationCacheService delegationCacheService;
    

    public DelegationRejectedEventHandler(IAppDbContext context, IApplicationNotificationService service,
        ILogger<DelegationCreatedEventHandler> logger, ICacheManager cacheManager,
        Application.Core.Repositories.Delegation.IDelegationRepository delegationRepository, IDelegationCacheService delegationCacheService)
    {
        this.context = context;
        _service = service;
        _logger = logger;
        this.cacheManager = cacheManager;
        this.delegationRepository = delegationRepository;
        this.delegationCacheService = delegationCacheService;
    }

    public async Task Handle(DelegationRejectedEvent notification, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Domain Event: {DomainEvent}", notification.GetType().Name);

        // The application is found by its DelegationId in the database, not read from
        // notification.Delegation.UserApplication as the other delegation handlers do.
        var application = await context.UserApplications
            .FirstOrDefaultAsync(x => x.DelegationId == notification.Delegation.Id, cancellationToken);

        if (application != null)
        {
            application.Status = ApplicationStatus.Odrzucony;

            await _service.CreateNotification(application, ApplicationNotificationAction.Rejected,
                ApplicationNotificationSource.Delegation, NotificationModule.Delegation, cancellationToken,
                null, notification.Delegation.AcceptancePersonId, notification.Delegation.AcceptanceRoleId);
            // Saves the status change, together with anything the notification service added to
            // the context, before the cache reload below.
            await context.SaveChangesAsync(cancellationToken);

            // Reloads only this application into its cache, and passes default rather than the
            // handler's token, so this reload ignores cancellation.
            await cacheManager.UserApplicationCache.LoadByCondition(app => app.Id == application.Id, context,
                cancellationToken: default);
        }

        var deletedWorkTimesIds = 
            await delegationRepository.RemoveWorkTimes(notification.Delegation.Id);
        
        // The repository returns the ids of the removed work times. Saving and cache eviction run
        // only when at least one id came back, and eviction uses exactly those ids.
        if(deletedWorkTimesIds.Count > 0)
        {
            await context.SaveChangesAsync(cancellationToken);
                await cacheManager.WorkTimeCache.RemoveFromCacheRange(deletedWorkTimesIds); 
        }

        // Runs whether or not an application or any work times were found, so the delegation cache
        // and its listeners are always refreshed.
        await delegationCacheService.LoadDelegationById(context, notification.Delegation.Id);
        await delegationCacheService.DelegationNotifyListeners(notification.Delegation.CompanyId);
    }
}
