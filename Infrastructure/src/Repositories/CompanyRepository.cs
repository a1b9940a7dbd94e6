/*
 * Gathers company-level reads and writes around the application context. The structure and contact
 * module is built by GetInfoStructureAndContacModule from the company row and the HR component
 * repository, and two other methods put it in the cache. First passwords go through
 * SetNewPassword, which resets the password through Identity's token flow and queues a password
 * notification. Synchronization creates or updates users through Apply and SetNewPassword, then
 * hands groups to SynchronizeGroups, saves, refreshes the user and group caches and notifies the
 * hub. Some methods save on their own, while UploadLicense and AddAsync leave saving to the
 * caller.
 */
using Microsoft.Extensions.DependencyInjection;
using Application.Abstractions;
using Application.CaApplication.Companies;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Container;
using Application.Core.Helpers.Exceptions;
using Application.Core.Repositories.Group;
using Application.Signalr;
using System.Net.Http.Json;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Repositories;

/// <summary>
/// Company data: licences, the worker role, first passwords, the structure and contact module and
/// the synchronization of users and groups handed in by an outside system.
/// </summary>
internal sealed class CompanyRepository : ICompanyRepository
{
    /// <summary>
    /// Compared with a role's Shortcut to find the company's worker role.
    /// </summary>
    private const string WorkerRoleShortcut = "pracownik";
    /// <summary>
    /// The shortcut of the company that GetAdministration returns.
    /// </summary>
    private const string AdministrationShortcut = "Administracja";

    private readonly IAppDbContext _context;
    private readonly ICache _cache;
    // Resolved when used: the HR component repository itself takes this repository.
    private readonly IServiceProvider _services;
    /// <summary>
    /// Declared as a property, so each use resolves the service again and nothing is resolved when
    /// this repository is constructed.
    /// </summary>
    private IHrComponentRepository _hrComponentRepository => _services.GetRequiredService<IHrComponentRepository>();
    private readonly ISecurityRepository _securityRepository;
    private readonly UserManager<ApplicationUser> _userManager;
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly IConfiguration _configuration;
    private readonly ILogger<CompanyRepository> _logger;

    public CompanyRepository(IAppDbContext context, ICache cache, IServiceProvider services,
        ISecurityRepository securityRepository, UserManager<ApplicationUser> userManager, IHttpClientFactory httpClientFactory,
        IConfiguration configuration, ILogger<CompanyRepository> logger)
    {
        _context = context;
        _cache = cache;
        _services = services;
        _securityRepository = securityRepository;
        _userManager = userManager;
        _httpClientFactory = httpClientFactory;
        _configuration = configuration;
        _logger = logger;
    }

    /// <summary>
    /// Sets LastSynchronization to null on every contact of the company's HR components. It runs as
    /// one UPDATE statement straight in the database, without loading the rows and without waiting
    /// for SaveChanges.
    /// </summary>
    public Task ClearHrComponentsSynchronizationDate(Guid companyId)
        => _context.HrComponentContact
            .Where(c => c.HrComponentModel.CompanyId == companyId)
            .ExecuteUpdateAsync(s => s.SetProperty(c => c.LastSynchronization, (DateTime?)null));

    /// <summary>
    /// The file becomes the company's only active licence; it is read through LicenseHelper, so a
    /// file that does not read as a licence throws UploadLicenceException and nothing is stored.
    /// The caller saves.
    /// </summary>
    public async Task UploadLicense(IFormFile file, Guid companyId, string userId)
    {
        // The whole file is read as text, and that same text is both validated and stored as the
        // licence.
        using var reader = new StreamReader(file.OpenReadStream());
        var content = await reader.ReadToEndAsync();
        try
        {
            // Only the check matters here; the decoded licence is discarded.
            LicenseHelper.DecryptAndDeserialize(content);
        }
        catch (LicenseException e)
        {
            throw new UploadLicenceException(e.Message);
        }

        // FirstAsync throws when the company does not exist. The licences are included so that the
        // existing ones can be deactivated before the new one is added.
        var company = await _context.Companies.Include(c => c.Licenses).FirstAsync(c => c.Id == companyId);
        foreach (var license in company.Licenses)
            license.IsActive = false;

        company.Licenses.Add(new License
        {
            CompanyId = companyId,
            ApplicationUserId = userId,
            File = content,
            IsActive = true
        });
        // The uploaded file's name is recorded on the company.
        company.LicenseFileName = file.FileName;
    }

    /// <summary>
    /// Returns null when the company has no role with the worker shortcut.
    /// </summary>
    public Task<ApplicationRole> GetWorkerRole(Guid companyId)
        => _context.ApplicationRoles.FirstOrDefaultAsync(r => r.CompanyId == companyId && r.Shortcut == WorkerRoleShortcut);

    public async Task AddAsync(Company company)
        => await _context.Companies.AddAsync(company);

    /// <summary>
    /// new Guid throws FormatException on an id that is not a GUID. The query is tracked, so
    /// changes to the returned company are stored by the next SaveChanges. Without relations, only
    /// the company row is loaded.
    /// </summary>
    public Task<Company> FindByIdAsync(string id, bool includeRelations = true)
    {
        var companyId = new Guid(id);
        var query = _context.Companies.AsQueryable();
        if (includeRelations)
            query = query.Include(c => c.ApplicationUserCompany).Include(c => c.Licenses).Include(c => c.Addresses);
        return query.FirstOrDefaultAsync(c => c.Id == companyId);
    }

    /// <summary>
    /// Untracked and ordered by name.
    /// </summary>
    public Task<Company[]> GetAllAsync()
        => _context.Companies.AsNoTracking().OrderBy(c => c.Name).ToArrayAsync();

    public Task<Company> GetAdministration()
        => _context.Companies.FirstOrDefaultAsync(c => c.Shortcut == AdministrationShortcut);

    /// <summary>
    /// Built from the database: the contact groups with their elements, the company's components
    /// and its contact settings.
    /// </summary>
    public async Task<InfoStructureAndContacModule> GetInfoStructureAndContacModule(string companyId)
    {
        var id = new Guid(companyId);
        // Only the three contact settings are projected. FirstAsync throws on a missing company
        // before the HR repository is asked for anything.
        var company = await _context.Companies.AsNoTracking()
            .Where(c => c.Id == id)
            .Select(c => new { c.ContactShowPhoto, c.ContactHrElementsCaptionFromPrint, c.ContactHrElementsByGroup })
            .FirstAsync();

        // Groups and components are awaited one after the other on the HR component repository.
        return new InfoStructureAndContacModule
        {
            HrComponentGroups = (await _hrComponentRepository.GetHrGroups(id)).ToList(),
            HrComponents = (await _hrComponentRepository.GetAllComponents(id, false)).ToList(),
            ContactShowPhoto = company.ContactShowPhoto,
            ContactHrElementsCaptionFromPrint = company.ContactHrElementsCaptionFromPrint,
            ContactHrElementsByGroup = company.ContactHrElementsByGroup
        };
    }

    /// <summary>
    /// The cached module; built and cached when the cache holds none for the company.
    /// </summary>
    public async Task<InfoStructureAndContacModule> LoadInfoStructureAndContacModule(string companyId)
    {
        // A null from the cache counts as a miss. A built module is cached under the string
        // company id, so later calls skip the database.
        var module = _cache.GetStructureAndContactModule(companyId);
        if (module is not null)
            return module;

        module = await GetInfoStructureAndContacModule(companyId);
        _cache.FillStructureAndContactModule(companyId, module);
        return module;
    }

    /// <summary>
    /// Rebuilds the module from the database and overwrites the cache entry, whether or not one
    /// existed.
    /// </summary>
    public async Task ReloadStructureAndContactModuleCache(string companyId)
        => _cache.FillStructureAndContactModule(companyId, await GetInfoStructureAndContacModule(companyId));

    /// <summary>
    /// Gives each user a new random password, to be mailed as a first password. Returns false as
    /// soon as a user is not found in the company or Identity refuses the password.
    /// </summary>
    public async Task<bool> RegenerateFirstPassword(List<string> userIds, Guid companyId)
    {
        // A missing config, or a configured length under 8, gives 8. Example: a length of 6 gives
        // 8, and a length of 12 gives 12.
        var passwordConfig = await _securityRepository.GetPasswordConfigAsync(companyId);
        var length = Math.Max(passwordConfig?.LengthOfPassword ?? 0, 8);

        foreach (var userId in userIds)
        {
            // The user must belong to the company. Password histories are loaded so that
            // SetNewPassword can add to them.
            var user = await _context.Users
                .Include(u => u.ApplicationUserCompany)
                .Include(u => u.PasswordHistories)
                .FirstOrDefaultAsync(u => u.Id == userId && u.ApplicationUserCompany.Any(c => c.CompanyId == companyId));
            // The new first password replaces the ones not yet sent, so the invitation carries it.
            await _context.ApplicationUserPasswordNotifications.Where(n => n.ApplicationUserId == userId && !n.Deleted).ForEachAsync(n => n.Deleted = true);
            // On false the method returns before its SaveChangesAsync, and the users after this
            // one are not processed.
            if (user is null || !await SetNewPassword(user, companyId, length, NotificationType.AccountCreated))
                return false;
        }

        // One save stores the notifications, password histories and deleted flags for all the
        // users.
        await _context.SaveChangesAsync();
        return true;
    }

    /// <summary>
    /// Users are matched by their foreign id in the company and created when missing (with a
    /// generated login, e-mail and first password), updated when their data changed, and given
    /// the roles named for them. Groups are matched by the company's group key, created when
    /// missing, and their members and managers are set from the model. Returns false when
    /// anything fails; nothing is saved then.
    /// </summary>
    public async Task<bool> Synchronization(SynchronizationModel model, Company company, ApplicationUser currentUser, IAppHubService hub)
    {
        var companyId = company.Id;
        try
        {
            // All users are loaded, not only the company's users. A user is matched by a foreign
            // id of this company but may already exist without a link to it, and Apply receives
            // this list when generating names.
            var users = await _context.Users
                .Include(u => u.ApplicationUserCompany)
                .Include(u => u.ForeignIds)
                .Include(u => u.ApplicationRoleApplicationUser)
                .Include(u => u.PasswordHistories)
                .ToListAsync();
            var roles = await _context.ApplicationRoles.Where(r => r.CompanyId == companyId).ToListAsync();
            var passwordConfig = await _securityRepository.GetPasswordConfigAsync(companyId);
            // Uses the same length rule as RegenerateFirstPassword: at least 8 characters.
            var passwordLength = Math.Max(passwordConfig?.LengthOfPassword ?? 0, 8);

            // Maps each synchronized foreign id to its user. SynchronizeGroups resolves members,
            // managers and deputies through it, and the cache update reads its users. A foreign id
            // listed twice keeps the user from its last occurrence.
            var byForeignId = new Dictionary<int, ApplicationUser>();
            var changedUsers = new List<ApplicationUser>();
            foreach (var syncUser in model.Users)
            {
                // A user is matched only through a foreign id registered for this company.
                var user = users.FirstOrDefault(u => u.ForeignIds.Any(f => f.CompanyId == companyId && f.ForeignId == syncUser.ForeignId));
                var userCompany = user?.ApplicationUserCompany.FirstOrDefault(c => c.CompanyId == companyId);
                if (user is null)
                {
                    // A new user gets a fresh GUID id, and its foreign id and company link point
                    // at that id before CreateAsync runs.
                    user = new ApplicationUser { Id = Guid.NewGuid().ToString() };
                    user.ForeignIds.Add(new UserForeignId { CompanyId = companyId, ForeignId = syncUser.ForeignId, ApplicationUserId = user.Id });
                    userCompany = new ApplicationUserCompany { CompanyId = companyId, ApplicationUserId = user.Id };
                    user.ApplicationUserCompany.Add(userCompany);
                    Apply(syncUser, user, userCompany, company, users);
                    // The Identity user name is the id; the generated name is stored on the
                    // company link by Apply.
                    user.UserName = user.Id;
                    var created = await _userManager.CreateAsync(user);
                    if (!created.Succeeded)
                        throw new InvalidOperationException(string.Join(", ", created.Errors.Select(e => e.Description)));
                    // Added to the list, so that Apply sees this user when it runs for later
                    // users.
                    users.Add(user);
                    await SetNewPassword(user, companyId, passwordLength, NotificationType.AccountCreated);
                    changedUsers.Add(user);
                }
                else if (userCompany is null || !syncUser.Equals(user, userCompany))
                {
                    if (userCompany is null)
                    {
                        userCompany = new ApplicationUserCompany { CompanyId = companyId, ApplicationUserId = user.Id };
                        user.ApplicationUserCompany.Add(userCompany);
                    }

                    Apply(syncUser, user, userCompany, company, users);
                    changedUsers.Add(user);
                }

                // Roles are matched by name or shortcut, ignoring case. Unknown names are skipped,
                // roles the user already holds are not added twice, and no role is ever removed
                // here.
                foreach (var roleName in syncUser.Roles)
                {
                    var role = roles.FirstOrDefault(r => string.Equals(r.Name, roleName, StringComparison.OrdinalIgnoreCase)
                                                         || string.Equals(r.Shortcut, roleName, StringComparison.OrdinalIgnoreCase));
                    if (role is not null && user.ApplicationRoleApplicationUser.All(r => r.ApplicationRoleId != role.Id))
                        user.ApplicationRoleApplicationUser.Add(new ApplicationRoleApplicationUser { ApplicationRoleId = role.Id, ApplicationUserId = user.Id });
                }

                byForeignId[syncUser.ForeignId] = user;
            }

            // Groups come after users because their members are resolved through byForeignId.
            await SynchronizeGroups(model.Groups, companyId, byForeignId);
            // Writes whatever is still pending, including the group parents that SynchronizeGroups
            // sets after its own save.
            await _context.SaveChangesAsync();
            // The program reads users and groups from the caches: the synchronized ones go there as saved.
            _cache.UpdateUsers(await _services.GetRequiredService<IApplicationUserRepository>().GetAllAsync(companyId, byForeignId.Values.Select(u => u.Id).ToList(), asNoTracking: true));
            await _services.GetRequiredService<IGroupManager>().Load();

            // Only created or changed users are pushed to the company's clients, together with a
            // freshly built structure and contact module.
            if (changedUsers.Count > 0)
                await hub.UserUpdate(changedUsers, companyId.ToString(), await GetInfoStructureAndContacModule(companyId.ToString()));

            _logger.LogInformation("Synchronization of company {CompanyId} by {UserId}: {Users} users, {Groups} groups",
                companyId, currentUser?.Id, model.Users.Count, model.Groups.Count);
            return true;
        }
        catch (Exception e)
        {
            // Any failure ends here, including Identity refusing a new user; it is logged and
            // reported as false.
            _logger.LogError(e, "Synchronization of company {CompanyId} failed", companyId);
            return false;
        }
    }

    /// <summary>
    /// Asks the eBOK licence service (setting EBokApiPath) for the licence named by param, a
    /// company id. An enabled answer becomes the company's active licence; a refusal changes
    /// nothing; no answer gives a null flag.
    /// </summary>
    public async Task<(string Value, bool? HasLicense)> UpdateLicenseEBok(string param)
    {
        EBokLicenseBody answer;
        try
        {
            // The URL is the configured base path, without a trailing slash, followed by /license.
            // The JSON body carries param as Param.
            var response = await _httpClientFactory.CreateClient()
                .PostAsJsonAsync($"{_configuration["EBokApiPath"]?.TrimEnd('/')}/license", new { Param = param });
            // A non-success status is reported as a refusal, with the flag false.
            if (!response.IsSuccessStatusCode)
                return ("The licence service refused the licence.", false);
            answer = await response.Content.ReadFromJsonAsync<EBokLicenseBody>();
        }
        catch (HttpRequestException e)
        {
            // Only HttpRequestException is caught; it returns the exception message with a null
            // flag.
            return (e.Message, null);
        }

        // A null body, a disabled answer, an empty licence or a param that is not a GUID all give
        // false, and the company is not read.
        if (answer is null || !answer.Enabled || string.IsNullOrEmpty(answer.Licence) || !Guid.TryParse(param, out var companyId))
            return ("The licence service refused the licence.", false);

        var company = await _context.Companies.Include(c => c.Licenses).FirstOrDefaultAsync(c => c.Id == companyId);
        // A valid id with no matching company gives a null flag.
        if (company is null)
            return ("Company not found.", null);

        // The licence is decoded before any licence is changed, as in UploadLicense, and the
        // decoded value is not kept.
        LicenseHelper.DecryptAndDeserialize(answer.Licence);
        foreach (var license in company.Licenses)
            license.IsActive = false;
        company.Licenses.Add(new License { CompanyId = companyId, File = answer.Licence, IsActive = true });
        // Unlike UploadLicense, this method saves on its own.
        await _context.SaveChangesAsync();
        return ($"Licence valid until {answer.LicenseEndDate:yyyy-MM-dd}.", true);
    }

    /// <summary>
    /// Projects the company's colour for each work-time type within the query itself.
    /// </summary>
    public Task<CompanyRcpColorDto[]> GetCompanyRcpColors(Guid companyId)
        => _context.CompanyRcpColors
            .Where(c => c.CompanyId == companyId)
            .Select(c => new CompanyRcpColorDto { WorkTimeType = c.Type, Color = c.Color })
            .ToArrayAsync();

    /// <summary>
    /// Example: first name A and last name B give the display name "B A". The user name and e-mail
    /// come from the company's login and e-mail settings through the source's generators, which
    /// receive all loaded users and the user's own id. An e-mail already set on the account is
    /// kept.
    /// </summary>
    private static void Apply(SynchronizationUser source, ApplicationUser user, ApplicationUserCompany userCompany, Company company, List<ApplicationUser> users)
    {
        user.FirstName = source.FirstName;
        user.LastName = source.LastName;
        user.DisplayName = $"{user.LastName} {user.FirstName}";
        user.Pesel = source.Pesel;
        user.BirthDate = source.BirthDate;
        userCompany.UserName = source.GenerateUserName(company.LoginConfig, company.LoginPrefix, company.LoginSufix, users, user.Id);
        userCompany.Email = source.GenerateEmail(company.EmailConfig, company.Domain);
        // As for a user created by hand, the account's own e-mail is the one it was created with.
        user.Email ??= userCompany.Email;
        userCompany.PhoneNumber = source.Phone;
        // Blocked in the source disables the user only on this company's link.
        userCompany.Disabled = source.Blocked;
    }

    /// <summary>
    /// Resets the password through Identity's reset-token flow, so no current password is needed.
    /// On success it queues the plain password in a notification of the given type, records the new
    /// hash in the history and flags the account as reset. If the password is refused, it returns
    /// false before recording anything. Nothing is saved here.
    /// </summary>
    private async Task<bool> SetNewPassword(ApplicationUser user, Guid companyId, int length, NotificationType notificationType)
    {
        // Every caller in this class passes a length of at least 8.
        var password = Constants.RandomString(length);
        var token = await _userManager.GeneratePasswordResetTokenAsync(user);
        var result = await _userManager.ResetPasswordAsync(user, token, password);
        if (!result.Succeeded)
            return false;

        var notification = ApplicationUserPasswordNotification.Create(user.Id, companyId, password);
        notification.NotificationType = notificationType;
        await _context.ApplicationUserPasswordNotifications.AddAsync(notification);
        user.PasswordHistories.Add(new PasswordHistory { Hash = _userManager.PasswordHasher.HashPassword(user, password) });
        user.PasswordWasReset = true;
        return true;
    }

    private async Task SynchronizeGroups(List<SynchronizationGroup> source, Guid companyId, Dictionary<int, ApplicationUser> byForeignId)
    {
        // With no groups, the method returns before its save and leaves saving to the caller.
        if (source.Count == 0)
            return;

        // If any group has a non-blank ForeignIdGuid, all groups are keyed as strings; otherwise
        // all are keyed as integers. Example: of three groups, one with ForeignIdGuid set switches
        // all three to String.
        var valueType = source.Any(g => !string.IsNullOrWhiteSpace(g.ForeignIdGuid))
            ? SynchronizationOptionsValueType.String
            : SynchronizationOptionsValueType.Int;
        // Existing groups are loaded with their memberships so that members can be matched and
        // updated.
        var groups = await _context.Groups.Include(g => g.Users).Where(g => g.CompanyId == companyId).ToListAsync();

        foreach (var syncGroup in source)
        {
            var key = syncGroup.GetForeignKey(valueType);
            // A group with no key for the chosen type is skipped here and also in the parent pass
            // below.
            if (key is null)
                continue;

            var group = groups.FirstOrDefault(g => g.KeyEquals(valueType, key));
            if (group is null)
            {
                // The new group is added to the list, so later entries can find it through
                // KeyEquals once UpdateGroupKeys has set its keys.
                group = new Group { CompanyId = companyId, Name = syncGroup.ImportName };
                await _context.Groups.AddAsync(group);
                groups.Add(group);
            }

            group.UpdateGroupKeys(valueType, syncGroup);
            group.ImportName = syncGroup.ImportName;

            foreach (var member in syncGroup.Users)
            {
                // Members whose foreign id is not among this synchronization's users are skipped.
                if (!byForeignId.TryGetValue(member.ForeignId, out var user))
                    continue;

                // A user already in the group keeps its membership row, which is updated in place.
                // Memberships missing from the source are not removed.
                var membership = group.Users.FirstOrDefault(u => u.ApplicationUserId == user.Id);
                if (membership is null)
                {
                    membership = new ApplicationUserGroup { ApplicationUserId = user.Id, Group = group };
                    group.Users.Add(membership);
                }

                // The ERP fields are overwritten on every run, even when the manager or deputy id
                // does not resolve to a user.
                membership.WorkerErp = member.IsEmployee;
                membership.ManagerErp = member.IsManager;
                membership.UserErpId = member.ForeignId;
                membership.ManagerErpId = member.ManagerForeignId;
                membership.DeputyErpId = member.DeputyForeignId;
                if (member.ManagerForeignId is { } managerId && byForeignId.TryGetValue(managerId, out var manager))
                {
                    // A manager assigned by hand on the membership is kept, while the ERP manager
                    // id above is still updated.
                    if (!membership.ManagerAssignedManually)
                        membership.ManagerId = manager.Id;
                    // The user structure reads the user's own manager in the company, unless one was assigned by hand.
                    if (user.ApplicationUserCompany.First(c => c.CompanyId == companyId) is { ManagerAssignedManually: false } userCompany)
                        userCompany.ManagerId = manager.Id;
                }
                // The deputy is resolved through the same map, and a deputy id that does not
                // resolve leaves DeputyId unchanged.
                if (member.DeputyForeignId is { } deputyId && byForeignId.TryGetValue(deputyId, out var deputy))
                    membership.DeputyId = deputy.Id;
            }
        }

        // A group's parent is its id, which new groups have once saved.
        await _context.SaveChangesAsync();
        // A second pass over the keyed groups looks up each group's parent key among the loaded
        // and new groups. The parent becomes null when the key is missing or matches no group.
        foreach (var syncGroup in source.Where(g => g.GetForeignKey(valueType) is not null))
        {
            var parentKey = syncGroup.GetParentForeignKey();
            // First cannot fail here, because the first pass found or created every keyed group.
            groups.First(g => g.KeyEquals(valueType, syncGroup.GetForeignKey(valueType)!)).ParentGroupId =
                parentKey is null ? null : groups.FirstOrDefault(g => g.KeyEquals(SynchronizationOptionsValueType.Int, parentKey))?.Id;
        }
    }
}
