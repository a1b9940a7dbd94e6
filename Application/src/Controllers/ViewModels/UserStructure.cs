/*
 * Holds, for one user, the ids of related users, roles and groups, each tagged by where it came
 * from, and merges them into deduplicated id lists. Callers fill the lists, which the constructor
 * creates empty, then read GetUserIds or GetUserIdsHashSet, GetGroupIds, GetRoleIds or
 * ReplacedRoles.
 */
using Domain.Hr;

namespace Application.Controllers.ViewModels;

public class UserStructure
{
    public string UserId { get; set; }
    public string ManagerId { get; set; }
    public string ManagersDeputy { get; set; }
    /// <summary>
    /// Get-only lists: callers can add items but cannot replace the list instances created in the
    /// constructor.
    /// </summary>
    public List<int> UserRoles { get; }
    public List<int> UserGroups { get; }
    public List<UserStructureOriginValue> StructureRoles { get; }
    public List<UserStructureOriginValue> StructureGroups { get; }
    public List<string> Structure { get; set; }
    public ICollection<UserStructureDeputy> DeputiesStructure { get; set; }
    public ICollection<UserStructureDeputy> UsersWhereIamDeputy { get; }

    public IEnumerable<string> UserIdsWhereIamDeputy => UsersWhereIamDeputy.Select(x => x.UserId);

    /// <summary>
    /// Roles with origin Replacement that are not in UserRoles; Except also removes duplicates, so
    /// Replacement values 5, 5, 7 with UserRoles [7] yield just 5.
    /// </summary>
    public IEnumerable<int> ReplacedRoles() =>
        StructureRoles.Where(x => x.Origin == UserStructureOrigin.Replacement)
            .Select(x => x.Value).Except(UserRoles);

    /// <summary>
    /// Keeps insertion order: Structure ids first, then deputies, which are skipped when
    /// skipHrDataRestriction is false and the deputy has HideHrData set.
    /// </summary>
    public List<string> GetUserIds(bool onlyLowerLevel = true, bool skipHrDataRestriction = true)
    {
        var userIds = new List<string>();
        foreach (var uid in Structure)
            if (!userIds.Contains(uid))
                userIds.Add(uid);

        foreach (var deputy in DeputiesStructure)
            if (!userIds.Contains(deputy.UserId))
                if (skipHrDataRestriction || !deputy.HideHrData)
                    userIds.Add(deputy.UserId);

        // With onlyLowerLevel true, the user's own id, manager, manager's deputy and the users
        // they stand in for are all left out.
        if (onlyLowerLevel)
            return userIds;

        if (!userIds.Contains(UserId))
            userIds.Add(UserId);

        // Blank or whitespace ManagerId and ManagersDeputy are skipped rather than added as ids.
        if (!string.IsNullOrWhiteSpace(ManagerId) && !userIds.Contains(ManagerId))
            userIds.Add(ManagerId);

        if (!string.IsNullOrWhiteSpace(ManagersDeputy) && !userIds.Contains(ManagersDeputy))
            userIds.Add(ManagersDeputy);

        foreach (var id in UserIdsWhereIamDeputy)
            if (!userIds.Contains(id))
                userIds.Add(id);

        return userIds;
    }

    /// <summary>
    /// Yields the same ids as GetUserIds for the same flags, but without order; HashSet.Add ignores
    /// duplicates, so no Contains checks are needed.
    /// </summary>
    public HashSet<string> GetUserIdsHashSet(bool onlyLowerLevel = true, bool skipHrDataRestriction = true)
    {
        var userIds = new HashSet<string>();
        foreach (var uid in Structure)
        {
            userIds.Add(uid);
        }

        foreach (var deputy in DeputiesStructure.Where(x => skipHrDataRestriction || !x.HideHrData))
        {
            userIds.Add(deputy.UserId);
        }

        if (onlyLowerLevel)
            return userIds;

        userIds.Add(UserId);

        if (!string.IsNullOrWhiteSpace(ManagerId))
            userIds.Add(ManagerId);

        if (!string.IsNullOrWhiteSpace(ManagersDeputy))
            userIds.Add(ManagersDeputy);

        foreach (var id in UserIdsWhereIamDeputy)
            userIds.Add(id);
        return userIds;
    }

    /// <summary>
    /// The user's own groups come first and are always kept; structure groups with HideHrData set
    /// are dropped when skipHrDataRestrictions is false.
    /// </summary>
    public List<int> GetGroupIds(bool skipHrDataRestrictions = true)
    {
        var groupIds = new List<int>();
        foreach (var gid in UserGroups)
            if (!groupIds.Contains(gid))
                groupIds.Add(gid);
        foreach (var structureGroup in StructureGroups.Where(x => skipHrDataRestrictions || !x.HideHrData))
            if (!groupIds.Contains(structureGroup.Value))
                groupIds.Add(structureGroup.Value);
        return groupIds;
    }

    /// <summary>
    /// Unlike GetGroupIds, roles have no HideHrData filter, so every structure role, including
    /// replacement ones, is merged after the user's own roles.
    /// </summary>
    public List<int> GetRoleIds()
    {
        var roleIds = new List<int>();
        foreach (var rid in UserRoles)
            if (!roleIds.Contains(rid))
                roleIds.Add(rid);
        foreach (var structureRole in StructureRoles)
            if (!roleIds.Contains(structureRole.Value))
                roleIds.Add(structureRole.Value);

        return roleIds;
    }

    public UserStructure()
    {
        UserRoles = new List<int>();
        UserGroups = new List<int>();
        StructureRoles = new List<UserStructureOriginValue>();
        StructureGroups = new List<UserStructureOriginValue>();
        Structure = new List<string>();
        DeputiesStructure = new List<UserStructureDeputy>();
        UsersWhereIamDeputy = new List<UserStructureDeputy>();
    }
}
