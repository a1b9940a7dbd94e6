/*
 * Manages a company's setup wizard: each public method loads a wizard by id (or goes straight to
 * its company), reads or changes the company's SMTP, license, security, role, HR and payroll
 * setup, and usually marks the matching wizard step before saving through the shared database
 * context. Private helpers create default roles, categories and contact groups, and most of them
 * leave saving to their caller. CompleteWizard closes the flow: it activates the company, saves,
 * refreshes the user cache, starts the synchronization job and generates calendar defaults.
 * Synchronization state lives in jobs held by the job manager and is keyed by wizard id.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Models;
using Application.Core.Repositories.File;
using Application.Core.Repositories.Job;
using Application.Core.Solid.WizardEntities;
using Application.DomainExtensions;
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.ApplicationModel;
using Domain.Enums;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using System.Threading.Tasks;
using User = Domain.ApplicationUser;
using Microsoft.AspNetCore.Mvc;

namespace Infrastructure.Managers
{
    internal sealed partial class WizardManager : IWizardManager
    {
        private readonly IAppDbContext appDbContext;
        private readonly IMapper mapper;
        private readonly ICompanyRepository cmpRep;
        private readonly ISecurityRepository securityRepository;
        private readonly IJobManager jobManager;
        private readonly IUserRepository userRepository;
        private readonly ILogRepository _logRepository;
        private readonly IApplicationUserRepository applicationUserRepository;
        private readonly RoleManager<IdentityRole> roleManager;
        private readonly IApplicationRoleRepository applicationRoleRepository;
        private readonly ICache userCache;
        private readonly IUnitOfWork _unitOfWork;
        private readonly ICalendarRepository calendarRepository;
        private readonly ICloudRepository cloudRepository;
        /// <summary>
        /// Holds the options value read once in the constructor, so later changes to the bound
        /// options do not reach this instance.
        /// </summary>
        private readonly ErpSystemSettings _erpSystemSettings;

        // The other parts of this class read the same services under these names.
        private IAppDbContext cre => appDbContext;
        private IAppDbContext _cre => appDbContext;
        private IAppDbContext _context => appDbContext;
        private IAppDbContext _contextRead => appDbContext;
        private IAppDbContext _dbContext => appDbContext;
        private IMapper crf => mapper;
        private IMapper _mapper => mapper;
        private ISecurityRepository crh => securityRepository;
        private RoleManager<IdentityRole> crm => roleManager;
        private IUnitOfWork crp => _unitOfWork;
        private ICompanyRepository _cacheInvalidator => cmpRep;
        private ILogRepository _logManager => _logRepository;
        private ICache _usersManager => userCache;
        
        public WizardManager(
            IAppDbContext context, 
            IMapper mapper, 
            ICompanyRepository companyRepository, 
            ISecurityRepository securityRepository, 
            IJobManager jobManager, 
            IUserRepository userRepository, 
            ILogRepository logRepository, 
            IApplicationUserRepository applicationUserRepository, 
            RoleManager<IdentityRole> roleManager, 
            IApplicationRoleRepository applicationRoleRepository, 
            ICache userCache,
            IUnitOfWork unitOfWork,
            ICalendarRepository calendarRepository,
            ICloudRepository cloudRepository,
            IOptions<ErpSystemSettings> erpSystemSettings
            )
        {
            appDbContext = context;
            this.mapper = mapper;
            cmpRep = companyRepository;
            this.securityRepository = securityRepository;
            this.jobManager = jobManager;
            this.userRepository = userRepository;
            _logRepository = logRepository;
            this.applicationUserRepository = applicationUserRepository;
            this.roleManager = roleManager;
            this.applicationRoleRepository = applicationRoleRepository;
            this.userCache = userCache;
            _unitOfWork = unitOfWork;
            this.calendarRepository = calendarRepository;
            this.cloudRepository = cloudRepository;
            // Reads IOptions.Value here, so the settings are captured for the whole lifetime of
            // the manager.
            _erpSystemSettings = erpSystemSettings.Value;
        }

        /// <summary>
        /// Public entry that passes the wizard and manager ids straight on to GetUsersByCompany.
        /// </summary>
        public async Task<List<WizardStructureGroupUserDto>> GetWorkersToAssignManager(int wizardId, string managerId)
            => await GetUsersByCompany(wizardId, managerId);

        public async Task<List<WizardStructureGroupUserDto>> GetWorkersWhoCanJoinGroup(int wizardId)
        {
            // Loads the company's users with their role links and roles in one query, so the
            // filtering below runs in memory on the loaded graph.
            var wizard = await appDbContext.Wizards.Include(w => w.Company)
                    .ThenInclude(c => c.ApplicationUserCompany)
                    .ThenInclude(u => u.ApplicationUser)
                    .ThenInclude(u => u.ApplicationRoleApplicationUser)
                    .ThenInclude(ur => ur.ApplicationRole)
                    .FirstOrDefaultAsync(w => w.Id == wizardId);

            ThrowIfWizardIsNull(wizard);

            // Single throws unless the company has exactly one Employee template role. A company
            // whose default roles were never created therefore fails here instead of returning an
            // empty list.
            var employeeRoleId = appDbContext.ApplicationRoles.Single(r => r.CompanyId == wizard.CompanyId 
                && r.Name == Application.Core.Solid.WizardEntities.TemplateRoles.Employee).Id;

            // Keeps users holding the Employee role and lists only their roles from this company.
            // For example, a user with Employee and Manager here and one role in another company
            // gets two names. Results are sorted by "First Last".
            return wizard!.Company.ApplicationUserCompany
                .Where(u => u.ApplicationUser.ApplicationRoleApplicationUser.Any(ur => ur.ApplicationRoleId == employeeRoleId))
                .Select(u => new WizardStructureGroupUserDto
                {
                    Id = u.ApplicationUserId,
                    FirstLastName = $"{u.ApplicationUser.FirstName} {u.ApplicationUser.LastName}",
                    RoleNames = u.ApplicationUser.ApplicationRoleApplicationUser
                        .Where(r => r.ApplicationRole.CompanyId == wizard.CompanyId)
                        .Select(r => r.ApplicationRole.Name).ToArray()
                })
                .OrderBy(su => su.FirstLastName)
                .ToList();
        }

        public async Task<IEnumerable<GroupedTemplateDto>> GetHrComponentTemplates(int wizardId)
            => await GetHrTemplates(wizardId);

        public async Task<IEnumerable<GroupedTemplateDto>> GetApplicationTemplates(int wizardId)
            => await GetWizardApplicationsTemplate(wizardId);

        public async Task SynchronizationCompleted(int wizardId)
        {
            // FindAsync returns a tracked wizard or null, so the step change below is saved by the
            // following SaveChangesAsync.
            Wizard? wizard = await appDbContext.Wizards.FindAsync(wizardId);
            ThrowIfWizardIsNull(wizard);

            wizard.Updated(WizardStep.Step6Synchronization);

            await appDbContext.SaveChangesAsync();
        }

        public async Task<WizardSynchronizationDto> GetSynchronizationStatus(int wizardId)
        {
            // Any existing sync job counts as required, whatever its state; BackgroundJobId stays
            // null when there is none.
            var job = await jobManager.GetSyncJob(wizardId);
            return new WizardSynchronizationDto()
            {
                BackgroundJobId = job?.BackgroundJobId,
                IsRequired = job != null,
            };
        }

        /// <summary>
        /// Starts a sync job at most once. A faulted job is deleted and recreated, no job means a
        /// new one, and a job in any other state is left alone.
        /// </summary>
        public async Task StartSynchronization(int wizardId)
        {
            var job = await jobManager.GetSyncJob(wizardId);
            if (job is not null && job.State == JobStates.Faulted)
            {
                jobManager.DeleteSyncJob(wizardId);
                await jobManager.WizardSyncJob(wizardId);
            }

            if (job is null)
                await jobManager.WizardSyncJob(wizardId);
        }

        /// <summary>
        /// Shared guard for every wizard lookup; callers still use the null-forgiving operator
        /// afterwards.
        /// </summary>
        private void ThrowIfWizardIsNull(Wizard wizard)
        {
            if (wizard is null)
                throw new WizardNotFoundException();
        }

        public async Task UploadLicense(int wizardId, IFormFile file, string userId)
        {
            Wizard? wizard = await appDbContext.Wizards.FindAsync(wizardId);
            ThrowIfWizardIsNull(wizard);
            // The license is uploaded before the step is marked, so a failed upload throws and the
            // License step is not recorded.
            await cmpRep.UploadLicense(file, wizard.CompanyId, userId);
            wizard!.Updated(WizardStep.Step2License);
            await appDbContext.SaveChangesAsync();
        }

        public async Task<WizardLicenseDto> GetLicenseData(int id)
            => await GetLicense(id);
        
        /// <summary>
        /// Returns applications that are in this list AND are assigned to HrEventDefinition with erp_id that is in erpIds list
        /// </summary>
        /// <param name="erpIds"></param> erpIds for hrEventDefinition
        /// <returns>List of applications</returns>
        private async Task<Dictionary<int, Domain.Application>> GetApplicationsByErpId(IEnumerable<int> erpIds, Guid companyId)
            => await appDbContext.Applications
                .Include(c => c.AcceptanceQueue)
                .Include(c => c.AcceptanceRolePath)
                .Include(c => c.Category)
                .Include(c => c.HrEventDefinition)
                .Where(a => a.Category!.CompanyId == companyId)
                .Where(a => a.HrEventDefinitionId != null && erpIds.Contains(a.HrEventDefinition!.ErpId))
                .ToDictionaryAsync(x => x.HrEventDefinition!.ErpId, x => x);

        /// <summary>
        /// Id of the company's HR component for the element, or null when there is none.
        /// </summary>
        private async Task<int?> GetHrModelId(Guid companyId, int? elementId)
            => await GetElementId(companyId, elementId);

        /// <summary>
        /// Adds each template role missing for the company, with an upper-cased normalized name.
        /// Existing roles are left untouched, so the method can run repeatedly, and all additions
        /// are saved together at the end.
        /// </summary>
        private async Task CreateDefaultRolesIfNotExists(Guid companyId)
        {
            foreach (var role in Application.Core.Solid.WizardEntities.TemplateRoles.GetAllRoles())
            {
                var foundRole = await appDbContext.ApplicationRoles.FirstOrDefaultAsync(r => r.Name == role && r.CompanyId == companyId);

                if (foundRole is null)
                    await appDbContext.ApplicationRoles.AddAsync(new() { CompanyId = companyId, Name = role, IsActive = true, NormalizedName = role.ToUpper() });
            }

            await appDbContext.SaveChangesAsync();
        }

        /// <summary>
        /// Returns only the id and name of the company's roles; UpdateComponent matches roles by
        /// these names.
        /// </summary>
        private async Task<List<ApplicationRoleDto>> GetRoles(Guid companyId)
            => await appDbContext.ApplicationRoles.Where(c => c.CompanyId == companyId).Select(c => new ApplicationRoleDto() { Id = c.Id, Name = c.Name }).ToListAsync();

        /// <summary>
        /// Runs only once per company: an already active company returns at once. Otherwise it sets
        /// the flag, then gives the global admin and importer users the company's admin and
        /// importer roles and adds both users to the company.
        /// </summary>
        private async Task PrepareCompanyToUse(Company company)
        {
            if (company.IsActive)
                return;

            company.IsActive = true;
            var admin = await applicationUserRepository.FindByLoginAsync("admin");
            var importer = await applicationUserRepository.FindImportUser();

            // Throws after IsActive has been set, but before CompleteWizard's SaveChangesAsync, so
            // that call saves nothing.
            if (admin is null)
                throw new UserNotFoundException("admin");
            if (importer is null)
                throw new UserNotFoundException("importer");

            var adminRole = await applicationRoleRepository.FindByShortcutAsync("admin", company.Id);
            var importerRole = await applicationRoleRepository.FindByShortcutAsync("importer", company.Id);

            admin.AddRole(adminRole!);
            importer.AddRole(importerRole!);

            company.AddUser(admin);
            company.AddUser(importer);
        }

        /// <summary>
        /// Order matters here: the wizard and company changes are saved before the follow-up calls.
        /// A failure in any later call leaves the wizard completed and the company active.
        /// </summary>
        public async Task<Guid> CompleteWizard(int wizardId)
        {
            var wizard = await appDbContext.Wizards.Include(c => c.Company).FirstOrDefaultAsync(c => c.Id == wizardId);

            ThrowIfWizardIsNull(wizard);
            wizard!.Complete();

            await PrepareCompanyToUse(wizard.Company);

            await appDbContext.SaveChangesAsync();

            // The user cache is replaced with every user of the company read after the save, which
            // includes the admin and importer added above.
            await cloudRepository.CreateDefaultCategories(wizard.CompanyId);
            var users = await applicationUserRepository.GetAllAsync(wizard.CompanyId);
            userCache.UpdateUsers(users);

            await StartSynchronization(wizardId);
            await calendarRepository.GenerateDefaultTableConfiguration(wizard.CompanyId);

            return wizard.CompanyId;
        }

        /// <summary>
        /// Looks the category up by company and name and creates it only when it is missing;
        /// categoryOrder is used only on creation. The new category is only tracked, so the caller
        /// must save it.
        /// </summary>
        private async Task<ApplicationCategory> GetOrCreateCategoryIfNotExists(string categoryName, short categoryOrder, Guid companyId)
        {
            // The lookup queries the database, so a category added here but not yet saved is not
            // found by a second call with the same name.
            var category = await appDbContext.ApplicationCategories.FirstOrDefaultAsync(cat => cat.CompanyId == companyId && cat.Name == categoryName);
            
            if (category == null)
            {
                category = new() {
                    Active = true,
                    Name = categoryName,
                    Order = categoryOrder,
                    CompanyId = companyId,
                };

                await appDbContext.ApplicationCategories.AddAsync(category);
            }

            return category;
        }

        /// <summary>
        /// Returns every contact group of the company, both existing and new. Each new name gets
        /// the next order after the current maximum, and adding new groups to groupsFromDb makes a
        /// repeated name in the input count only once.
        /// </summary>
        private async Task<List<Domain.HrComponentContactGroup>> CreateGroups(List<string> groups, Guid companyId)
        {
            List<Domain.HrComponentContactGroup> groupsFromDb = await appDbContext.HrComponentContactGroups.Where(group => group.CompanyId == companyId)
                .ToListAsync();
            // DefaultIfEmpty keeps Max from throwing when there are no groups. With stored orders
            // 1 and 3, new groups A and B get 4 and 5; with none stored, the first new group gets
            // 1.
            short order = groupsFromDb.Select(dbGroup => dbGroup.Order).DefaultIfEmpty((short)0).Max();
            List<Domain.HrComponentContactGroup> addedGroups = new List<HrComponentContactGroup>();
            foreach (string gr in groups)
            {
                if (!groupsFromDb.Any(dbGroup => gr == dbGroup.Name))
                {
                    order++;
                    Domain.HrComponentContactGroup newGroup = new Domain.HrComponentContactGroup
                    {
                        CompanyId = companyId,
                        Order = order,
                        Name = gr
                    };
                    groupsFromDb.Add(newGroup);
                    addedGroups.Add(newGroup);
                }
            }

            if (addedGroups.Count > 0)
            {
                // Only queued for insert; the caller's SaveChangesAsync writes the groups.
                await appDbContext.HrComponentContactGroups.AddRangeAsync(addedGroups);
            }

            return groupsFromDb;
        }

        public async Task UpdatePayrollData(int wizardId)
        {
            Wizard? wizard = await appDbContext.Wizards.FindAsync(wizardId);
            ThrowIfWizardIsNull(wizard);

            // The payroll copy is saved here, by this method's own SaveChangesAsync.
            await GenerateDefaultPayrollData(wizard.CompanyId);

            await appDbContext.SaveChangesAsync();
        }

        /// <summary>
        /// Public so it can run for a company without a wizard; whether it saves depends on
        /// CopyPayrollTemplate.
        /// </summary>
        public async Task GenerateDefaultPayrollData(Guid companyId)
            => await CopyPayrollTemplate(companyId);

        
        public async Task UpdateHr(int wizardId, List<TemplateResource> templateResources)
            => await CreateComponentForWizard(wizardId, templateResources);

        /// <summary>
        /// Copies the template's settings onto the component. ValueType changes only when the
        /// template sets one, while the role list is replaced entirely.
        /// </summary>
        private void UpdateComponent(List<ApplicationRoleDto> rolesFromDb, Domain.HrComponentModel component, HrTemplate template, int parentRoleId = 0)
        {
            if (template.ValueType.HasValue)
                component.ValueType = template.ValueType.Value;
            component.VisibleInUserDetails = template.VisibleInUserDetails;
            component.VisibleInContactList = template.VisibleInContactList;
            component.Currency = template.Currency;
            component.DecimalPipe = template.DecimalPipe;
            // First throws InvalidOperationException when a template role name is missing from
            // rolesFromDb, so the company's roles must exist beforehand. Each link pairs the
            // matched role id with parentRoleId, which defaults to 0.
            component.Roles = template.Roles.Select(
                r => new Domain.ApplicationModel.ApplicationRoleHrComponentModel(rolesFromDb.First(roleFromDb => roleFromDb.Name == r).Id, parentRoleId)).ToList();
        }

        public async Task UpdateApplications(int wizardId, List<TemplateResource> templateResources)
            => await ApplyTemplates(wizardId, templateResources);

        public async Task UpdateSmtpData(int id, WizardSmtpData dto)
        {
            var wizard = await appDbContext.Wizards.Include(c => c.Company).FirstOrDefaultAsync(c => c.Id == id);
            ThrowIfWizardIsNull(wizard);

            // AutoMapper overwrites the company's SMTP fields from the DTO first; the lines below
            // then adjust the mapped result.
            mapper.Map(dto, wizard!.Company);

            wizard.Updated(WizardStep.Step3Smtp);
            // The old mail variant forces username-and-password authentication, overriding
            // whatever method the DTO mapped in.
            if (wizard.Company.ServiceOldMailVariant)
            {
                wizard.Company.EmailAuthMethod = EmailAuthMethod.UsernameAndPassword;
            }

            // Secrets go through the company's setters only when a non-blank value arrives; blank
            // means the setter is not called.
            if (!string.IsNullOrWhiteSpace(dto.Password))
            {
                wizard.Company.SetEmailServicePassword(dto.Password);
            }

            if (!string.IsNullOrWhiteSpace(dto.OAuthClientSecret))
            {
                wizard.Company.SetEmailOAuthSecret(dto.OAuthClientSecret);
            }

            await appDbContext.SaveChangesAsync();
        }

        public async Task<WizardSmtpData> GetSmtpData(int id)
        {
            // Projects straight from the query, so no entities are tracked. When no wizard
            // matches, the result is null and the method throws.
            return await appDbContext.Wizards
                .Where(c => c.Id == id)
                .Select(
                    c => new WizardSmtpData
                    {
                        LogoLink = c.Company.LogoLink,
                        Email = c.Company.ServiceEmail,
                        Host = c.Company.ServiceHost,
                        Password = "",
                        OAuthClientSecret = "",
                        OAuthScope = c.Company.EmailOAuthScope,
                        OAuthAddress = c.Company.EmailOAuthAddress,
                        OAuthClientId = c.Company.EmailOAuthClientId,
                        AuthMethod = c.Company.EmailAuthMethod,
                        Port = c.Company.ServicePort,
                        DisplayName = c.Company.ServiceDisplayName,
                        SocketSecureOption = c.Company.ServiceSocketSecureOption,
                        CheckCertificateRevocation = c.Company.ServiceCheckCertificateRevocation,
                        UserName = c.Company.ServiceUserName,
                        UseDefaultCredentials = c.Company.ServiceUseDefaultCredentials,
                        OldMailVariant = c.Company.ServiceOldMailVariant,
                        Domain = c.Company.Domain,
                        EmailConfig = c.Company.EmailConfig,
                        EmailSenderName = c.Company.EmailSenderName
                    }
                ).FirstOrDefaultAsync() ?? throw new WizardNotFoundException();
        }

        public async Task<WizardSecurityDto> GetSecurityData(int id)
        {
            var wizard = await appDbContext.Wizards.Include(c => c.Company).FirstOrDefaultAsync(c => c.Id == id);
            ThrowIfWizardIsNull(wizard);

            WizardSecurityDto security = new WizardSecurityDto()
            {
                Authentication = new CompanyCardAuthentication
                {
                    LoginForbidDetails = wizard!.Company.LoginForbidDetails,
                    TwoFactorAuthentication = wizard.Company.TwoFactorAuthentication,
                    TwoFactorAuthenticationType = wizard.Company.TwoFactorAuthenticationType,
                    GuardType = wizard.Company.GuardType,
                    GuardForCloudModuleEnabled = wizard.Company.GuardForCloudModuleEnabled,
                    GuardForPayrollModuleEnabled = wizard.Company.GuardForPayrollModuleEnabled
                },
                UserAccount = new CompanyCardUserAccount
                {
                    LoginConfig = wizard.Company.LoginConfig,
                    LoginDomain = wizard.Company.LoginDomain,
                    LoginAdConfig = wizard.Company.LoginAdConfig,
                    LoginPrefix = wizard.Company.LoginPrefix,
                    LoginSufix = wizard.Company.LoginSufix,
                    LoginDomainAlignRight = wizard.Company.LoginDomainAlignRight
                }
            };

            // Password rules come from the security repository and are mapped to the resource
            // type.
            var passwordConfigResult = await securityRepository.GetPasswordConfigAsync(wizard.CompanyId);
            security.PasswordConfig = mapper.Map<Domain.PasswordConfig, PasswordConfigResource>(passwordConfigResult);
            // Set after mapping because PasswordGenerationType is stored on the company, not in
            // the password config.
            security.PasswordConfig.PasswordGenerationType = wizard.Company.PasswordGenerationType;

            return security;
        }
    }
}
