/*
 * Reacts to a newly created delegation advance payment by attaching it to an acceptance user
 * application. Handle logs the event and then calls CreateAcceptanceApplication. That method first
 * looks for an acceptance application still in status Nowy that is already linked to another
 * payment of the same source application, and reuses it. Otherwise it builds a new acceptance
 * application from the source application's owner, dates, times and configured acceptance
 * application id. It then saves the new application and reloads it into the user application
 * cache.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.Core;
using Application.Core.Exceptions;
using Application.Core.Solid.Cache;
using Domain.Enums;
using Domain.UserApplicationDelegationAdvancePayments;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.UserApplicationDelegationAdvancePayments.EventHandlers;

public class UserApplicationDelegationAdvancePaymentCreatedEventHandler :
    INotificationHandler<UserApplicationDelegationAdvancePaymentCreated>
{
    private readonly ILogger<UserApplicationDelegationAdvancePaymentCreatedEventHandler> _logger;
    private readonly IAppDbContext _context;
    private readonly IUserApplicationRepository _userApplicationRepository;
    private readonly ICurrentUserService _currentUserService;
    private readonly ICacheManager _cacheManager;
    
    public UserApplicationDelegationAdvancePaymentCreatedEventHandler(ILogger<UserApplicationDelegationAdvancePaymentCreatedEventHandler> logger, IAppDbContext context, IUserApplicationRepository userApplicationRepository, ICurrentUserService currentUserService, ICacheManager cacheManager)
    {
        _logger = logger;
        _context = context;
        _userApplicationRepository = userApplicationRepository;
        _currentUserService = currentUserService;
        _cacheManager = cacheManager;
    }

    public async Task Handle(UserApplicationDelegationAdvancePaymentCreated notification, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Domain Event: {DomainEvent}", notification.GetType().Name);
        
        await CreateAcceptanceApplication(notification, cancellationToken);
    }

    public async Task CreateAcceptanceApplication(UserApplicationDelegationAdvancePaymentCreated notification, CancellationToken cancellationToken)
    {
        // The company id comes from the current user, and a null value throws SepException before
        // any query runs.
        var companyId = _currentUserService.CompanyId;
        if (companyId == null)
        {
            throw new SepException("CompanyId cannot be null");
        }
        
        var srcUserApplicationId = notification.AdvancePayment.UserApplicationId;
        // Only payments of the same source application with an acceptance application still in
        // Nowy count here. When none match, FirstOrDefaultAsync over the nullable id yields null,
        // which selects the create branch.
        var applicationId = await _context.UserApplicationDelegationAdvancePayments.Where(x => x.UserApplicationId == srcUserApplicationId && x.AcceptanceUserApplicationId.HasValue && (int)x.AcceptanceUserApplication.Status == (int)ApplicationStatus.Nowy).Select(x => x.AcceptanceUserApplicationId).FirstOrDefaultAsync(cancellationToken);
        if (applicationId.HasValue)
        {
            var userApplication = await _context.UserApplications.FirstOrDefaultAsync(x => x.Id == applicationId, cancellationToken);
            if (userApplication == null)
            {
                throw new NotFoundException("userApplication", applicationId);
            }
            // This branch itself calls no SaveChangesAsync, so the New status and the added link
            // stay on the tracked entities.
            notification.AdvancePayment.Status = UserApplicationDelegationAdvancePaymentStatus.New;
            userApplication.DelegationAdvancePaymentAcceptances.Add(notification.AdvancePayment);
        }
        else
        {
            var src = await _context.UserApplications.Select(x => new

            {
                x.Id, x.OwnerId,
                x.Application.DelegationAdvancePaymentAcceptanceApplicationId,
                x.StartDate,
                x.EndDate,
                x.StartTime,
                x.EndTime
            }).FirstOrDefaultAsync(x => x.Id == srcUserApplicationId, cancellationToken);
            // If the source application is not found, or its application has no acceptance
            // application id set, the method returns without creating anything or changing the
            // payment's status.
            if (src?.DelegationAdvancePaymentAcceptanceApplicationId == null)
            {
                return;
            }

            // Create receives the company id, the source owner, the configured acceptance
            // application id, and the source dates and times, with status Nowy passed as an int.
            var createdApplication = await _userApplicationRepository.Create(companyId.Value, src.OwnerId, src.DelegationAdvancePaymentAcceptanceApplicationId.Value, src.StartDate,
                src.EndDate,
                src.StartTime, src.EndTime, (int)ApplicationStatus.Nowy);
            
            notification.AdvancePayment.Status = UserApplicationDelegationAdvancePaymentStatus.New;
            createdApplication.DelegationAdvancePaymentAcceptances.Add(notification.AdvancePayment);
            _context.UserApplications.Add(createdApplication);
            // A single save stores the new application together with the payment linked to it.
            await _context.SaveChangesAsync(cancellationToken);

            // The save above comes first so that the condition on createdApplication.Id finds the
            // stored application when it is reloaded into UserApplicationCache.
            await _cacheManager.UserApplicationCache.LoadByCondition(x => x.Id == createdApplication.Id, _context, true);
        }
    }
}
