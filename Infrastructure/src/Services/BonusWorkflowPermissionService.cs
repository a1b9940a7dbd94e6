using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Domain.BonusWorkflow;

namespace Infrastructure.Services;

/// <summary>
/// The logged-in user may act on a bonus workflow at the level it stands on when the request
/// waits for them: they are its acceptor, or they hold its acceptor role in the request's company.
/// </summary>
internal sealed class BonusWorkflowPermissionService(ICurrentUserService currentUserService, ICache cache) : IBonusWorkflowPermissionService
{
    public BonusWorkflowLevel? ResolvePermittedWorkflowLevel(BonusWorkflowData workflow)
    {
        var application = workflow.UserApplication;
        var userId = currentUserService.UserId;
        if (application is null || string.IsNullOrEmpty(userId))
            return null;

        if (application.AcceptanceUserId == userId)
            return workflow.CurrentWorkflowLevel;

        var user = cache.FindUser(userId);
        return application.AcceptanceRoleId is { } roleId && application.CompanyId is { } companyId
               && user is not null && user.GetUserRoleIds(companyId).Contains(roleId)
            ? workflow.CurrentWorkflowLevel
            : null;
    }
}
