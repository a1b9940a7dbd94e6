/*
 * Builds the list of users the current user may see, split into department groups, for one
 * company. The candidate ids come either from every structure user in the cache (LoadAllForce) or
 * from the current user's own structure. For the region filters, the second path is widened by the
 * whole department when the user holds the department-calendar role. The current user is then
 * added, and the ids are narrowed by optional role and department-id filters. The remaining users
 * are grouped by department id into containers. Users are sorted within each container, and the
 * containers are sorted by name.
 */
using Application.Abstractions;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Models.Dto;
using Application.DomainExtensions;
using Domain.Helpers;
using MediatR;
using Application.Controllers.Resources;
using Application.Core;

namespace Application.CaApplication.ApplicationUsers.Queries.GetApplicationUsersGroupedByDepartment;

public class ApplicationUserGroupBrief
{
    public string Id { get; set; }

    public string DisplayName { get; set; }

    public string Department { get; set; }
}

public class ApplicationUserGroupedByDepartment
{
    public string Id { get; set; }

    public string DisplayName { get; set; }
}

public class ApplicationUserGroupedByDepartmentContainer
{
    public ApplicationUserGroupedByDepartmentContainer()
    {
        Users = new List<ApplicationUserGroupedByDepartment>();
    }

    public int Id { get; set; }

    public string Name { get; set; }

    public ICollection<ApplicationUserGroupedByDepartment> Users { get; set; }

    /// <summary>
    /// Flattens the container back into brief rows, stamping each user with this container's Name
    /// as its department.
    /// </summary>
    public IEnumerable<ApplicationUserGroupBrief> ToUserList()
    {
        return this.Users.Select(user => new ApplicationUserGroupBrief
        {
            Id = user.Id,
            DisplayName = user.DisplayName,
            Department = this.Name
        });
    }
}

public class GetApplicationUsersGroupedByDepartmentQueryHandler : IRequestHandler<GetApplicationUsersGroupedByDepartmentQuery, ICollection<ApplicationUserGroupedByDepartmentContainer>>
{
    private readonly ICurrentUserService _currentUserService;

    private readonly ICache _userCache;

    private readonly IUserRepository _userRepository;

    public GetApplicationUsersGroupedByDepartmentQueryHandler(
        ICurrentUserService currentUserService,
        ICache userCache,
        IUserRepository userRepository)
    {
        _currentUserService = currentUserService;

        _userCache = userCache;

        _userRepository = userRepository;
    }

    public Task<ICollection<ApplicationUserGroupedByDepartmentContainer>> Handle(GetApplicationUsersGroupedByDepartmentQuery request, CancellationToken cancellationToken)
    {
        // The null-forgiving `!` does not stop `.Value` from throwing when there is no current
        // company.
        var companyId = _currentUserService.CompanyId!.Value;
        var currentUserId = _currentUserService.UserId;

        List<string> users;

        if (request.LoadAllForce)
        {
            users = _userCache.GetStructureUsers(companyId, request.SkipDisabled).Select(c => c.Id).ToList();
        }
        else
        {
            var currentUser = _userCache.Find(currentUserId);

            users = _userRepository.BuildUserStructure(companyId, currentUser, false, false, request.SkipDisabled, false)
                                   .GetUserIds(true, true);

            // The `or` pattern binds tighter than `&&`, so the region must be RegionUp or
            // RegionDown and the role check must pass as well.
            if (request.Region is GroupedUsersParamsFilterKey.RegionUp or GroupedUsersParamsFilterKey.RegionDown && currentUser.InRole(companyId, _userCache, AuthRoles.CanCalendarDepartmentCalendar, true))
            {
                var departmentId = currentUser.GetDepartmentId(companyId);

                if (departmentId != null)
                {
                    var allUsersFromDepartment = _userCache
                        .GetUsersByCompany(companyId, false)
                        .Where(x => x.GetDepartmentId(companyId) == departmentId)
                        .Select(x => x.Id);

                    users.AddRange(allUsersFromDepartment);

                    // A department member may already be in the structure list, so duplicates are
                    // removed after merging.
                    users = users.Distinct().ToList();
                }
            }
        }

        // The current user is always a candidate, but the role filter below can still drop them.
        if (!users.Contains(currentUserId))
        {
            users.Add(currentUserId);
        }

        var filterRoles = request.FilterByUserRoles ?? new List<string>();

        if (filterRoles.Count > 0)
        {
            // Role filtering keeps the existing order of `users` and keeps only ids whose cached
            // short user holds one of the resolved roles.
            var roles = filterRoles.Select(x => AuthRoles.FindRoleName(x, true)).ToList();

            var userIdsByRoles = _userCache.GetShortUsers(companyId, users)
                .Where(x => x.InRole(roles))
                .Select(u => u.Id)
                .ToList();

            users = users.Where(x => userIdsByRoles.Contains(x)).ToList();
        }

        var filterGroupIds = request.FilterGroupIds ?? new List<int>();
        // An empty or null group filter lets every user through. A non-empty one drops users
        // without a department, because their GroupId has no value.
        var ignoreGroupIdFilter = filterGroupIds.Count == 0;

        var shortUsers = _userCache
            .GetShortUsers(companyId, users)
            .Select(u => new
                         {
                             u.Id,
                             u.DisplayName,
                             GroupId = u.GetDepartmentId(),
                             GroupName = u.GetDepartment()
                         })
            .Where(c =>
                           ignoreGroupIdFilter ||
                           (c.GroupId.HasValue && filterGroupIds.Contains(c.GroupId.Value)))
            .ToList();


        var resultList = new List<ApplicationUserGroupedByDepartmentContainer>();
        // Users are grouped by their nullable department id. Those without a department share the
        // null key, which becomes container Id -1 with a fixed fallback name.
        foreach (var groupedData in shortUsers.ToLookup(c => c.GroupId))
        {
            var shortData = groupedData.ToList();

            var groupId = groupedData.Key.GetValueOrDefault(-1);
            // The group's name is taken from its first member, and it may be null for the
            // no-department group.
            var groupName = shortData.First().GroupName;

            var container = new ApplicationUserGroupedByDepartmentContainer
            {
                Id = groupId,
                Name = groupName ?? "Brak działu",
                Users = shortData.Select(c => new ApplicationUserGroupedByDepartment
                                              {
                                                  Id = c.Id,
                                                  DisplayName = c.DisplayName,
                                              }).OrderByPolishCulture(c => c.DisplayName).ToList()
            };

            resultList.Add(container);
        }

        resultList = resultList.OrderByPolishCulture(c => c.Name).ToList();

        // All the work is synchronous, so the result is wrapped in a completed task.
        return Task.FromResult<ICollection<ApplicationUserGroupedByDepartmentContainer>>(resultList);
    }
}
