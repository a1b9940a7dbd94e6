/*
 * Accepts a delegation on behalf of the current user and company. Access is decided by a separate
 * mediator request, and both the company and user ids must be present. The repository then moves
 * the delegation to its next status, and the context is saved before the cached copy is reloaded
 * and the company's listeners are notified.
 */
using Application.Abstractions;
using Persistence;
using Application.Core.Repositories.Delegation;
using MediatR;
using Application.CaApplication.Delegations.Commands.DelegationAcceptanceAccess;

namespace Application.CaApplication.Delegations.Commands.AcceptDelegation;


public class AcceptDelegationCommandHandler : IRequestHandler<AcceptDelegationCommand>
{
    private readonly IAppDbContext context;
    private readonly IDelegationRepository delegationRepository;
    private readonly ICurrentUserService currentUserService;
    private readonly IDelegationCacheService delegationCacheService;
    private readonly ISender mediator;
    public AcceptDelegationCommandHandler(IAppDbContext context,
        IDelegationRepository delegationRepository,
        ICurrentUserService currentUserService,
        IDelegationCacheService delegationCacheService,
        ISender mediator)
    {
        this.context = context;
        this.delegationRepository = delegationRepository;
        this.currentUserService = currentUserService;
        this.delegationCacheService = delegationCacheService;
        this.mediator = mediator;
    }

    public async Task Handle(AcceptDelegationCommand request, CancellationToken cancellationToken)
    {
        // The access check is sent with a default token, so cancelling this request does not reach
        // it. A false answer throws before anything is changed.
        if (!await mediator.Send(new DelegationAcceptanceAccessCommand(request.DelegationId), default))
            throw new InvalidOperationException("Access Denied");

        var companyId = currentUserService.CompanyId;
        var userId = currentUserService.UserId;

        if (companyId is null)
            throw new InvalidOperationException("companyId cannot be null");

        if (userId is null)
            throw new InvalidOperationException("userId cannot be null");

        // FinalAcceptance and Note are passed on unchanged, and the repository chooses the next
        // status.
        await delegationRepository.SetNextStatus(request.DelegationId, userId, companyId.Value,
            request.FinalAcceptance, request.Note);

        await context.SaveChangesAsync(cancellationToken);

        // The cache reload and the listener notification run only after the save returns, so a
        // failed save throws before the cache sees the change.
        await delegationCacheService.LoadDelegationById(context, request.DelegationId);
        await delegationCacheService.DelegationNotifyListeners(companyId.Value);
    }
}
