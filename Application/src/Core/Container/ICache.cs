/*
 * Holds users in memory and answers company-scoped lookups in several shapes: full entities,
 * user-company links, short models and structure entries. It also keeps a per-key count of failed
 * 2-factor attempts and per-company structure and contact module info. Loaded and the CacheLoaded
 * event let callers tell when the user list is ready, while Users, GetUsers, SetUsers, UpdateUsers
 * and UpdateOrCreateUser read, replace or patch that list.
 */
using Application.Controllers.Resources;
using Application.Core.Models.Dto;
using Application.Core.Solid.Cache;
using Application.Core.Solid.UserEntities;
using Domain;

namespace Application.Core.Container;

public interface ICache
{
    void SetUnsuccessful2FactorAttempts(Dictionary<string, int> unsuccessful2FactorAttempts);
    Dictionary<string, int> GetUnsuccessful2FactorAttempts();
    List<ApplicationUser> GetUsersByCompany(Guid companyId, bool skipDisabled = false);
    List<ApplicationUserCompany> GetApplicationUsersCompany(Guid companyId, bool skipDisabled = false);
    IEnumerable<ApplicationUserShortModel> GetShortUsers(Guid companyId, ICollection<string> userIds = null, bool skipDisabled = false,
        bool ignoreSystemUsers = false);
    IEnumerable<CacheUser> GetCacheUsers(List<string> filterUserIds = null);
    List<ApplicationUserStructureDto> GetStructureUsers(Guid companyId, bool skipDisabled = false);
    /// <summary>
    /// The structure entry of one user in the user's first company; null for an unknown user.
    /// </summary>
    ApplicationUserStructureDto GetUser(string id);
    void UpdateUsers(List<ApplicationUser> users);
    void UpdateOrCreateUser(ApplicationUser user);
    InfoStructureAndContacModule GetStructureAndContactModule(string companyId);
    void FillStructureAndContactModule(string companyId, InfoStructureAndContacModule module);
    List<Log> Logs { get; }
    ApplicationUser FindUser(string id);
    void SetUsers(List<ApplicationUser> users);
    List<ApplicationUser> Users { get; }
    List<ApplicationUser> GetUsers();
    bool Loaded { get; }

    event CacheServiceLoadedHandler CacheLoaded;

    ApplicationUser Find(string id);

    /// <summary>
    /// Keys on an integer employee id plus a company instead of the string user id that Find,
    /// FindUser and GetUser use.
    /// </summary>
    ApplicationUser TryFind(int employeeId, Guid companyId);
}
