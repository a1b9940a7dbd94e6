/*
 * Rejects a delegation for the current user. An access check sent through the mediator must pass
 * first. The delegation is then marked Rejected with the note, its author and time, gets a history
 * entry and a rejection domain event, and everything is saved. Only after the save is the cached
 * delegation reloaded and the company's listeners notified, so they see the rejected state.
 */
using Application.Abstractions;
using Application.CaApplication.Delegations.Commands.DelegationAcceptanceAccess;
using Application.Core.Repositories.Delegation;
using Domain;
using Domain.Delegations;
using Domain.Enums;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Delegations.Commands.RejectDelegation;

public class RejectDelegationCommandHandler : IRequestHandler<RejectDelegationCommand>
{
    private readonly IAppDbContext context;
    private readonly IDelegationRepository delegationRepository;
    private readonly ICurrentUserService currentUserService;
    private readonly IDelegationCacheService delegationCacheService;
    private readonly ISender mediator;

    public RejectDelegationCommandHandler(IAppDbContext context, IDelegationRepository delegationRepository,
        ICurrentUserService currentUserService, IDelegationCacheService delegationCacheService, ISender mediator)
    {
        this.context = context;
        this.delegationRepository = delegationRepository;
        this.currentUserService = currentUserService;
        this.delegationCacheService = delegationCacheService;
        this.mediator = mediator;
    }

    public async Task Handle(RejectDelegationCommand request, CancellationToken cancellationToken)
    {
        // A false result throws before anything is read or written, so a denied user leaves the
        // delegation unchanged.
        var result = await mediator.Send(new DelegationAcceptanceAccessCommand(request.DelegationId));
        if (!result)
        {
            throw new InvalidOperationException("Access Denied");
        }

        var companyId = currentUserService.CompanyId;
        var userId = currentUserService.UserId;
        // Both ids are checked before the lookup, and companyId.Value at the end relies on this
        // check.
        if (companyId == null)
            throw new InvalidOperationException("companyId cannot be null");

        if (userId == null)
            throw new InvalidOperationException("userId cannot be null");

        var delegation = await context.Delegations.FirstOrDefaultAsync(x => x.Id == request.DelegationId, cancellationToken);
        delegation.Status = DelegationStatus.Rejected;
        delegation.Note = request.Note;
        delegation.NoteUserId = userId;
        delegation.NoteCreatedDate = DateTime.Now;
        // The event holds this same delegation object, whose status and note are already set
        // above.
        delegation.AddDomainEvent(new DelegationRejectedEvent(delegation));
        // The history entry copies the note and status just set, with its own DateTime.Now reading
        // taken separately from NoteCreatedDate.
        delegation.Histories.Add(new AcceptanceDelegationHistory()
        {
            Note = delegation.Note,
            UserId = userId,
            DateTime = DateTime.Now,
            Status = delegation.Status
        });
        await context.SaveChangesAsync(cancellationToken);
        await delegationCacheService.LoadDelegationById(context, request.DelegationId);
        await delegationCacheService.DelegationNotifyListeners(companyId.Value);
    }
}
