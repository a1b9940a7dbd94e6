/*
 * Answers whether the current user may accept a given delegation, and signals denial by returning
 * false rather than by throwing. Non-admins need one of two acceptance roles in their company
 * before the delegation is read from a separately scoped context. The delegation must then be in
 * an acceptable state. The user must also match it as the named person, through a role id from
 * their user structure, or through the structure's user and deputy ids.
 */
using Domain.Enums;
using MediatR;
using Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Controllers.ViewModels;
using Application.DomainExtensions;
using Application.Abstractions;

namespace Application.CaApplication.Delegations.Commands.DelegationAcceptanceAccess;

public class DelegationAcceptanceAccessCommandHandler : IRequestHandler<DelegationAcceptanceAccessCommand, bool>
{
    private readonly ICurrentUserService _currentUserService;
    readonly ICache _userCache;
    readonly IRepositoryWrapper _repository;
    private readonly IServiceProvider _serviceProvider;
    public DelegationAcceptanceAccessCommandHandler(ICurrentUserService currentUserService, ICache userCache,
        IRepositoryWrapper repository,
        IServiceProvider serviceProvider)
    {
        _currentUserService = currentUserService;
        _userCache = userCache;
        _repository = repository;
        _serviceProvider = serviceProvider;
    }

    public async Task<bool> Handle(DelegationAcceptanceAccessCommand request, CancellationToken cancellationToken)
    {
        // Admins skip the null checks and the lookup, so they get true even for a delegation that
        // does not exist.
        if (_currentUserService.IsAdmin)
            return true;

        var companyId = _currentUserService.CompanyId;
        var userId = _currentUserService.UserId;

        if (companyId is null)
            throw new InvalidOperationException("companyId cannot be null");

        if (userId is null)
            throw new InvalidOperationException("userId cannot be null");

        var user = _userCache.Find(userId);

        // Either the normal or the force acceptance role is enough. Lacking both denies access
        // before any database work is done.
        if (!user.InRole(companyId.Value, _userCache, AuthRoles.CanSettlementsDelegationAcceptance) && !user.InRole(companyId.Value, _userCache, AuthRoles.CanSettlementsDelegationAcceptanceForce))
            return false;

        // The context is resolved from a new scope and is disposed with it when the method
        // returns.
        using var scope = _serviceProvider.CreateScope();
        await using var context = scope.ServiceProvider.GetService<IAppDbContext>();

        // Only the fields that the checks below need are projected, including two fields from the
        // related application.
        var delegation = await context.Delegations
            .Select(c => new
            {
                c.Id,
                c.AcceptancePersonId,
                c.AcceptanceRoleId,
                UserApplicationStatus = c.UserApplication.Status,
                UserApplicationOwnerId = c.UserApplication.OwnerId,
                c.Status
            })
            .FirstOrDefaultAsync(d => d.Id == request.Id, cancellationToken);

        // Access is denied when the delegation is absent, names neither a person nor a role, is in
        // any status other than the two listed, or has an application in Anulowany status.
        if (delegation is null
            || (delegation.AcceptancePersonId is null && delegation.AcceptanceRoleId is null)
            || ((delegation.Status != DelegationStatus.WaitingForAccept && delegation.Status != DelegationStatus.EditedByPerson) || (delegation.UserApplicationStatus == ApplicationStatus.Anulowany || delegation.UserApplicationStatus == ApplicationStatus.Anulowany)))
        {
            return false;
        }
        else
        {
            if (delegation.AcceptancePersonId == userId)
                return true;
            else if (delegation.UserApplicationOwnerId == delegation.AcceptancePersonId)
                return false;
            else
            {
                UserStructure userStructure = _repository.User.BuildUserStructure(companyId.Value, user);
                // Roles are checked first, so a matching role grants access even when an
                // acceptance person is also named.
                if (delegation.AcceptanceRoleId != null
                    && userStructure.GetRoleIds().Contains((int)delegation.AcceptanceRoleId))
                {
                    return true;
                }
                else if (!string.IsNullOrWhiteSpace(delegation.AcceptancePersonId))
                {
                    return delegation.AcceptancePersonId == userId
                        || userStructure.GetUserIds(true, true)
                            .Concat(userStructure.UserIdsWhereIamDeputy)
                            .Contains(delegation.AcceptancePersonId);
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
