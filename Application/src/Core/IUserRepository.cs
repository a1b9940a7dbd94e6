/*
 * Answers company-scoped questions about users. It covers lookups through the exposed user cache,
 * structures built for one user or as a node tree, and membership checks for groups, roles and
 * structure. It also covers manager lookup, daily norms and balances, and users found through
 * work-time cards.
 */
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core.Container;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Domain;
using Domain.Common;

namespace Application.Core;

public interface IUserRepository
{
    Task<string> GetImporterId();
    ICache UserCache { get; }
    Task<double> GetDailyNorm(string userId, DateTime day, Guid companyId);

    /// <summary>
    /// skipHrDataRestriction defaults to true, so callers must pass false to apply that
    /// restriction.
    /// </summary>
    bool IncludeUserInsideStructure(Guid companyId, string userA, string userB, bool skipHrDataRestriction = true);
    ApplicationUser FindFromCache(string id);
    bool HasUsers();
    UsersGroupsViewModel GetAvailableUsersGroups(string userId, bool allowShowStructureWithPermission = false, bool allowShowAll = false);
    IEnumerable<Node<ApplicationUserStructureDto>> BuildStructure(List<ApplicationUserStructureDto> users);
    UserStructure BuildUserStructure(Guid companyId, ApplicationUser user, bool includeStructureRoles = false, bool includeStructureGroups = false, bool skipDisabled = false, bool skipDeputies = false);
    HashSet<string> GetUserIdsByStructure(Guid companyId, string userId);
    /// <summary>
    /// Same as the overload above, but takes a user id instead of an entity; every option flag
    /// defaults to false.
    /// </summary>
    UserStructure BuildUserStructure(Guid companyId, string userId, bool includeStructureRoles = false, bool includeStructureGroups = false, bool skipDisabled = false, bool skipDeputies = false);
    UserDetails GetUserDetails(string uid, Guid companyId, DateTime? dateTime = null, bool skipAvatar = false, int? positionId = null, int? positionParentId = null);
    Task<List<UserWorkTimeCard>> GetUserCards(ICollection<string> cardIds, Guid companyId);
    /// <summary>
    /// Cards can be looked up from raw card ids or straight from imported background work-time
    /// models.
    /// </summary>
    Task<List<UserWorkTimeCard>> GetUserCards(ICollection<IBackgroundWorkTimeModel> models, Guid companyId);
    Task<ApplicationUser> GetUserByCardAsync(string cardId, string cardElementName = null);
    /// <summary>
    /// dailyNorm defaults to 8 and is a double, so a norm such as 7.5 can be passed.
    /// </summary>
    Task<double> CalculateBalance(string userId, Guid companyId, ApplicationCalculationType calculationType, DateTime startDate, DateTime endDate, double dailyNorm = 8);
    string GetUserManager(string userId, Guid companyId);
    IEnumerable<string> GetCrossAllowedUserIdsByGroups(IEnumerable<Node<ApplicationUserStructureDto>> structure, string userId, IEnumerable<int> groupIds);
    /// <summary>
    /// Both cross-allowed lookups take an already built structure tree, like the one BuildStructure
    /// returns, rather than a company id.
    /// </summary>
    IEnumerable<string> GetCrossAllowedManagerIdsByGroups(IEnumerable<Node<ApplicationUserStructureDto>> structure, string userId, IEnumerable<int> groupIds);
    bool IsWorkerInGroup(Guid companyId, int groupId, string userId);
    bool IsManagerInGroup(Guid companyId, int groupId, string userId);
    bool HasUserRole(Guid companyId, string userId, int roleId);
}
