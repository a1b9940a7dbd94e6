/*
 * Caches groups, with load, reload, remove and lookup by id. It also toggles a user's manager role
 * in a group and checks whether a manager has workers there.
 */
using Application.Controllers.Resources;

namespace Application.Core.Repositories.Group;

public interface IGroupManager
{
    GroupCacheModel Find(int id);
    List<GroupCacheModel> Groups { get; }
    Task ReloadCache(int groupId);
    Task RemoveCache(int groupId);
    Task Load();
    Task<GroupResource> ToggleUserGroupManager(int groupId, string managerId, string logUser);
    bool HasWorkersInGroup(string managerId, int groupId, Guid companyId);
}
