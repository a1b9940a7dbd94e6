/*
 * Returns the current company's groups as id/name pairs sorted by name, narrowed by up to three
 * filters that are ANDed together. Callers without load-all rights see only the group ids taken
 * from their own user structure. FilterUserIds keeps only the departments of the listed users.
 * FilterByUserRoles keeps only the departments of company users who hold any of the given roles.
 * An empty filter list turns its filter off; it does not mean "no groups".
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.DomainExtensions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Groups.Queries.GetUserGroups;

public class GetUserGroupsQuery : IRequest<ICollection<UserGroupBrief>>
{
    /// <summary>
    /// List of user ids to filter group
    /// </summary>
    public ICollection<string> FilterUserIds { get; set; } = new List<string>();

    /// <summary>
    /// List of roles - id to filter and find all users with assigned roles in company.
    /// After that filter only users department id into group (department id)
    /// </summary>
    public ICollection<string> FilterByUserRoles { get; set; } = new List<string>();

    /// <summary>
    /// Setting this alone is enough to skip the scoping by the caller's user structure.
    /// </summary>
    public bool LoadAll { get; set; }
}

public class GetUserGroupsQueryHandler(
    ICurrentUserService currentUserService,
    IAppDbContext context,
    ICache userCache,
    IUserRepository userRepository)
    : IRequestHandler<GetUserGroupsQuery, ICollection<UserGroupBrief>>
{
    public async Task<ICollection<UserGroupBrief>> Handle(GetUserGroupsQuery request, CancellationToken cancellationToken)
    {
        var ignoreUserFilter = true;
        var groupIdFilter = new List<int>();
        var companyId = currentUserService.CompanyId!.Value;
        var hr = userCache.Find(currentUserService.UserId);

        // The caller needs either the request flag or the CanApplicationAdminView role in this
        // company to see every group.
        var hasPermissionToLoadAll = request.LoadAll || hr.InRole(companyId, userCache, AuthRoles.CanApplicationAdminView, true);

        var userGroupsIds = new List<int>();
        if (!hasPermissionToLoadAll)
        {
            // Built only for scoped callers, since its group ids are used only when
            // hasPermissionToLoadAll is false.
            var userStructure = userRepository.BuildUserStructure(companyId, hr, false, true, true, false);
            userGroupsIds = userStructure.GetGroupIds(true);
        }

        if (request.FilterUserIds.Count > 0)
        {
            ignoreUserFilter = false;
            // Users are mapped to their department ids, and users without a department drop out.
            // For example, two listed users in department 5 plus one with no department give [5].
            // If none of the listed users has a department, the list stays empty while the filter
            // is active, so no groups are returned.
            groupIdFilter.AddRange(userCache.GetShortUsers(companyId, request.FilterUserIds, false, true)
                .Select(u => new
                {
                    UserId = u.Id,
                    GroupId = u.GetDepartmentId()
                })
                .Where(c => c.GroupId != null)
                .Select(c => c.GroupId!.Value)
                .Distinct()
                .ToList());
        }

        var ignoreRoleFilter = true;
        var roleGroupIdFilter = new List<int>();
        if (request.FilterByUserRoles.Count > 0)
        {
            ignoreRoleFilter = false;
            // The incoming role ids are turned into role names before matching, because InRole is
            // called with these names.
            var roles = request.FilterByUserRoles.Select(x => AuthRoles.FindRoleName(x, true)).ToList();

            // Scans the company's cached users, with no id list, for anyone holding at least one
            // of the roles, and collects their distinct department ids.
            roleGroupIdFilter.AddRange(userCache.GetShortUsers(companyId, null, false, false)
                .Where(x => x.InRole(roles))
                .Select(u => new
                {
                    GroupId = u.GetDepartmentId()
                })
                .Where(c => c.GroupId != null)
                .Select(c => c.GroupId!.Value)
                .Distinct()
                .ToList());
        }

        // Each ignore flag short-circuits its Contains check, so an inactive filter matches every
        // row. The lists are captured locally so the query can run in the database.
        var groups = await context.Groups.AsNoTracking()
            .Where(x => x.CompanyId == companyId)
            .Where(c => ignoreUserFilter || groupIdFilter.Contains(c.Id))
            .Where(x => hasPermissionToLoadAll || userGroupsIds.Contains(x.Id))
            .Where(x => ignoreRoleFilter || roleGroupIdFilter.Contains(x.Id))
            .Select(c => new UserGroupBrief
            {
                Id = c.Id,
                Name = c.Name,
            }).OrderBy(c => c.Name)
            .ToListAsync(cancellationToken);

        return groups;
    }
}

/// <summary>
/// Lightweight projection of a group, limited to the two fields the query selects.
/// </summary>
public class UserGroupBrief
{
    public int Id { get; set; }
    public string? Name { get; set; }
}
