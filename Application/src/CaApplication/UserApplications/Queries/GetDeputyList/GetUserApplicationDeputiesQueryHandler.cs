/*
 * Returns the users who may be picked as deputy for a request of the given definition. An unknown
 * definition gives BadRequest, and a definition of another company gives Forbidden. Otherwise the
 * handler composes queries over the company's enabled users other than the caller, and narrows
 * them by the definition's access setting. Only the manager lookup runs on its own. Everything
 * else runs as one database query at the final ToListAsync, ordered by display name.
 */
using System.Net;
using Application.Abstractions;
using Application.Core.Solid.Cache;
using Domain;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Queries.GetDeputyList;

/// <summary>
/// Widens the list by the request type's DeputiesGetUserListAccess: the user's own deputies that
/// are in force today, then the members of the user's groups, then the users under the same
/// manager, or every active user of the company.
/// </summary>
public sealed class GetUserApplicationDeputiesQueryHandler(ICurrentUserService currentUserService, IAppDbContext context,
        ICacheService<Domain.Application, ApplicationBase> applicationCache)
    : IQueryHandler<GetUserApplicationDeputiesQuery, ICollection<UserApplicationDeputyBrief>>
{
    public async Task<Result<ICollection<UserApplicationDeputyBrief>>> Handle(GetUserApplicationDeputiesQuery request, CancellationToken cancellationToken)
    {
        // Returns a BadRequest result rather than throwing, so the caller receives the failure as
        // a value.
        var application = applicationCache.GetCache().FirstOrDefault(c => c.Id == request.ApplicationId);
        if (application == null)
            return Result<ICollection<UserApplicationDeputyBrief>>.Failure("Bad application id", HttpStatusCode.BadRequest);

        var (companyId, userId) = currentUserService.GetCompanyAndUserIdOrThrow();
        // A definition owned by another company yields Forbidden with no messages.
        if (application.Category.CompanyId != companyId)
            return Result<ICollection<UserApplicationDeputyBrief>>.Failure(Array.Empty<string>(), HttpStatusCode.Forbidden);

        var access = application.DeputiesGetUserListAccess;
        // Disabled links and the caller are always excluded, whichever access setting applies.
        var companyUsers = context.ApplicationUserCompany
            .Where(c => c.CompanyId == companyId && !c.Disabled && c.ApplicationUserId != userId);

        if (access != ApplicationDeputyAccess.AllUsers)
        {
            // A deputy entry counts only while today lies within its Start and End, both ends
            // included.
            var today = DateTime.Today;
            var ownDeputyIds = context.ApplicationUserDeputy
                .Where(d => d.UserCompany.ApplicationUserId == userId && d.UserCompany.CompanyId == companyId && d.Start <= today && d.End >= today)
                .Select(d => d.UserId);

            // A department here means any group the caller belongs to in this company. Both
            // groupIds and departmentUserIds stay unexecuted queries.
            var groupIds = context.ApplicationUserGroup
                .Where(g => g.ApplicationUserId == userId && g.Group.CompanyId == companyId)
                .Select(g => g.GroupId);
            var departmentUserIds = context.ApplicationUserGroup
                .Where(g => groupIds.Contains(g.GroupId))
                .Select(g => g.ApplicationUserId);

            // Awaited separately because its value decides withSameLevel. A missing row or a user
            // without a manager gives null.
            var managerId = await context.ApplicationUserCompany
                .Where(c => c.CompanyId == companyId && c.ApplicationUserId == userId)
                .Select(c => c.ManagerId)
                .FirstOrDefaultAsync(cancellationToken);

            // Access values other than these two, and other than AllUsers, keep only the
            // own-deputies condition.
            var withDepartment = access is ApplicationDeputyAccess.DefaultPlusUsersFromMyDepartment
                or ApplicationDeputyAccess.DefaultPlusUsersFromMyDepartmentAndAllWorkersOnTheSameLevel;
            // When the caller has no manager, same-level matching is switched off, so users whose
            // ManagerId is also null are not counted as peers.
            var withSameLevel = access == ApplicationDeputyAccess.DefaultPlusUsersFromMyDepartmentAndAllWorkersOnTheSameLevel && managerId != null;

            // A user is kept when any enabled branch matches. For example, with
            // DefaultPlusUsersFromMyDepartment a user is kept who is a current deputy of the
            // caller or shares any group with the caller.
            companyUsers = companyUsers.Where(c => ownDeputyIds.Contains(c.ApplicationUserId)
                || (withDepartment && departmentUserIds.Contains(c.ApplicationUserId))
                || (withSameLevel && c.ManagerId == managerId));
        }

        // Ordering and projection run in the database, so only the id and display name are read.
        ICollection<UserApplicationDeputyBrief> deputies = await companyUsers
            .OrderBy(c => c.ApplicationUser.DisplayName)
            .Select(c => new UserApplicationDeputyBrief(c.ApplicationUserId, c.ApplicationUser.DisplayName))
            .ToListAsync(cancellationToken);

        return Result.Success(deputies);
    }
}
