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
using UpdateEventTypeValueHelper = Infrastructure.Managers.UpdateEventTypeValueHelper;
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
            _erpSystemSettings = erpSystemSettings.Value;
        }

        public async Task<List<WizardStructureGroupUserDto>> GetWorkersToAssignManager(int wizardId, string managerId)
        {
            var wizard =
                await appDbContext
                    .Wizards
                    .Include(wz => wz.Company)
                    .ThenInclude(c => c.ApplicationUserCompany)
                    .ThenInclude(u => u.ApplicationUserRoles)
                    .ThenInclude(ur => ur.Role)
                    .Include(wz => wz.Company)
                    .ThenInclude(c => c.Users)
                    .ThenInclude(u => u.User)
                    .ThenInclude(u => u.ManagerQueue)
                    .FirstOrDefaultAsync(wz => wz.Id == wizardId);

            ThrowIfWizardIsNull(wizard);

            // When the company has no Manager role, no user is excluded for a role. The manager is
            // always left out of the list.
            int? managerRoleId = appDbContext.Roles.FirstOrDefault(r => r.CompanyId == wizard.CompanyId &&
                r.Name == Application.Core.Solid.WizardEntities.TemplateRoles.Manager)?.Id;

            return wizard!.Company.Users
                .Where(u => (!managerRoleId.HasValue || !u.ApplicationUserRoles.Any(ur => ur.RoleId == managerRoleId)) && u.UserId != managerId)
                .Select(u => new WizardStructureGroupUserDto
                {
                    Id = u.UserId,
                    FirstLastName = $"{u.User.FirstName} {u.User.LastName}",
                    IsAssignedManager = managerId != null && u.User.ManagerQueue.Any(q => q.ManagerId == managerId),
                    RoleNames = u.ApplicationUserRoles.Select(r => r.Role.Name).ToArray()
                })
                .OrderBy(su => su.FirstLastName)
                .ToList();
        }

        public async Task<List<WizardStructureGroupUserDto>> GetWorkersWhoCanJoinGroup(int wizardId)
        {
            var wizard = await appDbContext.Wizards.Include(w => w.Company)
                    .ThenInclude(c => c.ApplicationUserCompany)
                    .ThenInclude(u => u.ApplicationUserRoles)
                    .ThenInclude(ur => ur.Role)
                    .FirstOrDefaultAsync(w => w.Id == wizardId);

            ThrowIfWizardIsNull(wizard);

            // Single requires exactly one Employee role per company and throws otherwise.
            var employeeRoleId = appDbContext.Roles.Single(r => r.CompanyId == wizard.CompanyId 
                && r.Name == Application.Core.Solid.WizardEntities.TemplateRoles.Employee).Id;

            return wizard!.Company.Users
                .Where(u => u.ApplicationUserRoles.Any(ur => ur.RoleId == employeeRoleId))
                .Select(u => new WizardStructureGroupUserDto
                {
                    Id = u.UserId,
                    FirstLastName = $"{u.User.FirstName} {u.User.LastName}",
                    RoleNames = u.ApplicationUserRoles.Select(r => r.Role.Name).ToArray()
                })
                .OrderBy(su => su.FirstLastName)
                .ToList();
        }

        public async Task<IEnumerable<GroupedTemplateDto>> GetHrComponentTemplates(int wizardId)
        {
            var wizard = await appDbContext.Wizards.FirstOrDefaultAsync(w => w.Id == wizardId);
            ThrowIfWizardIsNull(wizard!);

            var templates = new HrTemplateProvider().GetHrTemplates();
            List <GroupedTemplateDto> groupedTemplates = ConvertTemplatesToGroupDtoList(templates, wizard!);

            return groupedTemplates;
        }

        /// <summary>
        /// Model has to be balanced! Else error will occure.
        /// </summary>
        private List<GroupedTemplateDto> ConvertTemplatesToGroupDtoList(List<HrTemplate>? templates, Wizard wizard)
        {
            // A null list, such as a template with no children, becomes an empty list instead of
            // null.
            if (templates == null)
                return new();
            
            List<GroupedTemplateDto> result = templates.Select(item => new GroupedTemplateDto
            {
                Templates = ConvertTemplatesToGroupDtoList(item.Components, wizard) ?? new(),
                ErpId = item.ErpId,
                GroupName = item.GroupName,
                ValueType = item.ValueType,
                ContractName = item.ContractName,
                Currency = item.Currency,
                DecimalPipe = item.DecimalPipe,
                DocumentName = item.DocumentName,
                JobName = item.JobName,
                Private = item.Private,
                Required = item.Required,
                Roles = item.Roles,
                Tag = item.Tag,
                Unique = item.Unique,
                Visible = item.Visible,
                AvailableValues = item.AvailableValues,
                VisibleInContactList = item.VisibleInContactList,
                VisibleInUserDetails = item.VisibleInUserDetails,
                IsExpanded = item.IsExpanded,
                DictionaryType = item.DictionaryType,
                IsLockedController = item.IsLockedController
            }).ToList();

            List<int> hrModelComponentsErpIds = appDbContext.HrComponentModels
                .Where(c => c.CompanyId == wizard.CompanyId)
                .Select(c => c.Erp_Id)
                .ToList();

            // Only enabled event definitions flagged visible in the wizard count. The cast of
            // WizardVisible throws when it is null.
            List<int> hrEventComponentsErpIds = appDbContext.HrEventDefinitions
                .Where(c => !c.Disabled && (bool)c.WizardVisible! && c.CompanyId == wizard.CompanyId)
                .Select(c => c.ErpId)
                .ToList();

            // Marks templates the company already has as existing, so the client can tell which
            // ones it has already set up.
            foreach (var item in hrModelComponentsErpIds)
            {
                result.Single(x => x.ErpId == item).Exists = true;
            }

            foreach (var item in hrEventComponentsErpIds)
            {
                result.Single(x => x.ErpId == item).Exists = true;
            }

            return result;
        }
        
        public async Task<IEnumerable<GroupedTemplateDto>> GetApplicationTemplates(int wizardId)
        {
            var wizard = await appDbContext.Wizards.FirstOrDefaultAsync(wz => wz.Id == wizardId);
            ThrowIfWizardIsNull(wizard!);

            var templates = new ApplicationTemplateProvider().GeApplicationTemplates();
            List <GroupedTemplateDto> groupedTemplates = ConvertTemplatesToGroupDtoList(templates, wizard!);

            // An application counts only when it, its event definition and its category's company
            // all match. Its definition's ErpId must match one template exactly, or Single throws.
            List<int> applicationErpIds = appDbContext.Applications
                .Where(a => a.Disabled == false && a.HrEventDefinitionId != null && a.HrEventDefinition!.Disabled == false && a.Category!.CompanyId == wizard!.CompanyId)
                .Select(a => a.HrEventDefinition!.ErpId)
                .ToList();

            foreach (var item in applicationErpIds)
            {
                groupedTemplates.Single(x => x.ErpId == item).Exists = true;
            }

            return groupedTemplates;
        }

        public async Task SynchronizationCompleted(int wizardId)
        {
            Wizard? wizard = await appDbContext.Wizards.FindAsync(wizardId);
            ThrowIfWizardIsNull(wizard);

            // Marks the company synchronization step as done. The wizard's own Updated method
            // decides what that changes.
            wizard.Updated(WizardStep.Step6Synchronization);

            await appDbContext.SaveChangesAsync();
        }

        public async Task<WizardSynchronizationDto> GetSynchronizationStatus(int wizardId)
        {
            var job = await jobManager.GetSyncJob(wizardId);
            return new WizardSynchronizationDto()
            {
                BackgroundJobId = job?.BackgroundJobId,
                IsRequired = job != null,
            };
        }

        /// <summary>
        /// A faulted job is removed and queued again. A job in any other state is left alone, so
        /// calling this twice never queues a second job. When there is no job, one is queued.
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
        /// This is the common not-found check. Callers after it still use "!" because the compiler
        /// cannot see that it throws.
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
            // The licence is stored first. If storing it throws, the step is not marked and
            // nothing is saved.
            await cmpRep.UploadLicense(file, wizard.CompanyId, userId);
            wizard!.Updated(WizardStep.Step2License);
            await appDbContext.SaveChangesAsync();
        }

        public async Task<WizardLicenseDto> GetLicenseData(int id)
        {
            WizardLicenseDto response = await appDbContext.Wizards.Where(wz => wz.Id == id).Select(wz =>
            new WizardLicenseDto()
            {
                LicenseFileName = wz.Company.LicenseFileName,
                CompanyId = wz.Company.Id
            })
            .FirstOrDefaultAsync() ?? throw new WizardNotFoundException();

            return response;
        }
        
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
        /// Uses the company's existing HR model when there is one. Otherwise it creates one from
        /// the element the template depends on. The result is null only when there is no model and
        /// no elementId.
        /// </summary>
        private async Task<int?> GetHrModelId(Guid companyId, int? elementId)
            => (await cmpRep.GetHrModel(companyId))?.Id ?? (await CreateHrModelByElement(companyId, elementId))?.Id;

        private async Task<Domain.HrComponentModel?> CreateHrModelByElement(Guid companyId, int? elementId)
        {
            if (!elementId.HasValue) 
                return null;

            // An event definition with this ErpId wins over a model element with the same ErpId.
            // When neither exists, ElementNotFoundException is thrown.
            Domain.HrComponentModel? definition = (await appDbContext.HrEventDefinitions.FirstOrDefaultAsync(d => d.ErpId == elementId))?.CreateHrComponentModel(companyId);
            Domain.HrComponentModel? element = (await appDbContext.ModelElements.FirstOrDefaultAsync(d => d.Erp_Id == elementId))?.CreateHrComponentModel(companyId);

            Domain.HrComponentModel model = definition ?? element ?? throw new ElementNotFoundException(elementId.Value);
            
            // The new model is only added, not saved, so its Id may still be unset until a later
            // save.
            await cmpRep.AddAsync(model);
            return model;
        }        

        /// <summary>
        /// Adds each template role that the company does not yet have, matching by name within the
        /// company, and then saves. Running it again adds nothing.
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

        private async Task<List<ApplicationRoleDto>> GetRoles(Guid companyId)
            => await appDbContext.ApplicationRoles.Where(c => c.CompanyId == companyId).Select(c => new ApplicationRoleDto() { Id = c.Id, Name = c.Name }).ToListAsync();

        private async Task PrepareCompanyToUse(Company company)
        {
            // Running this again on an active company does nothing, so the admin and importer
            // users are not added twice.
            if (company.IsActive)
                return;

            company.IsActive = true;
            var admin = await applicationUserRepository.FindByLoginAsync("admin");
            var importer = await applicationUserRepository.FindImportUser();

            // Both the shared admin and import users must exist before the company can go live. If
            // either is missing, the method throws before anything is saved, but IsActive has
            // already been set on the tracked entity.
            if (admin is null)
                throw new UserNotFoundException("admin");
            if (importer is null)
                throw new UserNotFoundException("importer");

            var adminRole = await applicationRoleRepository.FindByShortcutAsync("admin", company.Id);
            var importerRole = await applicationRoleRepository.FindByShortcutAsync("importer", company.Id);

            // The role lookups are by shortcut within the company. The "!" assumes the default
            // roles already exist for it.
            admin.AddRole(adminRole!);
            importer.AddRole(importerRole!);

            company.AddUser(admin);
            company.AddUser(importer);
        }

        /// <summary>
        /// The wizard and the company's activation are saved first. Only then are categories, the
        /// user cache, synchronization and the calendar set up. If a later step fails, the company
        /// is already saved as active and completed.
        /// </summary>
        public async Task<Guid> CompleteWizard(int wizardId)
        {
            var wizard = await appDbContext.Wizards.Include(c => c.Company).FirstOrDefaultAsync(c => c.Id == wizardId);

            ThrowIfWizardIsNull(wizard);
            wizard!.Complete();

            await PrepareCompanyToUse(wizard.Company);

            await appDbContext.SaveChangesAsync();

            await cloudRepository.CreateDefaultCategories(wizard.CompanyId);
            var users = await applicationUserRepository.GetAllAsync(wizard.CompanyId);
            // Refreshes the cache after the admin and importer users have been linked and saved,
            // so they appear in it.
            userCache.UpdateUsers(users);

            // Completion also starts synchronization. Through StartSynchronization it will not
            // create a duplicate job.
            await StartSynchronization(wizardId);
            await calendarRepository.GenerateDefaultTableConfiguration(wizard.CompanyId);

            return wizard.CompanyId;
        }

        /// <summary>
        /// The new category is only added, not saved, so its Id can still be the default when a
        /// caller reads it right away.
        /// </summary>
        private async Task<ApplicationCategory> GetOrCreateCategoryIfNotExists(string categoryName, short categoryOrder, Guid companyId)
        {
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
        /// New groups are numbered after the highest stored Order, one per missing name. For
        /// example, with stored orders 1 to 3, two new names get 4 and 5, and with none stored they
        /// get 1 and 2. A name repeated in the input is added only once, because each new group
        /// joins groupsFromDb before the next name is checked. Returns all groups, the existing
        /// ones and the newly added ones.
        /// </summary>
        private async Task<List<Domain.HrComponentContactGroup>> CreateGroups(List<string> groups, Guid companyId)
        {
            List<Domain.HrComponentContactGroup> groupsFromDb = await appDbContext.HrComponentContactGroups.Where(group => group.CompanyId == companyId)
                .ToListAsync();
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
                await appDbContext.HrComponentContactGroups.AddRangeAsync(addedGroups);
            }

            return groupsFromDb;
        }

        public async Task UpdatePayrollData(int wizardId)
        {
            Wizard? wizard = await appDbContext.Wizards.FindAsync(wizardId);
            ThrowIfWizardIsNull(wizard);

            await GenerateDefaultPayrollData(wizard.CompanyId);

            await appDbContext.SaveChangesAsync();
        }

        /// <summary>
        /// Creates sample data: two reporting units, payroll components, one period and random
        /// analyses. Nothing checks for data already there, so each call adds another set. Only the
        /// caller saves.
        /// </summary>
        public async Task GenerateDefaultPayrollData(Guid companyId)
        {
            var aReportingUnit = await appDbContext.ReportingUnits.AddAsync(new ReportingUnit()
            {
                Code = "A",
                CompanyId = companyId,
                Erp_Id = 1,
                ErpVersion = 0,
                Name = "Zakład A",
                Status = ReportingUnitStatus.Available
            });

            var bReportingUnit = await appDbContext.ReportingUnits.AddAsync(new ReportingUnit()
            {
                Code = "B",
                CompanyId = companyId,
                Erp_Id = 2,
                ErpVersion = 0,
                Name = "Zakład B",
                Status = ReportingUnitStatus.Available
            });

            // The components must exist before they are read back from the company below.
            await CreatePayrollComponentsFromConfig(companyId);

            var workers = await appDbContext.Employees.Where(e => e.CompanyId == companyId).ToListAsync();
            // The period key is fixed, while the save date is the current time.
            var period = await appDbContext.SavePayrollPeriod(DateTime.Now, PayrollType.Payroll, "202301");

            Random random = new Random();

            var companyComponents = await appDbContext.PayrollProductComponents.Where(x => x.CompanyId == companyId).Include(x => x.ProductComponent).ThenInclude(x => x.Locations).ToListAsync();
            // Elements are component elements with no location or with a Rules location. The
            // components query below is not used later in this method.
            var elements = companyComponents.Where(x => x.ProductComponent.Kind is ProductKind.ComponentElement && (!x.ProductComponent.Locations.Any() || x.ProductComponent.Locations.Any(l => l.ProductLocation == ProductLocation.Rules)));
            var components = companyComponents.Where(x => x.ProductComponent.Kind is ProductKind.Component || x.ProductComponent.Kind is ProductKind.ComponentElement && x.ProductComponent?.Source is ProductComponentSource.Zus_Payroll_Contribution); 

            // About half of the employees plus one get an analysis. For example, 10 employees give
            // 6 and 1 employee gives 1, and with no employees none are made.
            foreach (var worker in workers.Take(workers.Count/2 + 1))
            {
                // Each chosen worker gets 3 or 4 elements picked in random order, each with a
                // whole-number value from 1 to 9. Fewer are taken if fewer elements exist.
                var currentElements = elements.OrderBy(x => random.Next()).Take(random.Next(2) + 3);

                List<AnalysisClientElementDto> clientElements = new List<AnalysisClientElementDto>();                

                foreach (var element in currentElements)
                {
                    clientElements.Add(new AnalysisClientElementDto()
                    {
                        ElementId = element.ProductComponent.Erp_Id,
                        Value = Math.Round((decimal)random.Next(1, 10))
                    });                    
                }

                // All analyses go to reporting unit A. Its Id is read before any save, so it holds
                // whatever value the context has assigned to the added entity.
                AnalysisParametersDto analysis = new AnalysisParametersDto()
                {
                    EmployeeId = worker.Id,
                    ReportedMonth = period.Month,
                    ReportedYear = period.Year,
                    CreationDate = DateTime.Now,
                    AnalysisGroup = ProductPackageGroup.Wages,
                    CompanyId = companyId,
                    Git = 0,
                    GraceDays = 0,
                    Type = AnalysisType.AnalysisSimple,
                    PayrollType = PayrollType.Payroll,
                    SickLeaveDays = 23,
                    ReportingUnitId = aReportingUnit.Entity.Id,
                    Elements = clientElements
                };

                await appDbContext.SaveAnalysisAsync(analysis);
            }           
        }

        
        /// <summary>
        /// For each template, a matching model element goes through the helper. Otherwise an
        /// existing EVT component of the company is reordered and relinked, or a new one is built
        /// from the event definition. Everything is saved once at the end.
        /// </summary>
        public async Task UpdateHr(int wizardId, List<TemplateResource> templateResources)
        {
            var wizard = await appDbContext.Wizards.FindAsync(wizardId);
            ThrowIfWizardIsNull(wizard);

            var eventDefinitions = await appDbContext.HrEventDefinitions.Where(c => c.CompanyId == wizard!.CompanyId && c.History).ToListAsync();

            var roles = await GetRoles(wizard.CompanyId);

            var hrEventDefinitions = appDbContext.HrEventDefinitions.Where(d => d.History);
            var elements = appDbContext.ModelElements;
            int? hrModelId = null;

            foreach (var templateResource in templateResources)
            {
                var templateResourceErpId = templateResource.ErpId;

                // This queries the database for each template. SingleOrDefault throws if two rows
                // share the ErpId.
                var element = elements.SingleOrDefault(e => e.Erp_Id == templateResourceErpId);
                var eventDefinition = hrEventDefinitions.SingleOrDefault(e => e.ErpId == templateResourceErpId);
                Domain.HrComponentModel hrComponentModel = new Domain.HrComponentModel();

                string templateResourceTag = templateResource.SystemName;

                if (element != null)
                {
                    UpdateEventTypeValueHelper updateEventTypeHelper = new UpdateEventTypeValueHelper(eventDefinitions, null, null, 0, element, element.Erp_Id, templateResource.GroupName, templateResourceTag, templateResource.ContractName, [], false, false, templateResource.ValueType);

                    var parentId = await updateEventTypeHelper.ParentId;
                    //Wizard component dependency
                    if (parentId == null)
                    {
                        hrModelId = await GetHrModelId(wizard.CompanyId, templateResource.DependOnErpId) ?? await updateEventTypeHelper.HrComponentModelId;
                        hrComponentModel = await appDbContext.HrComponentModels.Where(c => c.Id == hrModelId).FirstAsync();
                        parentId = hrComponentModel != null ? hrComponentModel.ParentId : null;
                        UpdateComponent(roles, hrComponentModel!, templateResource, parentId ?? 0);
                    }
                    else
                    {
                        var parent = await appDbContext.HrComponentModels.Where(model => model.Id == parentId.Value).FirstAsync();
                        if (templateResource.ValueType.HasValue)
                            updateEventTypeHelper.ValueType = templateResource.ValueType.Value;
                        // With a parent, a new event model is patched under it, using the parent's
                        // contract and stage names.
                        hrComponentModel = ModelPatcher.PatchEventModel(updateEventTypeHelper, parentId.Value, parent.ContractName, parent.StageName, 0, 0, [], []);
                        UpdateComponent(roles, hrComponentModel, templateResource, parentId ?? 0);
                    }
                }
                else
                {
                    hrModelId = await GetHrModelId(wizard.CompanyId, templateResource.DependOnErpId);
                    hrComponentModel = await appDbContext.HrComponentModels.Where(c => c.Erp_Id == templateResourceErpId && c.CompanyId == wizard!.CompanyId && c.ModelType == ModelType.EVT).FirstOrDefaultAsync();

                    if (hrComponentModel is not null)
                    {
                        // The cast truncates when Order is outside the short range.
                        hrComponentModel.Order = (short)templateResource.Order;
                        hrComponentModel.ModelId = hrModelId;
                    }
                    else
                    {
                        UpdateEventTypeValueHelper updateEventTypeHelper = new UpdateEventTypeValueHelper(eventDefinitions, null, null, 0, eventDefinition, eventDefinition?.ErpId, templateResource.GroupName, templateResourceTag, templateResource.ContractName, [], false, false, templateResource.ValueType);

                        var parentId = await updateEventTypeHelper.ParentId;
                        //Wizard component dependency
                        if (parentId == null)
                        {
                            var hrComponentModelId = await updateEventTypeHelper.HrComponentModelId;
                            hrComponentModel = await appDbContext.HrComponentModels.Where(c => c.Id == hrComponentModelId).FirstAsync();
                            parentId = hrComponentModel != null ? hrComponentModel.ParentId : null;
                            UpdateComponent(roles, hrComponentModel!, templateResource, parentId ?? 0);
                        }
                        else
                        {
                            var parent = await appDbContext.HrComponentModels.Where(model => model.Id == parentId.Value).FirstAsync();
                            if (templateResource.ValueType.HasValue)
                                updateEventTypeHelper.ValueType = templateResource.ValueType.Value;
                            hrComponentModel = ModelPatcher.PatchEventModel(updateEventTypeHelper, parentId.Value, parent.ContractName, parent.StageName, 0, 0, [], []);
                            UpdateComponent(roles, hrComponentModel, templateResource, parentId ?? 0);
                        }
                    }

                }                

            }

            await appDbContext.SaveChangesAsync();
        }

        /// <summary>
        /// Copies template display settings onto the component and replaces its role list. Each
        /// template role name must exist among the company's roles, or First throws.
        /// </summary>
        private void UpdateComponent(List<ApplicationRoleDto> rolesFromDb, Domain.HrComponentModel component, HrTemplate template, int parentRoleId = 0)
        {
            if (template.ValueType.HasValue)
                component.ValueType = template.ValueType.Value;
            component.VisibleInUserDetails = template.VisibleInUserDetails;
            component.VisibleInContactList = template.VisibleInContactList;
            component.Currency = template.Currency;
            component.DecimalPipe = template.DecimalPipe;
            component.Roles = template.Roles.Select(
                r => new Domain.ApplicationModel.ApplicationRoleHrComponentModel(rolesFromDb.First(roleFromDb => roleFromDb.Name == r).Id, parentRoleId)).ToList();
        }

        public async Task UpdateApplications(int wizardId, List<TemplateResource> templateResources)
        {
            var wizard = await appDbContext.Wizards.FindAsync(wizardId);
            ThrowIfWizardIsNull(wizard);

            var eventDefinitions = await appDbContext.HrEventDefinitions.Where(c => c.CompanyId == wizard!.CompanyId && c.History).ToListAsync();

            // Existing applications are keyed by their event definition ErpId. Two applications of
            // the company sharing one ErpId make ToDictionaryAsync throw.
            var applications = await GetApplicationsByErpId(templateResources.Select(t => t.ErpId), wizard!.CompanyId);
            var roles = await GetRoles(wizard.CompanyId);
            var hrEventDefinitions = await appDbContext.HrEventDefinitions.Where(d => d.History).ToListAsync();
            var elements = await appDbContext.ModelElements.ToListAsync();
            int? hrModelId = null;
            // New application models are numbered 1, 2, 3 and so on in the order of the input,
            // independent of templateResource.Order.
            int order = 1;
            foreach (var templateResource in templateResources)
            {
                var templateResourceErpId = templateResource.ErpId;
                var element = elements.SingleOrDefault(e => e.Erp_Id == templateResourceErpId);
                var eventDefinition = hrEventDefinitions.SingleOrDefault(e => e.ErpId == templateResourceErpId);
                Domain.HrComponentModel hrComponentModel = null;
                string templateResourceTag = templateResource.SystemName;

                if (element != null)
                {
                    UpdateEventTypeValueHelper updateEventTypeHelper = new UpdateEventTypeValueHelper(eventDefinitions, null, null, 0, element, element.Erp_Id, templateResource.GroupName, templateResourceTag, templateResource.ContractName, [], false, false, templateResource.ValueType);
                    hrModelId = await updateEventTypeHelper.HrComponentModelId;
                    hrComponentModel = await appDbContext.HrComponentModels.Where(c => c.Id == hrModelId).FirstAsync();
                }
                else
                {
                    hrModelId = await GetHrModelId(wizard.CompanyId, templateResource.DependOnErpId);
                    hrComponentModel = await appDbContext.HrComponentModels.Where(c => c.Erp_Id == templateResourceErpId && c.CompanyId == wizard!.CompanyId && c.ModelType == ModelType.EVT).FirstAsync();
                }

                // An existing application is updated in place: its order, its category name and
                // its acceptance path rebuilt from the role names. No new model is added for it.
                if (applications.TryGetValue(templateResourceErpId, out var application))
                {
                    application.Order = (short)templateResource.Order;
                    application.Category!.Name = templateResource.ApplicationCategoryName!;
                    application.Category!.CompanyId = wizard.CompanyId;
                    application.ModelId = hrModelId!.Value;
                    
                    // SingleOrDefault returns null for a role that has no order entry, and reading
                    // Order then throws.
                    application!.AcceptanceRolePath = roles.Where(r => templateResource.ApplicationAcceptanceRoles!.Any(ar => ar == r.Name))
                        .Select(r => new ApplicationAcceptanceRolePath { RoleId = r.Id, Order = templateResource!.ApplicationAcceptanceRolesOrder!.SingleOrDefault(ord => ord.RoleName == r.Name)!.Order })
                        .ToList();

                    UpdateComponent(roles, hrComponentModel, templateResource);

                    continue;
                }

                var appsType = templateResource.ApplicationsType;

                // Here every acceptance role must have exactly one order entry, or Single throws.
                await appDbContext.ApplicationModels.AddAsync(new ApplicationModel()
                {
                    Order = (short)order++,
                    ModelId = hrModelId!.Value,
                    CategoryId = (await GetOrCreateCategoryIfNotExists(templateResource.ApplicationCategoryName!, (short)templateResource.ApplicationCategoryOrder!, wizard!.CompanyId)).Id,
                    ApplicationType = appsType,
                    AcceptanceRolePath = roles.Where(ar => templateResource.ApplicationAcceptanceRoles!.Contains(ar.Name))
                        .Select(r => new ApplicationAcceptanceRolePath
                        {
                            RoleId = r.Id,
                            Order = templateResource.ApplicationAcceptanceRolesOrder!.Single(ord => ord.RoleName == r.Name).Order
                        })
                        .ToList()
                });
                UpdateComponent(roles, hrComponentModel, templateResource, 0);
            }

            await appDbContext.SaveChangesAsync();
        }

        public async Task UpdateSmtpData(int id, WizardSmtpData dto)
        {
            var wizard = await appDbContext.Wizards.Include(c => c.Company).FirstOrDefaultAsync(c => c.Id == id);
            ThrowIfWizardIsNull(wizard);

            // The mapper copies the DTO onto the company first. The lines below then adjust what
            // it wrote.
            mapper.Map(dto, wizard!.Company);

            wizard.Updated(WizardStep.Step3Smtp);
            // The old mail variant always uses password authentication, whatever method was sent.
            if (wizard.Company.ServiceOldMailVariant)
            {
                wizard.Company.EmailAuthMethod = EmailAuthMethod.UsernameAndPassword;
            }

            // A blank password or secret keeps the stored one. GetSmtpData sends them back empty,
            // so saving unchanged data does not wipe them.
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
            // The password and OAuth secret are never returned and are always sent back empty.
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

            // The password generation type comes from the company, not from the stored password
            // configuration, so it overwrites the mapped value.
            var passwordConfigResult = await securityRepository.GetPasswordConfigAsync(wizard.CompanyId);
            security.PasswordConfig = mapper.Map<Domain.PasswordConfig, PasswordConfigResource>(passwordConfigResult);
            security.PasswordConfig.PasswordGenerationType = wizard.Company.PasswordGenerationType;

            return security;
        }
    }
}
