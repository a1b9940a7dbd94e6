/*
 * Builds the entries for a bulk action dialog over delegations or user applications, each with the
 * HTTP verb, the route for the chosen action, the owner's display name and a detail text. Handle
 * caps the ids, requires a company and user id, then branches on the module. Delegations are
 * filtered in the database and then checked one by one through a DelegationAcceptanceAccessCommand
 * sent via the mediator. User applications are filtered by company and by a status rule that
 * depends on the action, and the two helpers map each action to a route.
 */
using Application.Abstractions;
using Application.CaApplication.Delegations.Commands.DelegationAcceptanceAccess;

using Domain;
using Domain.Enums;

using MediatR;

using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Shared.Queries.GetRangeAcceptanceActionDialogData;

public class GetRangeAcceptanceActionDialogDataQueryHandler :
    IRequestHandler<GetRangeAcceptanceActionDialogDataQuery, ICollection<ActionBrief>>
{
    private readonly IAppDbContext context;
    private readonly ICurrentUserService currentUserService;
    private readonly ISender mediator;

    public GetRangeAcceptanceActionDialogDataQueryHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService,
        ISender mediator)
    {
        this.context = context;
        this.currentUserService = currentUserService;
        this.mediator = mediator;
    }

    public async Task<ICollection<ActionBrief>> Handle(GetRangeAcceptanceActionDialogDataQuery request, CancellationToken cancellationToken)
    {
        // Only the first 2000 ids are used, so a request with 2500 ids yields at most 2000
        // entries.
        var ids = request.Ids.Take(2000).ToList();
        var companyId = currentUserService.CompanyId;
        string? userId = currentUserService.UserId;

        // Both user values must be present before any query runs, and a missing one fails the
        // request with InvalidOperationException.
        if (!companyId.HasValue) throw new InvalidOperationException("companyId cannot be null");
        if (userId == null) throw new InvalidOperationException("userId cannot be null");

        if (request.Module == GetRangeAcceptanceActionDialogDataModule.Delegation)
        {
            // Duplicate ids in the request collapse here, so each delegation appears at most once.
            var delegationIds = new HashSet<int>(ids);

            // Only delegations of the user's company that are still New, and whose linked
            // application is not pending cancellation, qualify. The URL helper runs in the final
            // projection, so an action it does not map, such as Cancel, throws while the list is
            // materialized.
            var delegationBrief = await context.Delegations
                .Where(d => delegationIds.Contains(d.Id)
                       && d.CompanyId == companyId
                       && !d.UserApplication.Status.Equals(ApplicationStatus.PendingCancel)
                       && d.Status.Equals(DelegationStatus.New))
                .Select(d => new ActionBrief
                {
                    Id = d.Id,
                    Command = "PUT",
                    Url = GetDelegationActionUrl(request.Action, d.Id),
                    Username = d.UserApplication.Owner.DisplayName,
                    Details = Delegation.GetDelegationNumber(d.DelegationFormatNumber, d.DelegationNumber, d.DelegationYear, d.DelegationMonth)
                })
                .ToListAsync(cancellationToken);

            // The access checks run concurrently, one per delegation, and Task.WhenAll returns
            // their results in the same order as delegationBrief, which the index filter below
            // relies on.
            var results = await Task.WhenAll(delegationBrief.Select(x => mediator.Send(new DelegationAcceptanceAccessCommand(x.Id), cancellationToken)));

            // Entry i is kept only when check i returned true, so for results true, false, true
            // the first and third entries remain.
            delegationBrief = delegationBrief.Where((x, i) => results[i]).ToList();

            return delegationBrief;
        }
        else if (request.Module == GetRangeAcceptanceActionDialogDataModule.UserApplication)
        {
            var userApplications = context.UserApplications
                .Where(x => ids.Contains(x.Id))
                .AsQueryable()
                .Where(x => x.CompanyId == companyId);

            // Accept, final accept and reject skip applications that are already accepted,
            // cancelled or pending cancellation.
            if (request.Action == GetRangeAcceptanceActionDialogDataAction.Acceptance
                || request.Action == GetRangeAcceptanceActionDialogDataAction.FinalAcceptance
                || request.Action == GetRangeAcceptanceActionDialogDataAction.Reject)
            {
                userApplications = userApplications.Where(x => x.Status != ApplicationStatus.Zaakceptowany && x.Status != ApplicationStatus.Anulowany && x.Status != ApplicationStatus.PendingCancel);
            }

            // Cancel skips only accepted and cancelled applications, so one pending cancellation
            // can still be listed. Any other action adds no status filter.
            if (request.Action == GetRangeAcceptanceActionDialogDataAction.Cancel)
            {
                userApplications = userApplications
                    .Where(x => x.Status != ApplicationStatus.Zaakceptowany)
                    .Where(x => x.Status != ApplicationStatus.Anulowany);
            }

            var result = await userApplications
                .Select(x => new ActionBrief
                {
                    Command = "PUT",
                    Url = GetUserApplicationActionUrl(request.Action, x.Id),
                    Username = x.Owner.DisplayName,
                    Details = x.Application.Name
                })
                .AsNoTracking()
                .ToListAsync(cancellationToken);

            return result;
        }
        else
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Appends the delegation id to the route for the action, and Cancel or any other action throws
    /// NotImplementedException.
    /// </summary>
    private static string GetDelegationActionUrl(GetRangeAcceptanceActionDialogDataAction action, int delegationId)
    {
        return action switch
        {
            GetRangeAcceptanceActionDialogDataAction.Acceptance => "/delegation/acceptance/" + delegationId,
            GetRangeAcceptanceActionDialogDataAction.FinalAcceptance => "/delegation/final-acceptance/" + delegationId,
            GetRangeAcceptanceActionDialogDataAction.Reject => "/delegation/reject/" + delegationId,
            _ => throw new NotImplementedException(nameof(action))
        };
    }

    /// <summary>
    /// Maps each of the four actions to its user application route, so Reject with id 42 gives
    /// /userApplication/reject/42.
    /// </summary>
    private static string GetUserApplicationActionUrl(GetRangeAcceptanceActionDialogDataAction action, int userApplicationId)
    {
        return action switch
        {
            GetRangeAcceptanceActionDialogDataAction.Acceptance => "/userApplication/accept/" + userApplicationId,
            GetRangeAcceptanceActionDialogDataAction.FinalAcceptance => "/userApplication/acceptForce/" + userApplicationId,
            GetRangeAcceptanceActionDialogDataAction.Reject => "/userApplication/reject/" + userApplicationId,
            GetRangeAcceptanceActionDialogDataAction.Cancel => "/userApplication/cancel/" + userApplicationId,
            _ => throw new NotImplementedException(nameof(action))
        };
    }
}
