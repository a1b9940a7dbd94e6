/*
 * Models an Identity user that is extended with personal data, login and block state, and many
 * Entity Framework navigation collections. Helpers answer per-company questions from those
 * collections. Most helpers take a company id and filter the company links, role links, group
 * memberships or work schemes to that company, so their results depend on those collections having
 * been loaded first. PopulatePerms is the exception: it reads collections passed in and appends to
 * the caller's list. Password helpers generate a password by type and reject one that contains the
 * user's personal fields.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Domain.Abstractions;
using Domain.ApplicationModel;
using Domain.Broker;
using Domain.Common;
using Microsoft.AspNetCore.Identity;
using ApplicationRolePermission = Domain.ApplicationModel.ApplicationRolePermission;

namespace Domain;

public class ApplicationUser : IdentityUser, IPasswordValidation, IComparable<ApplicationUser>
{
    /// <summary>
    /// Unblock clears Blocked, BlockedTo and BlockedToCount together, along with Identity's
    /// AccessFailedCount.
    /// </summary>
    public bool Blocked { get; set; }
    public DateTime? BlockedTo { get; set; }
    public int BlockedToCount { get; set; }

    [StringLength(256)] public string? FirstName { get; set; }

    public DateTime BirthDate { get; set; }

    public DateTime? FirstLogin { get; set; }

    public DateTime? LastLogin { get; set; }

    [StringLength(256)] public string? LastName { get; set; }

    [StringLength(256)] public string? DisplayName { get; set; }
        
    public bool PasswordWasReset { get; set; }

    [StringLength(256)] public string? FacebookId { get; set; }

    [StringLength(256)] public string? GoogleId { get; set; }

    [StringLength(256)] public string? DomainUser { get; set; }

    public string? Pesel { get; set; }

    public bool DisableErpUpdate { get; set; }

    public UserPhoto? Photo { get; set; }

    public bool HasPhoto { get; set; }

    [MaxLength(10)] public string? LastUsedLanguage { get; set; }

    public DateTime? LastInvitationSent { get; set; }

    public bool ForExport { get; set; }

    public ICollection<WorkTime> WorkTimes { get; set; }

    public ICollection<NewsComment> NewsComments { get; set; } = [];

    public ICollection<UserForeignId> ForeignIds { get; set; }

    public ICollection<PasswordHistory> PasswordHistories { get; set; }

    public ICollection<ApplicationRoleApplicationUser> ApplicationRoleApplicationUser { get; set; }

    public ICollection<ApplicationUserCompany> ApplicationUserCompany { get; set; }

    public ICollection<AdditionalUserPermission> AdditionalRoles { get; set; }

    public ICollection<ApplicationUserGroup> Groups { get; set; }

    public ICollection<NewsWatched> NewsWatched { get; set; } = [];

    public ICollection<Log> Logs { get; set; }

    public ICollection<HrComponentUser> HrComponentContactUsers { get; set; }

    public ICollection<UserApplication> UserApplications { get; set; }

    public ICollection<UserApplication> DeputyApplications { get; set; }

    public ICollection<UserApplication> AcceptanceApplications { get; set; }

    public ICollection<AttachmentViewHistory> AttachmentViewHistories { get; set; }

    public ICollection<SettlementAcceptanceHistory> SettlementAcceptanceHistories { get; set; }

    public ICollection<ApplicationUserDeputy> ReplacesUsers { get; set; }

    public ICollection<ApplicationUserCompany> CompanyRefsWhereIAmManager { get; set; }

    public ICollection<ApplicationUserGroup> GroupsWhereIAmManager { get; set; }

    public ICollection<ApplicationUserGroup> GroupsWhereIAmDeputy { get; set; }

    public ICollection<PatternPeriodApplicationUser> PatternPeriod { get; set; }

    public ICollection<FileHistory> FileHistories { get; set; }

    public ICollection<TwoFactorAuthenticationToken> TwoFactorAuthenticationTokens { get; set; }

    public ICollection<UserResource> TransferredResources { get; set; } = [];

    public ICollection<UserResource> OwnedResources { get; set; } = [];

    public ICollection<ResourceLog> CreatorLogs { get; set; } = [];

    public ICollection<ResourceLog> TransferorLogs { get; set; } = [];

    public ICollection<ResourceLog> OwnerLogs { get; set; } = [];

    public ICollection<NewsUserAccess> NewsAccess = [];

    public ICollection<Overtime> Overtimes { get; set; }
        
    public ICollection<ApplicationUserLocation> UserLocations { get; set; }
    
    public ICollection<ApplicationUserWorkScheme> WorkSchemes { get; set; }

    public ICollection<BrokerUserRecipient> BrokerSubscriptions { get; set; } = [];
    public ICollection<PushDeviceToken> PushDeviceTokens { get; set; } = [];

    /// <summary>
    /// Marked NotMapped, so Entity Framework neither stores nor loads this flag; it exists only on
    /// the in-memory instance.
    /// </summary>
    [NotMapped] public bool UserWasAdded;

    /// <summary>
    /// Starts most navigation collections empty so that helpers such as GetCompanyIds or AddRole
    /// can run on a new, unsaved user without null checks. DisplayName starts empty so that IsAdmin
    /// and ToString have a value to use.
    /// </summary>
    public ApplicationUser()
    {
        Overtimes = new List<Overtime>();
        TwoFactorAuthenticationTokens = new List<TwoFactorAuthenticationToken>();
        ForeignIds = new List<UserForeignId>();
        ApplicationRoleApplicationUser = new List<ApplicationRoleApplicationUser>();
        ApplicationUserCompany = new List<ApplicationUserCompany>();
        AdditionalRoles = new List<AdditionalUserPermission>();
        Groups = new List<ApplicationUserGroup>();
        PasswordHistories = new List<PasswordHistory>();
        Logs = new HashSet<Log>();
        HrComponentContactUsers = new HashSet<HrComponentUser>();
        UserApplications = new List<UserApplication>();
        AcceptanceApplications = new List<UserApplication>();
        DeputyApplications = new List<UserApplication>();
        WorkTimes = new List<WorkTime>();
        AttachmentViewHistories = new List<AttachmentViewHistory>();
        SettlementAcceptanceHistories = new List<SettlementAcceptanceHistory>();
        ReplacesUsers = new List<ApplicationUserDeputy>();
        CompanyRefsWhereIAmManager = new List<ApplicationUserCompany>();
        PatternPeriod = new List<PatternPeriodApplicationUser>();
        DisplayName = string.Empty;
        GroupsWhereIAmManager = new List<ApplicationUserGroup>();
        GroupsWhereIAmDeputy = new List<ApplicationUserGroup>();
        FileHistories = new List<FileHistory>();
        UserLocations = new List<ApplicationUserLocation>();
        WorkSchemes = new List<ApplicationUserWorkScheme>();
    }

    /// <summary>
    /// Orders users by Id using an ordinal, case-sensitive character comparison.
    /// </summary>
    public int CompareTo(ApplicationUser? other) => string.Compare(Id, other!.Id, StringComparison.Ordinal);

    public override string? ToString() => $"[UserId:{Id},DisplayName:{DisplayName}]";

    public void UpdateLastLoginDates(DateTime? now = null)
    {
        // One timestamp feeds both fields, so on the first call FirstLogin and LastLogin are
        // equal. A caller may pass a fixed time; otherwise local time is used.
        var nowDate = now ?? DateTime.Now;
        // FirstLogin is written only once; later calls move only LastLogin.
        if (!FirstLogin.HasValue)
            FirstLogin = nowDate;

        LastLogin = nowDate;
    }

    /// <summary>
    /// Keeps schemes that start on or before the date, puts the newest start first (a higher Id
    /// breaks ties), then takes the first one for the company. Example: for schemes starting on day
    /// 1 and day 10, date day 5 gives the day-1 scheme, date day 12 gives the day-10 scheme, and a
    /// date before day 1 gives null.
    /// </summary>
    public ApplicationUserWorkScheme? GetScheme(Guid companyId, DateTime date) =>
        WorkSchemes
            .Where(s => date >= s.BillingPeriodStartDate)
            .OrderByDescending(c => c.BillingPeriodStartDate)
            .ThenByDescending(c => c.Id)
            .FirstOrDefault(s => s.CompanyId == companyId);

    /// <summary>
    /// Identifies the admin only by display name, compared case-insensitively.
    /// </summary>
    public bool IsAdmin()
        => DisplayName!.Equals("admin admin", StringComparison.OrdinalIgnoreCase);

    public void Unblock()
    {
        Blocked = false;
        AccessFailedCount = 0;
        BlockedToCount = 0;
        BlockedTo = null;
    }

    /// <summary>
    /// The stored name is upper-cased and compared exactly, so a match needs the argument to be in
    /// upper case already. Disabled links count only when allowDisabled is true.
    /// </summary>
    public bool AnyCompanyByUserName(string userName, bool allowDisabled = false) =>
        ApplicationUserCompany.Any(c => (allowDisabled || !c.Disabled) && c.UserName?.ToUpper() == userName);

    /// <summary>
    /// Follows the same upper-case rule as AnyCompanyByUserName, but disabled company links never
    /// match.
    /// </summary>
    public bool AnyCompanyByEmail(string? email) =>
        ApplicationUserCompany.Any(c => !c.Disabled && c.Email?.ToUpper() == email);

    public IEnumerable<Guid> GetCompanyIds() => ApplicationUserCompany.Select(c => c.CompanyId);

    /// <summary>
    /// The null-conditional on ForeignIds makes a null collection yield null instead of throwing.
    /// The result is also null when no id exists for the company.
    /// </summary>
    public int? GetErpId(Guid companyId) => ForeignIds?.FirstOrDefault(c => c.CompanyId == companyId)?.ForeignId;

    /// <summary>
    /// A user with no link to the company is reported as disabled there, the same as one with an
    /// explicitly disabled link.
    /// </summary>
    public bool Disabled(Guid companyId)
    {
        var userCompany = ApplicationUserCompany.FirstOrDefault(c => c.CompanyId == companyId);
        return userCompany == null || userCompany.Disabled;
    }

    /// <summary>
    /// When skipWorkerRole is set, roles whose shortcut equals the literal worker shortcut are
    /// dropped from the ids.
    /// </summary>
    public IEnumerable<int> GetUserRoleIds(Guid companyId, bool skipWorkerRole = false)
        => GetUserRoles(companyId).Where(x => !skipWorkerRole || x.Shortcut != "pracownik").Select(c => c.Id);

    /// <summary>
    /// Reads ApplicationRole through each link, so the role navigation must be loaded for the
    /// company filter to work.
    /// </summary>
    public IEnumerable<ApplicationRoleShort> GetUserRoles(Guid companyId) =>
        ApplicationRoleApplicationUser.Where(c => c.ApplicationRole.CompanyId == companyId).Select(c =>
            new ApplicationRoleShort
            {
                Id = c.ApplicationRole.Id,
                Shortcut = c.ApplicationRole.Shortcut
            });

    public IEnumerable<int> GetUserGroupIds(Guid companyId) => GetUserGroups(companyId).Select(c => c.Id);

    public IEnumerable<ApplicationGroupShort> GetUserGroups(Guid companyId) =>
        Groups.Where(c => c.Group.CompanyId == companyId).Select(c =>
            new ApplicationGroupShort { Id = c.Group.Id, Shortcut = c.Group.Name });

    /// <summary>
    /// Unlike GetUserGroupIds, returns the ids of all groups across every company.
    /// </summary>
    public IEnumerable<int> GetGroupIds() => Groups.Select(c => c.GroupId);

    public void AddRole(ApplicationRole role)
    {
        // Adding a role that is already linked by id does nothing, so repeated calls leave a
        // single link.
        if (ApplicationRoleApplicationUser.Any(r => r.ApplicationRoleId == role.Id))
            return;

        ApplicationRoleApplicationUser.Add(new ApplicationRoleApplicationUser { ApplicationRole = role });
    }

    public string? GetLastElementValueByHrElementId(Guid companyId, int? elementId, int? parentElementId = null)
    {
        // With neither id given there is nothing to look up.
        if (!elementId.HasValue && !parentElementId.HasValue) return null;

        // Takes the first component entry whose model id equals elementId.
        var hrComponentUser = HrComponentContactUsers.FirstOrDefault(c => c.HrComponentModelId == elementId);

        // Without a parent id, only top-level values are considered; with one, only that parent's
        // children are.
        var values = parentElementId == null
            ? hrComponentUser?.Values.Where(val => !val.ParentId.HasValue)
            : hrComponentUser?.Values.Where(val => val.ParentId == parentElementId);

        // A value with no end date is ranked as ending at DateTime.MaxValue, so an open-ended
        // value beats any dated one. Otherwise the latest end date wins.
        var value = values?.OrderByDescending(v => v.EndDate ?? DateTime.MaxValue).FirstOrDefault();

        if (value == null) return null;

        // A dictionary-backed value returns the dictionary entry's text; a free value returns its
        // own text.
        return !value.HrComponentDictionaryValueId.HasValue
            ? value.Value
            : value.HrComponentDictionaryValue?.Value;
    }

    /// <summary>
    /// The department is the first group in the company where the user is a worker, set either
    /// manually or from ERP. The result is null when there is no such group.
    /// </summary>
    public string? GetDepartment(Guid companyId) =>
        Groups.FirstOrDefault(c => c.Group is not null && c.Group.CompanyId == companyId &&
                                   (c.Worker || c.WorkerErp))
            ?.Group.Name;

    /// <summary>
    /// Makes the same choice as GetDepartment but returns the group id instead of the name.
    /// </summary>
    public int? GetDepartmentId(Guid companyId) =>
        Groups.FirstOrDefault(c => c.Group is not null && c.Group.CompanyId == companyId &&
                                   (c.Worker || c.WorkerErp))
            ?.GroupId;

    /// <summary>
    /// Appends to allUserPermissions rather than returning a list, and reads only the collections
    /// passed in, not this user's own.
    /// </summary>
    public void PopulatePerms(ICollection<ApplicationRoleApplicationUser> applicationRoleApplicationUser,
        ICollection<AdditionalUserPermission> additionalRoles, bool isReplacesUser, Guid companyId,
        List<ApplicationRolePermission> allUserPermissions)
    {
        if (!isReplacesUser)
        {
            // Every permission of every role in the company is appended, so two roles that share a
            // permission add it twice.
            applicationRoleApplicationUser.Where(c => c.ApplicationRole.CompanyId == companyId)
                .ToList()
                .ForEach(c => allUserPermissions.AddRange(c.ApplicationRole.ApplicationRolePermission));

            var additionalRolesForDeputyAkaKsiegowa = additionalRoles.Where(c => c.CompanyId == companyId);

            // An additional role is added only if no permission collected so far has the same
            // IdentityRoleId. Each one is wrapped in a new permission object.
            foreach (var perm in additionalRolesForDeputyAkaKsiegowa)
                if (allUserPermissions.All(c => c.IdentityRoleId != perm.IdentityRoleId))
                    allUserPermissions.Add(new ApplicationRolePermission
                    {
                        IdentityRole = perm.IdentityRole,
                        IdentityRoleId = perm.IdentityRoleId
                    });
        }
        else
        {
            // For someone acting as a deputy, only roles marked CanCopyToDeputy contribute, and
            // additional roles are ignored.
            applicationRoleApplicationUser.Where(c =>
                    c.ApplicationRole.CompanyId == companyId && c.ApplicationRole.CanCopyToDeputy)
                .ToList()
                .ForEach(c => allUserPermissions.AddRange(c.ApplicationRole.ApplicationRolePermission));
        }
    }

    public string? GetManagerId(Guid companyId) => GetCompanyRef(companyId)?.ManagerId;

    public string? GetEmail(Guid companyId) => GetCompanyRef(companyId)?.Email;

    /// <summary>
    /// Takes the first link for the company; GetManagerId and GetEmail therefore return null when
    /// no link exists.
    /// </summary>
    public ApplicationUserCompany? GetCompanyRef(Guid companyId) =>
        ApplicationUserCompany.FirstOrDefault(c => c.CompanyId == companyId);

    /// <summary>
    /// A null companyId returns roles from every company.
    /// </summary>
    public IEnumerable<ApplicationRole> GetRoles(Guid? companyId = null) =>
        ApplicationRoleApplicationUser.Select(x => x.ApplicationRole)
            .Where(x => x.CompanyId == companyId || !companyId.HasValue);

    public DateTime? ContractBeginAt { get; set; }
    public DateTime? ContractEndAt { get; set; }
    public string? ImagePath { get; set; }
    public string? MobilePhoneNumber { get; set; }
    public string? SupervisorIdentityUserId { get; set; }
    public bool IsPosition { get; set; }

    /// <summary>
    /// Trim removes the joining space when either name is missing, so a user with neither name gets
    /// an empty string.
    /// </summary>
    public string GetNameLastName() => $"{FirstName} {LastName}".Trim();

    /// <summary>
    /// A new password: the user's PESEL, a new Guid, or a random standard one.
    /// </summary>
    public string GeneratePassword(PasswordGenerationType type) => type switch
    {
        PasswordGenerationType.Pesel => Pesel,
        PasswordGenerationType.Guid => System.Guid.NewGuid().ToString(),
        _ => Convert.ToBase64String(System.Security.Cryptography.RandomNumberGenerator.GetBytes(12))
    };

    /// <summary>
    /// A password is refused when it contains any of the user's personal data (IPasswordValidation);
    /// the names of the fields it contains are given back.
    /// </summary>
    public bool PasswordIsValid(string password, out List<string> validationCollisions)
    {
        // The out list is always created, so callers get an empty list on success rather than
        // null.
        validationCollisions = new List<string>();
        // Only these five fields are checked. Each pair keeps the property name that is reported
        // back on a match.
        var data = new (string Name, string? Value)[]
        {
            (nameof(FirstName), FirstName), (nameof(LastName), LastName), (nameof(Email), Email),
            (nameof(PhoneNumber), PhoneNumber), (nameof(Pesel), Pesel)
        };
        // Blank fields are skipped, because every password contains an empty string. The check is
        // a case-insensitive substring test. Example: with PhoneNumber "123456", the password
        // "Ab123456!" adds PhoneNumber and the method returns false. A null password matches
        // nothing.
        foreach (var (name, value) in data)
            if (!string.IsNullOrWhiteSpace(value) && password?.Contains(value, StringComparison.OrdinalIgnoreCase) == true)
                validationCollisions.Add(name);
        return validationCollisions.Count == 0;
    }
}
