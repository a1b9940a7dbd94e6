/*
 * Works out which company users the current user may see in report data. The handler takes the
 * highest access level that the report's role accesses grant to the current user's roles in this
 * company, and filters the cached company users by active or archived state. It then narrows that
 * list using the user structure from the repository and, for Creator and Group, using membership
 * of the user's groups. At AllUsers the filtered list is returned unchanged; otherwise the current
 * user is added to the result if missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Controllers.ViewModels;
using Domain;
using Domain.Enums;
using MediatR;
using Microsoft.EntityFrameworkCore;
namespace Application.CaApplication.Reports.Queries.GetReportData;
public class GetAccessibleUsersQueryHandler : IRequestHandler<GetAccessibleUsersQuery, List<ApplicationUser>>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly Core.Container.ICache _userCache;
    private readonly Core.IRepositoryWrapper _repository;
    public GetAccessibleUsersQueryHandler(IAppDbContext context,
     ICurrentUserService currentUserService,
     Core.Container.ICache userCache,
     Core.IRepositoryWrapper repository)
    {
        _context = context;
        _currentUserService = currentUserService;
        _userCache = userCache;
        _repository = repository;
    }
    public async Task<List<ApplicationUser>> Handle(GetAccessibleUsersQuery request, CancellationToken cancellationToken)
     => await GetAccessibleUsers(request.RoleAccesses, request.UserFilter);
    private async Task<List<ApplicationUser>> GetAccessibleUsers(List<ReportAccess> roleAccesses, UserFilterType userFilter)
    {
        var userCreated = _userCache.FindUser(_currentUserService.UserId);
        // Reading Value throws InvalidOperationException when the current user has no company, so
        // a company is a precondition.
        var companyId = _currentUserService.CompanyId!.Value;
        var best = ReportAccessRoleType.Default;
        bool skipDisabled = userFilter == UserFilterType.OnlyActive;
        bool skipActive = userFilter == UserFilterType.OnlyArchived;
        foreach (var role in roleAccesses)
        {
            // Levels are compared by their integer values, and only a strictly higher value
            // replaces the current one, so Default is the floor. If the user holds roles granting
            // both Creator and Group, the one with the larger enum value wins.
            var roleVal = Convert.ToInt32(role.AccessRoleType);
            var bestVal = Convert.ToInt32(best);
            if (userCreated.GetUserRoleIds(companyId).Contains(role.RoleId) && roleVal > bestVal)
                best = role.AccessRoleType;
        }

        // A user named admin gets AllUsers whatever the role accesses grant.
        if (userCreated.UserName == "admin")
            best = ReportAccessRoleType.AllUsers;
        // OnlyActive drops users disabled in this company, and OnlyArchived keeps only those
        // users. Any other filter lets every company user through.
        var companyUsers = _userCache.GetUsersByCompany(companyId, false).Where(x => !skipDisabled || !x.Disabled(companyId)).Where(x => !skipActive || x.Disabled(companyId)).ToList();
        if (best == ReportAccessRoleType.AllUsers)
            return companyUsers;
        var users = new List<ApplicationUser>();
        List<int> userGroupsIds = new();
        List<GroupsUsersInner> usersFromGroups = new();
        // Group lookups are only made for Creator and Group; for Default both lists stay empty.
        if (best is ReportAccessRoleType.Creator || best is ReportAccessRoleType.Group)
        {
            (userGroupsIds, usersFromGroups) = await GetStructuredByGroupIds(userCreated, companyId);
        }
        // The Unactive filter is not passed through here; the result is only ever intersected
        // with companyUsers, which already applies the requested filter.
        var structure = _repository.User.BuildUserStructure(companyId, userCreated, skipDisabled: skipDisabled);
        switch (best)
        {
            case ReportAccessRoleType.Default:
                users = companyUsers.Where(x => structure.GetUserIds().Contains(x.Id)).ToList();
                break;
            case ReportAccessRoleType.Creator:
                users = companyUsers.Where(x => structure.GetUserIds().Contains(x.Id) || usersFromGroups.SelectMany(ug => ug.UserIds).Contains(x.Id)).ToList();
                break;
            case ReportAccessRoleType.Group:
                var availableIds = new List<string>();
                // Collects the parent ids of the user's groups, so sibling groups under the same
                // parents can be found.
                var parents = usersFromGroups.Where(c => c.ParentGroupId.HasValue).Select(c => c.ParentGroupId.Value).ToList();
                // Loads groups in the company under one of those parents that are not the user's
                // own groups, and gathers their Worker or WorkerErp members.
                if (parents.Count > 0)
                    (await _context.Groups.Where(c => c.CompanyId == companyId && !userGroupsIds.Contains(c.Id) && c.ParentGroupId.HasValue && parents.Contains(c.ParentGroupId.Value)).Select(c => new { Users = c.Users.Where(u => u.Worker || u.WorkerErp).Select(u => u.ApplicationUserId).ToList() }).ToListAsync(cancellationToken: default)).ForEach(ug => ug.Users.ForEach(u => availableIds.Add(u)));
                users = companyUsers.Where(x => structure.GetUserIds().Contains(x.Id) || availableIds.Contains(x.Id)).ToList();
                break;
        }
        // Puts the current user in the result even when the filters or the structure left them
        // out.
        if (!users.Contains(userCreated))
            users.Add(userCreated);
        return users;
    }
    /// <summary>
    /// One group's parent id and the ids of its Worker or WorkerErp members.
    /// </summary>
    class GroupsUsersInner
    {
        public int? ParentGroupId { get; set; }
        public List<string> UserIds { get; set; }
    }
    private async Task<(List<int> userGroups, List<GroupsUsersInner> groupsUsers)> GetStructuredByGroupIds(ApplicationUser user, Guid companyId)
    {
        // Only groups in which the user is a Worker or WorkerErp member are counted.
        var usergroups = user.Groups.Where(c => c.Worker || c.WorkerErp).Select(c => c.GroupId).ToList();
        // Returns each of the user's groups in the company with its Worker or WorkerErp members, plus the
        // user's own group ids.
        var allGroups = await _context.Groups.AsNoTracking().Where(c => c.CompanyId == companyId && usergroups.Contains(c.Id)).Select(c => new GroupsUsersInner
        {
            ParentGroupId = c.ParentGroupId,
            UserIds = c.Users.Where(u => u.Worker || u.WorkerErp).Select(u => u.ApplicationUserId).ToList()
        }).ToListAsync();
        return (usergroups, allGroups);
    }
}
