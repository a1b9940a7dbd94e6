/*
 * Toggles a user's manager status in a group and keeps the related data in line with it. It adds
 * the user to the group as a manager when they are not yet a member, and grants them the company's
 * "kierownik" role. When manager status is switched off, it may remove that role and clears the
 * manager link on company records for workers in the same group. Every toggle then commits,
 * reloads the group's cache entry, logs the change, refreshes the user cache and notifies clients
 * through the hub. The remaining members give access to the group cache and check whether a group
 * has workers.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Container;
using Application.Core.Repositories;
using Application.Core.Repositories.Group;
using Application.Core.Solid.Cache;
using Application.Signalr;
using AutoMapper;
using Domain;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Managers;

internal sealed class GroupManager : IGroupManager
{
    private readonly ICacheService<Group, GroupCacheModel> cache;
    private readonly IAppDbContext context;
    private readonly IApplicationUserRepository applicationUserRepository;
    private readonly IApplicationRoleRepository roleRepository;
    private readonly IRepositoryWrapper repository;
    private readonly ICache userCache;
    private readonly IAppHubService hub;
    private readonly IMapper mapper;
    private readonly ICompanyRepository companyRepository;
    private readonly IGroupRepository groupRepository;
    private readonly ISepLogger sepLogger;

    public GroupManager(ICacheService<Group, GroupCacheModel> groupCache, IAppDbContext context,
        IApplicationUserRepository applicationUserRepository, IApplicationRoleRepository roleRepository,
        IRepositoryWrapper repository, ICache userCache, IAppHubService hub, IMapper mapper,
        ICompanyRepository companyRepository, IGroupRepository groupRepository, ISepLogger sepLogger)
    {
        cache = groupCache;
        this.context = context;
        this.applicationUserRepository = applicationUserRepository;
        this.roleRepository = roleRepository;
        this.repository = repository;
        this.userCache = userCache;
        this.hub = hub;
        this.mapper = mapper;
        this.companyRepository = companyRepository;
        this.groupRepository = groupRepository;
        this.sepLogger = sepLogger;
    }

    /// <summary>
    /// Returns true when any cached user of the company other than the manager has a department id
    /// equal to groupId, so a group whose only member is its manager counts as having no workers.
    /// </summary>
    public bool HasWorkersInGroup(string managerId, int groupId, Guid companyId)
    {
        return userCache.GetShortUsers(companyId, null, false, false)
            .Where(c => c.Id != managerId)
            .Any(c => c.GetDepartmentId() == groupId);
    }

    public async Task<GroupResource> ToggleUserGroupManager(int groupId, string managerId, string? logUser)
    {
        var groupFromDb = await groupRepository.FindByIdAsync(groupId);
        if (groupFromDb == null)
        {
            throw new Exception("Group not found");
        }

        var companyId = groupFromDb.CompanyId;
        // A null link means the user is not yet in the group, so they are added as a manually
        // assigned manager rather than toggled.
        var groupUser = groupFromDb.Users.FirstOrDefault(c => c.ApplicationUserId == managerId);
        if (groupUser == null)
        {
            var userFromDb = await applicationUserRepository.FindByIdAsync(managerId, true);
            if (userFromDb == null)
            {
                throw new Exception("Manager not found");
            }

            groupFromDb.Users.Add(new()
            {
                ApplicationUser = userFromDb, Manager = true, ManagerAssignedManually = true
            });
            // Holds when the user has no "kierownik" role in this company, including an empty role
            // list; the same shortcut tied to another company does not count.
            if (userFromDb.ApplicationRoleApplicationUser.All(c =>
                    c.ApplicationRole.Shortcut != "kierownik" || c.ApplicationRole.CompanyId != companyId))
            {
                // The membership change is saved before the try block, so an exception while
                // looking up or adding the role does not undo it.
                await context.SaveChangesAsync(CancellationToken.None);
                try
                {
                    var role = await roleRepository.FindByShortcutAsync("kierownik",
                        companyId);
                    userFromDb.ApplicationRoleApplicationUser.Add(new()
                    {
                        ApplicationRole = role
                    });
                    await context.SaveChangesAsync(CancellationToken.None);
                }
                catch
                {
                }
            }
        }
        else
        {
            // Flips the flag, so a member who was a manager stops being one and vice versa.
            groupUser.Manager = !groupUser.Manager;
            // The link is dropped only when all four flags are false; for example, a member still
            // marked Worker keeps the link after losing manager status.
            if (!groupUser.Manager && !groupUser.ManagerErp && !groupUser.WorkerErp && !groupUser.Worker)
            {
                groupFromDb.Users.Remove(groupUser);
            }

            var userFromDb = await applicationUserRepository.FindByIdAsync(managerId, true);
            if (userFromDb == null)
            {
                throw new Exception("Manager not found");
            }

            // If the link was removed just above, its Manager flag is false, so control always
            // goes to the else branch.
            if (groupUser.Manager)
            {
                groupUser.ManagerAssignedManually = true;
                if (userFromDb.ApplicationRoleApplicationUser.All(c =>
                        c.ApplicationRole.Shortcut != "kierownik" || c.ApplicationRole.CompanyId != companyId))
                {
                    await context.SaveChangesAsync(CancellationToken.None);
                    try
                    {
                        var role = await roleRepository.FindByShortcutAsync("kierownik",
                            companyId);
                        userFromDb.ApplicationRoleApplicationUser.Add(new()
                        {
                            ApplicationRole = role
                        });
                        await context.SaveChangesAsync(CancellationToken.None);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                groupUser.ManagerAssignedManually = false;
                await context.SaveChangesAsync(CancellationToken.None);
                try
                {
                    // The role is taken away only when the user holds it in this company and
                    // manages (Manager or ManagerErp) no other group of the same company; this
                    // group is excluded by its id. Single expects exactly one matching role link.
                    if (!userFromDb.Groups.Any(c =>
                            (c.ManagerErp || c.Manager) && c.GroupId != groupFromDb.Id &&
                            c.Group.CompanyId == companyId) && userFromDb.ApplicationRoleApplicationUser.Any(c =>
                            c.ApplicationRole.Shortcut == "kierownik" && c.ApplicationRole.CompanyId == companyId))
                    {
                        userFromDb.ApplicationRoleApplicationUser.Remove(userFromDb.ApplicationRoleApplicationUser
                            .Single(c => c.ApplicationRole.Shortcut == "kierownik" &&
                                         c.ApplicationRole.CompanyId == companyId));
                    }

                    // Company records where this user is the manager, narrowed below to workers
                    // who are members of this group. For example, if the user manages A and B and
                    // only B is in the group, only B's ManagerId is cleared.
                    var managerUsers =
                        await context.ApplicationUserCompany.Where(x =>
                                x.ManagerId == managerId &&
                                x.CompanyId == companyId)
                            .ToListAsync();

                    var usersIds = managerUsers.Select(x => x.ApplicationUserId);
                    var userWorkersIds = groupFromDb.Users
                        .Where(x => usersIds.Contains(x.ApplicationUserId))
                        .Select(x => x.ApplicationUserId)
                        .ToArray();

                    managerUsers = managerUsers.Where(x =>
                            userWorkersIds.Contains(x.ApplicationUserId))
                        .ToList();

                    managerUsers.ForEach(user => { user.ManagerId = null; });
                    // Each affected worker is reloaded and written to the user cache so the cached
                    // copy reflects the change.
                    foreach (var user in managerUsers)
                    {
                        var userApp = await applicationUserRepository.FindByIdAsync(user.ApplicationUserId, true);
                        userCache.UpdateOrCreateUser(userApp);
                    }

                    await context.SaveChangesAsync(CancellationToken.None);
                }
                catch
                {
                }
            }
        }

        // Runs on every path and commits before the group cache entry is reloaded, so the reload
        // reads the updated group.
        await repository.Commit();
        await ReloadCache(groupFromDb.Id);
        if (logUser is not null)
        {
            sepLogger.Success(logUser, companyId, OperationType.Update, "NAVIGATION.ADMINISTRATION", "Group_updated",
                groupFromDb.Name);
        }

        // The manager is loaded again after the commit, so the cache and the hub update receive
        // the user's current roles and groups.
        var manager = await applicationUserRepository.FindByIdAsync(managerId, true);
        userCache.UpdateOrCreateUser(manager);
        await hub.UserUpdate(manager, companyId.ToString(), await companyRepository.LoadInfoStructureAndContacModule(companyId.ToString()));
        await hub.ReloadAllData(companyId.ToString());
        return mapper.Map<GroupResource>(groupFromDb);
    }

    public GroupCacheModel Find(int id)
    {
        return cache.Find<int>(id);
    }

    /// <summary>
    /// Returns whatever the group cache currently holds.
    /// </summary>
    public List<GroupCacheModel> Groups => cache.GetCache();

    /// <summary>
    /// Reloads only the cache entry for the group with this id.
    /// </summary>
    public async Task ReloadCache(int groupId)
    {
        await cache.LoadByCondition(group =>
            group.Id == groupId, context, true, CancellationToken.None);
    }

    public async Task Load()
    {
        await cache.Load(context, false);
    }

    public async Task RemoveCache(int groupId)
    {
        await cache.RemoveFromCache<int>(groupId, true);
    }
}
