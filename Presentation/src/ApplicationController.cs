/*
 * Serves application definitions and their categories for the caller's company (GuidCompanyId).
 * Reads mostly come from an in-memory application cache, and the full definition comes from the
 * repository plus several MediatR queries. Writes go through the EF context or the repository
 * wrapper. After a write is saved, the matching cache entries are reloaded from _context and
 * clients are told through the hub service. The save must come before the reload, or the cache
 * would pick up the old rows. Create and update of a whole definition are handed to MediatR
 * commands, which return a result with a status code and errors.
 */
using System.Text.Json;
using Application;
using Application.Abstractions;
using Application.CaApplication;
using Application.CaApplication.ApplicationCountries.Queries.GetApplicationCountries;
using Application.CaApplication.ApplicationHideAccountingRoles.Queries.GetApplicationHideAccountingRoles;
using Application.CaApplication.ApplicationHrItems.Queries.GetApplicationHrItems;
using Application.CaApplication.Applications.Commands;
using Application.CaApplication.Applications.Queries.GetApplicationDecisionUserDataPreview;
using Application.CaApplication.Applications.Queries.GetApplicationPrint;
using Application.CaApplication.Applications.Queries.GetAvailableHrApplications;
using Application.CaApplication.Applications.Queries.GetQuickAccessBarApplications;
using Application.CaApplication.Mappings;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Repositories.Delegation;
using Application.Core.Repositories.Overtimes;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Application.Extensions;
using Application.Mapping;
using Application.Mapping.New;
using Application.Signalr;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.ToRemove;
using ePracownik_crypto;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Presentation.Controllers;

/// <summary>
/// The class-level [Authorize] requires a signed-in user for every action. The policies on single
/// actions are checked in addition to it.
/// </summary>
[Authorize]
[Route("api/[controller]")]
public class ApplicationController : CoreController
{
    private readonly IAppDbContext _context;
    private readonly IAppHubService _hubService;
    private readonly IRepositoryWrapper _repository;
    private readonly AutoMapper.IMapper _mapper;
    /// <summary>
    /// Cached definitions each carry their Category. The read endpoints filter on
    /// Category.CompanyId or Category.Name, so any change to a category or to an order must reload
    /// the affected entries.
    /// </summary>
    private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;
    private readonly IUserRepository _userRepository;
    private readonly IOvertimeManager _overtimeManager;
    private readonly IApplicationRepository _applicationRepository;
    private readonly IUserApplicationRepository _userApplicationRepository;
    private readonly IDelegationRepository _delegationRepository;
    /// <summary>
    /// Used only to look up the user whose HR values fill DelegationMpkNumber in
    /// GetApplicationById.
    /// </summary>
    private readonly ICache _cache;

    public ApplicationController(IAppDbContext dbContext, IAppHubService hub, IRepositoryWrapper repository, AutoMapper.IMapper mapper, ICacheService<Domain.Application, ApplicationBase> applicationCache, IUserRepository userRepository, IOvertimeManager overtimeManager, IApplicationRepository applicationRepository, IDelegationRepository delegationRepository, ICache cache, IUserApplicationRepository userApplicationRepository)
    {
        _applicationCache = applicationCache;
        _userRepository = userRepository;
        _overtimeManager = overtimeManager;
        _applicationRepository = applicationRepository;
        _delegationRepository = delegationRepository;
        _cache = cache;
        _userApplicationRepository = userApplicationRepository;
        _context = dbContext;
        _hubService = hub;
        _repository = repository;
        _mapper = mapper;
    }

    [Authorize(Policy = AuthRoles.CanApplication)]
    [HttpGet("QuickAccessBarIcons")]
    public async Task<IList<QuickAccessBarApplication>> GetQuickAccessBarApplications([FromQuery] GetQuickAccessBarApplicationsQuery query)
    {
        return await Mediator.Send(query);
    }

    [Authorize(Policy = AuthRoles.CanApplication)]
    [HttpGet("HrApplications")]
    public async Task<ICollection<AvailableHrApplicationBrief>> GetAvailableHrApplications([FromQuery] GetAvailableHrApplicationsQuery query)
    {
        return await Mediator.Send(query);
    }

    /// <summary>
    /// Returns the email queue of the caller's company exactly as the repository gives it.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministrationProposal)]
    [HttpGet("queue")]
    public async Task<IActionResult> GetEmailQueue()
    {
        var list = await _repository.UserApplication.GetEmailQueue(GuidCompanyId);

        return Ok(list);
    }

    [Authorize(Policy = AuthRoles.CanAdministrationProposal)]
    [HttpGet("erp/event")]
    public IActionResult GetHrEventDefinitions()
    {
        // Keeps the company's cached applications that have an HrEventDefinitionId and orders them
        // by application name. If two applications link the same definition, it is returned twice.
        var hrEventDefinitionResource = _applicationCache.GetCache()
            .Where(application => application.Category.CompanyId == GuidCompanyId && application.HrEventDefinitionId.HasValue)
            .OrderBy(c => c.Name).Select(c => c.HrEventDefinition)
            .ToArray();

        // Copies the array into a List, because the mapper is set up for List to List.
        var list = new List<HrEventDefinition>();
        foreach (var definition in hrEventDefinitionResource)
        {
            list.Add(definition);
        }

        var result = _mapper.Map<List<HrEventDefinition>, List<HrEventDefinitionResource>>(list);

        return Ok(result);
    }

    [Authorize]
    [HttpGet("category")]
    public async Task<IActionResult> GetCategories()
    {
        // The projection runs inside the query, so only three columns are read. Inactive
        // categories are included.
        var list = await _context.ApplicationCategories
            .Where(category => category.CompanyId == GuidCompanyId)
            .Select(category => new ApplicationCategoryResource
            {
                Active = category.Active,
                Id = category.Id,
                Name = category.Name
            }).ToListAsync();

        return Ok(list);
    }

    [Authorize(Policy = AuthRoles.CanAdministrationProposalEdit)]
    [HttpPost("category")]
    public async Task<IActionResult> CreateCategory([FromBody] CreateApplicationCategory categoryResource)
    {
        if (!ModelState.IsValid)
        {
            // Returns the text from GetMessage, while UpdateCategory returns the whole ModelState,
            // so clients get two different error bodies.
            return BadRequest(ModelState.GetMessage());
        }

        var category = new ApplicationCategory();

        ApplicationCategoryMapper.ApplyUpdate(category, categoryResource);

        // The company comes from the caller, never from the request body.
        category.SetCompanyId(GuidCompanyId);

        await _repository.ApplicationCategory.Create(category);

        // The commit comes before the hub call and before category.Id is read, so clients hear
        // only about a saved row.
        await _repository.Commit();

        await _hubService.CategoryCreate(category);

        return Ok(category.Id);
    }

    [Authorize(Policy = AuthRoles.CanAdministrationProposalEdit)]
    [HttpPut("category")]
    public async Task<IActionResult> UpdateCategory([FromBody] UpdateApplicationCategory resource)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(ModelState);
        }

        var category = await _repository.ApplicationCategory.Find(resource.Id);

        if (category is null)
        {
            return NotFound();
        }

        // A category of another company gets 403 instead of 404.
        if (category.AccessDenied(GuidCompanyId))
        {
            return Forbid();
        }

        ApplicationCategoryMapper.ApplyUpdate(category, resource);

        await _repository.Commit();

        await _hubService.CategoryUpdate(category);

        // Cached applications in this category hold the old Category values (name, company).
        // Reloading them keeps the cache filters correct.
        await _applicationCache.LoadByCondition(application => application.CategoryId == category.Id, _context);

        return NoContent();
    }

    [Authorize(Policy = AuthRoles.CanAdministrationProposalEdit)]
    [HttpDelete("category/{id}")]
    public async Task<IActionResult> RemoveCategory(int id)
    {
        var category = await _repository.ApplicationCategory.Find(id, true);

        if (category is null)
        {
            return NotFound();
        }

        if (category.AccessDenied(GuidCompanyId))
        {
            return Forbid();
        }

        // A category that still has applications cannot be removed, and the response is 403.
        if (category.HasApplications())
        {
            return Forbid();
        }

        _repository.ApplicationCategory.Remove(category);

        await _repository.Commit();

        // No cache reload is needed here, because the HasApplications check above means no cached
        // application pointed at this category.
        await _hubService.CategoryRemove(category);

        return NoContent();
    }

    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpGet("list")]
    public IActionResult GetListOfApplications()
    {
        // Only Id and Name are returned, sorted with plain OrderBy, unlike the
        // OrderByPolishCulture used in GetUserApplicationDefinitions.
        var list = _applicationCache
            .GetCache()
            .Where(c => c.Category.CompanyId == GuidCompanyId)
            .Select(c => new { c.Id, c.Name })
            .OrderBy(c => c.Name)
            .ToList();

        return Ok(list);
    }

    [Authorize]
    [HttpGet("minimized/{companyId}")]
    public IActionResult GetMinimizedApplications(string companyId)
    {
        // The company comes from the route, not from the caller. A string that is not a Guid makes
        // the constructor throw FormatException.
        var parsedCompanyId = new Guid(companyId);
        // Applications whose category name equals the literal below are left out. The comparison
        // is exact and case-sensitive.
        var list = _applicationCache.GetCache()
            .Where(application => application.Category.CompanyId == parsedCompanyId && application.Category.Name != "Wydarzenie z ERP")
            .Select(application => new { application.Id, application.Name })
            .OrderBy(c => c.Name)
            .ToList();

        return Ok(list);
    }

    [Authorize]
    [HttpGet("{id}/{userId}")]
    public async Task<IActionResult> GetApplicationByIdOvertimeConfig(int id, string userId)
    {
        // Same as GET {id}, but with the user id taken from the route, so hasUserParam is true for
        // any non-blank value.
        return await GetApplicationById(id, userId);
    }

    [Authorize]
    [HttpGet("hr/default/{applicationId}/{userId}")]
    public IActionResult GenerateDefaultHrItemProposals(int applicationId, string userId)
    {
        var result = _applicationRepository.GenerateDefaultHrItemValuesProposals(applicationId, userId);

        return Ok(result);
    }

    [Authorize]
    [HttpPost("{id}/user-data-preview")]
    public Task<IActionResult> GetUserDecisionDataPreview(int id, [FromBody] List<string> userIds)
    {
        return FromResultAsync(Mediator.Send(new GetApplicationDecisionUserDataPreviewQuery(id, userIds)));
    }

    [Authorize]
    [HttpGet("{id}")]
    public async Task<IActionResult> GetApplicationById(int id, string? userId, CancellationToken cancellationToken = default)
    {
        // hasUserParam treats null, empty and whitespace-only ids alike. The later checks
        // (isUserFetch, the fallback to UserId) test only for null. For userId " " hasUserParam is
        // false, but isUserFetch is true and the id is kept unchanged.
        var hasUserParam = !string.IsNullOrWhiteSpace(userId);

        var application = _applicationCache.Find(id);
        // The cached entry is passed on with a null-forgiving operator. A null entity from the
        // load ends the request with 404.
        var entity = await _applicationRepository.LoadEntityModelAsync(application!, cancellationToken);

        if (entity is null)
        {
            return NotFound();
        }

        // Loaded with its own query and set on the entity before ToDto runs.
        entity.CancelApplicationRoles = await _context.CancelApplicationRoles.Where(x => x.ApplicationId == id).ToListAsync(cancellationToken);

        var resource = entity.ToDto();
        // Filtered for the caller (UserId), not for the userId argument. The parameter left out
        // here is passed as false in GetUserApplicationDefinitionById.
        resource.AllowedCreationUsers = _userApplicationRepository.CreationRolesFilteredUsers(GuidCompanyId, entity.Id, UserId).Select(x => x.ToAdministrationUserResource());

        CanSeeWholeDelegationSection(userId, hasUserParam, entity, resource);

        if (hasUserParam)
        {
            // When a user id is given, the delegation repository's answer is what the response
            // carries for this flag.
            resource.ShowWholeDelegationSection = _delegationRepository.CanSeeWholeDelegationSection(GuidCompanyId, userId!, entity);
        }

        // The query has no Where, so every ApplicationNotifications row is returned, whatever the
        // id.
        resource.Notifications = await _context.ApplicationNotifications.Select(x => new ApplicationNotificationResource
        {
            Id = x.Id,
            Source = x.Source,
            Action = x.Action,
            Provider = x.Provider,
            Target = x.Target
        }).ToListAsync(cancellationToken);

        var countries = await Mediator.Send(new GetApplicationCountriesQuery(id), cancellationToken);
        // Only the ids of the configured countries. The full country objects go into
        // AvailableDelegationCountries below.
        resource.DelegationCountries = countries.Select(x => x.Id).ToList();
        // The list always starts with a fixed entry of Id 0 with zero allowance and limit, and the
        // configured countries follow it. With two countries from the query, the list holds three
        // entries.
        resource.AvailableDelegationCountries = new List<ApplicationCountryBrief>
        {
            new()
            {
                Id = 0,
                Name = "Polska",
                CurrencyCode = "PLN",
                DelegationOptions = new ApplicationCountryDelegationOptionsBrief
                {
                    DelegationAllowance = 0,
                    DelegationAccommodationLimit = 0
                }
            }
        };
        resource.AvailableDelegationCountries.AddRange(countries);

        resource.HideAccountingRoles = await Mediator.Send(new GetApplicationHideAccountingRolesQuery(id), cancellationToken);

        // Read before the fallback below, so it reflects whether the caller passed a user id.
        var isUserFetch = userId is not null;
        var companyId = GuidCompanyId;

        if (userId is null)
        {
            // Without a user id, the HR data, the overtime balance and the prints are computed for
            // the caller.
            userId = UserId;
        }

        var user = _cache.Find(userId);
        var hrDataDefinitions = await Mediator.Send(new GetApplicationHrItemsQuery(id, userId, null), cancellationToken);

        resource.HrDataDefinitions = hrDataDefinitions;

        // Ids of attachments that already come with HR items. Items without an attachment are
        // skipped.
        var attachmentIdsFromHrData = resource.HrDataDefinitions
            .Where(x => x.Attachment is not null)
            .Select(x => x.Attachment!.Id)
            .ToList();

        // Only when a user id was given, definition attachments that also appear in HR data are
        // removed. For example, HR attachment ids [5] and definitions [3, 5] leave [3].
        if (isUserFetch)
        {
            resource.AttachmentDefinitions = resource.AttachmentDefinitions.Where(x => !attachmentIdsFromHrData.Contains(x.Id)).ToList();
        }

        // Null when the company has no overtime configuration. Read without tracking because
        // nothing is saved.
        var companyOvertimeConfig = await _context.CompanyOvertimeConfigurations
            .AsNoTracking()
            .FirstOrDefaultAsync(configuration => configuration.CompanyId == companyId, cancellationToken);

        // Holds three entries, any of which may be null when the configuration is missing or a
        // slot is unset. A null never equals entity.Id, so unset slots never match.
        var hourCollectApplicationIds = new List<int?>();

        hourCollectApplicationIds.Add(companyOvertimeConfig?.DayCollectApplicationId);
        hourCollectApplicationIds.Add(companyOvertimeConfig?.HourCollectApplicationId);
        hourCollectApplicationIds.Add(companyOvertimeConfig?.HolidayHourCollectApplicationId);

        var overtimeApplicationId = await _context.WorkTimeConfigurations.Where(x => x.CompanyId == companyId)
            .Select(x => x.OvertimeApplicationId).FirstOrDefaultAsync(cancellationToken);

        // ValidateOvertime is set only for the company's overtime application, and only when the
        // configuration is balance-based. A null configuration fails the pattern.
        if (overtimeApplicationId == id)
        {
            if (companyOvertimeConfig is { CalculationType: OvertimeCalculationType.BalanceBased })
            {
                resource.ValidateOvertime = true;
            }
        }

        if (hourCollectApplicationIds.Contains(entity.Id))
        {
            resource.IsOvertime = true;
            // The balance is computed for the resolved user: the argument, or the caller when none
            // was given.
            var overtimeBalance = _overtimeManager.GetTotalBalance(userId, companyId);

            // The day balance is used only when it is above zero. Otherwise OvertimeBalance and
            // Substantiation keep their DTO values.
            if (entity.Id == companyOvertimeConfig?.DayCollectApplicationId && overtimeBalance.DaysToCollect > 0)
            {
                resource.OvertimeBalance = overtimeBalance.DaysToCollect;
                resource.Substantiation = "Odbiór dnia za pracę w dni wolne od pracy";
            }

            if (entity.Id == companyOvertimeConfig?.HourCollectApplicationId)
            {
                // The balance is in milliseconds. For example, 5,400,000 ms gives TotalHours 1.5.
                var worker = TimeSpan.FromMilliseconds(overtimeBalance.OvertimeToCollectByWorker);

                resource.OvertimeBalance = worker.TotalHours;
                resource.OvertimeHourCollect = true;
                resource.Substantiation = "Odbiór nadgodzin";
            }

            // Checked last, so if the same id is configured as both hour and holiday collection,
            // this block decides the balance and text.
            if (entity.Id == companyOvertimeConfig?.HolidayHourCollectApplicationId)
            {
                var worker = TimeSpan.FromMilliseconds(overtimeBalance.WeekendHourBalance);

                resource.OvertimeBalance = worker.TotalHours;
                resource.OvertimeHourCollect = true;
                resource.Substantiation = "Odbiór nadgodzin za pracę w dni wolne od pracy";
            }
        }

        // The last argument tells the query whether a user id was given.
        resource.ApplicationPrints = await Mediator.Send(new GetApplicationPrintQuery(userId, companyId, entity.Id, null, hasUserParam), cancellationToken);

        // These print and delegation settings are copied only when a user id was given.
        if (hasUserParam)
        {
            resource.PrintAsAttachment = entity.PrintAsAttachment;
            resource.PrintOnlySingleAttachment = entity.PrintOnlySingleAttachment;
            resource.BlockInvalidContinuity = entity.BlockInvalidContinuity;
            resource.PrintOnlyAccepted = entity.PrintOnlyAccepted;
            resource.PrintAsAttachmentResourceId = entity.PrintAsAttachmentResourceId;
            resource.AllowToPrintAfterCreate = entity.AllowToPrintAfterCreate;
            resource.AllowGroupApplicationIssuing = entity.AllowGroupApplicationIssuing;
            // Reads the user's HR value for the configured element and parent. It stays null when
            // the definition has no element id.
            resource.DelegationMpkNumber =
                entity.DelegationMpkNumberElementId != null
                    ? user.TryGetHrValue(companyId, entity.DelegationMpkNumberElementId, entity.DelegationMpkNumberParentId)
                    : null;
        }

        return Ok(resource);
    }

    /// <summary>
    /// Sets ShowWholeDelegationSection to true when the user holds the role that leads settlement,
    /// and to false when not. It changes nothing when no user id is given, the application is null,
    /// adding only work time is off, or no role is configured. The two blocks share one guard, so
    /// HasUserRole can be called twice for the same user.
    /// </summary>
    private void CanSeeWholeDelegationSection(string? userId, bool hasUserParam, Domain.Application? application, ApplicationResource resource)
    {
        if (hasUserParam && application is not null && application.DelegationAllowAddingOnlyWorkTime)
        {
            if (application.DelegationRoleThatLeadsSettlementId != null)
            {
                if (_userRepository.HasUserRole(GuidCompanyId, userId!, application.DelegationRoleThatLeadsSettlementId.Value))
                {
                    resource.ShowWholeDelegationSection = true;
                    return;
                }
            }
        }

        if (hasUserParam && application is not null && application.DelegationAllowAddingOnlyWorkTime)
        {
            if (application.DelegationRoleThatLeadsSettlementId != null)
            {
                if (!_userRepository.HasUserRole(GuidCompanyId, userId!, application.DelegationRoleThatLeadsSettlementId.Value))
                {
                    resource.ShowWholeDelegationSection = false;
                }
            }
        }
    }

    /// <summary>
    /// GET: api/Application/definition/{id} Takes {id} of the definition and return the definition details.
    /// </summary>
    /// <param name="id">Id of the definition.</param>
    /// <returns>Returns definition DTO</returns>
    [Authorize(Policy = AuthRoles.CanAdministrationProposal)]
    [HttpGet("definition/{id}")]
    public async Task<IActionResult> GetUserApplicationDefinitionById(int id, CancellationToken cancellationToken)
    {
        // Same lookup as GetApplicationById, but without the user-specific parts.
        var application = _applicationCache.Find(id);

        var entity = await _applicationRepository.LoadEntityModelAsync(application!, cancellationToken);

        if (entity is null)
        {
            return NotFound();
        }

        var resource = entity.ToDto();
        // The extra false argument differs from the call in GetApplicationById. The users are
        // still filtered for the caller.
        resource.AllowedCreationUsers = _userApplicationRepository.CreationRolesFilteredUsers(GuidCompanyId, entity.Id, UserId, false)
            .Select(x => x.ToAdministrationUserResource());

        return Ok(resource);
    }

    [Authorize(Policy = AuthRoles.CanAdministrationProposal)]
    [HttpGet("definition")]
    public IActionResult GetUserApplicationDefinitions()
    {
        // Returns id, name, description and category name of every cached definition of the
        // company, sorted with OrderByPolishCulture.
        var result = _applicationCache
            .GetCache()
            .Where(application => application.Category.CompanyId == GuidCompanyId)
            .Select(application => new
            {
                application.Id,
                application.Name,
                application.Description,
                categoryName = application.Category.Name
            })
            .OrderByPolishCulture(x => x.Name)
            .ToList();

        return Ok(result);
    }

    [Authorize]
    [HttpGet]
    public async Task<IActionResult> GetApplications(CancellationToken cancellationToken)
    {
        // The admin flag, the groups and the roles are the inputs CanCreate checks for each
        // application.
        var canApplicationAdminView = CanApplicationAdminView();
        var activeUserFromCache = _userRepository.FindFromCache(UserId);
        var userStructure = _userRepository.BuildUserStructure(GuidCompanyId, activeUserFromCache);
        var availableGroupIds = userStructure.GetGroupIds(true);
        var availableRoleIds = userStructure.GetRoleIds();

        // Definitions with these ids are hidden even when CanCreate allows them.
        var applicationIdsToSkip = await _applicationRepository.GetApplicationIdsToSkip(GuidCompanyId, cancellationToken);

        // Groups the allowed definitions by category and orders the groups by category Order, then
        // by category name. Inside a group, the order of GetAvailableApplications is kept.
        var applications = _applicationRepository
            .GetAvailableApplications(GuidCompanyId, UserId, canApplicationAdminView)
            .Where(a => a.CanCreate(canApplicationAdminView, availableGroupIds, availableRoleIds) && !applicationIdsToSkip.Contains(a.Id))
            .GroupBy(application => new
            {
                application.Category.Id,
                application.Category.Name,
                application.Category.Order,
            }, application => new
            {
                application.Id,
                application.Name,
                application.Description,
                application.Icon
            })
            .Select(group => new { Category = group.Key, Applications = group })
            .OrderBy(order => order.Category.Order)
            .ThenBy(order => order.Category.Name)
            .ToList();

        return Ok(applications);
    }

    [Authorize(Policy = AuthRoles.CanAdministrationProposalEdit)]
    [HttpPost]
    public async Task<IActionResult> CreateApplication([FromBody] ApplicationResource applicationResource)
    {
        var result = await Mediator.Send(new CreateApplicationCommand(applicationResource));

        if (result.Failed)
        {
            // On failure, the status code comes from the result and the body holds only the first
            // error, under "message". UpdateApplication instead returns every error under
            // "errors".
            return StatusCode((int)result.HttpStatusCode, new
            {
                message = result.FirstError
            });
        }

        return Ok(result.Value);
    }

    [Authorize(Policy = AuthRoles.CanAdministrationProposalEdit)]
    [HttpPut("order/application")]
    public async Task<IActionResult> UpdateApplicationOrder([FromBody] List<int> ids)
    {
        // Only ids that belong to the caller's company are loaded. Other ids in the list are
        // ignored by the update.
        var applications = await _context.Applications.Where(c => ids.Contains(c.Id) && c.Category.CompanyId == GuidCompanyId).ToListAsync();

        // OrderList gets the loaded entities together with the requested id sequence. The change
        // is saved before the cache reload, which reads from _context.
        applications.OrderList(ids);

        await _context.SaveChangesAsync();

        await _applicationCache.LoadByCondition(c => ids.Contains(c.Id), _context);

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdministrationProposalEdit)]
    [HttpPut("order/category")]
    public async Task<IActionResult> UpdateApplicationCategoryOrder([FromBody] List<int> ids)
    {
        // Categories outside the caller's company are not loaded, so their order never changes.
        var applications = await _context.ApplicationCategories.Where(c => ids.Contains(c.Id) && c.CompanyId == GuidCompanyId).ToListAsync();

        applications.OrderList(ids);

        await _context.SaveChangesAsync();

        // The affected applications are taken from the cache itself by category id, because the
        // cached entries carry their Category and must be reloaded.
        var updatedApplicationIds = _applicationCache
            .Where(c => ids.Contains(c.CategoryId))
            .Select(c => c.Id).ToList();

        await _applicationCache.LoadByCondition(c => updatedApplicationIds.Contains(c.Id), _context);

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdministrationProposalEdit)]
    [HttpPut]
    public async Task<IActionResult> UpdateApplication([FromBody] ApplicationResource applicationResource)
    {
        // Invalid models get the GetMessage text, as in CreateCategory.
        if (!ModelState.IsValid)
        {
            return BadRequest(ModelState.GetMessage());
        }

        // Success returns 204 with no body. Failure returns the result's status code with all of
        // its errors.
        var result = await Mediator.Send(new UpdateApplicationCommand(applicationResource));

        if (result.Failed)
        {
            return StatusCode((int)result.HttpStatusCode, new
            {
                errors = result.Errors
            });
        }

        return NoContent();
    }

    /// <summary>
    /// Loads the applications named in the multiple-create configuration, with their categories,
    /// and the id and name of every company, both without tracking. The checking itself is done by
    /// the domain method.
    /// </summary>
    private async Task<Result<List<MultipleApplicationConfigValidationViewModel>>> ValidateMultipleCompanyApplicationConfig(ApplicationResource applicationResource, Domain.Application application)
    {
        var applicationMultiToValid = await _context.Applications
            .Include(x => x.Category)
            .Where(x => applicationResource.ApplicationMultipleCreateConfiguration.Select(a => a.ApplicationId).Contains(x.Id))
            .AsNoTracking()
            .ToListAsync();

        var companyList = await _context.Companies.Select(x => new CompanyMinimalInfo
        {
            Id = x.Id,
            Name = x.Name
        }).AsNoTracking().ToArrayAsync();

        return application.ValidateMultipleApplicationConfiguration(companyList, applicationMultiToValid);
    }

    /// <summary>
    /// PUT: api/Application This overwrites <paramref name="type"/> html template for all applications in the company.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpPut("htmlTemplate/copy/{type}")]
    public async Task<IActionResult> CopyHtmlTemplate(HtmlTemplateType type, [FromBody] HtmlResource resource)
    {
        // Overwrites one template slot (HTML content, title, subtitle and SMS text) on every
        // application in the company's active categories. Applications in inactive categories keep
        // their values.
        var companyId = GuidCompanyId;

        var applications = await _context.Applications
            .Where(c => c.Category.CompanyId == companyId && c.Category.Active)
            .ToListAsync();

        // Each case sets all four fields of its slot, so a null in the request replaces the stored
        // value with null.
        switch (type)
        {
            case HtmlTemplateType.nowy:
                applications.ForEach(a =>
                {
                    a.EmailHtmlOwnerStart = resource.Content;
                    a.EmailHtmlOwnerStartTitle = resource.Title;
                    a.EmailHtmlOwnerStartSubTitle = resource.SubTitle;
                    a.SmsOwnerStartMessage = resource.SmsMessage;
                });
                break;
            case HtmlTemplateType.nowyBezZastepcy:
                applications.ForEach(a =>
                {
                    a.EmailHtmlOwnerStartNoDeputy = resource.Content;
                    a.EmailHtmlOwnerStartNoDeputyTitle = resource.Title;
                    a.EmailHtmlOwnerStartNoDeputySubTitle = resource.SubTitle;
                    a.SmsOwnerStartNoDeputyMessage = resource.SmsMessage;
                });
                break;
            case HtmlTemplateType.akceptacjaZastepcy:
                applications.ForEach(a =>
                {
                    a.EmailHtmlAcceptanceDeputy = resource.Content;
                    a.EmailHtmlAcceptanceDeputyTitle = resource.Title;
                    a.EmailHtmlAcceptanceDeputySubTitle = resource.SubTitle;
                    a.SmsAcceptanceDeputyMessage = resource.SmsMessage;
                });
                break;
            case HtmlTemplateType.anulowany:
                applications.ForEach(a =>
                {
                    a.EmailHtmlCanceled = resource.Content;
                    a.EmailHtmlCanceledTitle = resource.Title;
                    a.EmailHtmlCanceledSubTitle = resource.SubTitle;
                    a.SmsCanceledMessage = resource.SmsMessage;
                });
                break;
            case HtmlTemplateType.odrzucony:
                applications.ForEach(a =>
                {
                    a.EmailHtmlRejected = resource.Content;
                    a.EmailHtmlRejectedTitle = resource.Title;
                    a.EmailHtmlRejectedSubTitle = resource.SubTitle;
                    a.SmsRejectedMessage = resource.SmsMessage;
                });
                break;
            case HtmlTemplateType.zaakceptowanyZastepca:
                applications.ForEach(a =>
                {
                    a.EmailHtmlDeputyAccepted = resource.Content;
                    a.EmailHtmlDeputyAcceptedTitle = resource.Title;
                    a.EmailHtmlDeputyAcceptedSubTitle = resource.SubTitle;
                    a.SmsDeputyAcceptedMessage = resource.SmsMessage;
                });
                break;
            case HtmlTemplateType.akceptacjaPrzelozonego:
                applications.ForEach(a =>
                {
                    a.EmailHtmlAcceptanceUser = resource.Content;
                    a.EmailHtmlAcceptanceUserTitle = resource.Title;
                    a.EmailHtmlAcceptanceUserSubTitle = resource.SubTitle;
                    a.SmsAcceptanceUserMessage = resource.SmsMessage;
                });
                break;
            case HtmlTemplateType.akceptacjaPrzelozonegoBrakOstatniejOsobyAkceptujacej:
                applications.ForEach(a =>
                {
                    a.EmailHtmlAcceptanceUserWithoutLastAcceptancePerson = resource.Content;
                    a.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonTitle = resource.Title;
                    a.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonSubTitle = resource.SubTitle;
                    a.SmsAcceptanceUserWithoutLastAcceptancePersonMessage = resource.SmsMessage;
                });
                break;
            case HtmlTemplateType.wymuszaneZastepstwo:
                applications.ForEach(a =>
                {
                    a.EmailHtmlAcceptanceDeputyForce = resource.Content;
                    a.EmailHtmlAcceptanceDeputyForceTitle = resource.Title;
                    a.EmailHtmlAcceptanceDeputyForceSubTitle = resource.SubTitle;
                    a.SmsAcceptanceDeputyForceMessage = resource.SmsMessage;
                });
                break;
            case HtmlTemplateType.zaakceptowany:
                applications.ForEach(a =>
                {
                    a.EmailHtmlOwnerEnd = resource.Content;
                    a.EmailHtmlOwnerEndTitle = resource.Title;
                    a.EmailHtmlOwnerEndSubTitle = resource.SubTitle;
                    a.SmsOwnerEndMessage = resource.SmsMessage;
                });
                break;
            case HtmlTemplateType.wyslanyDoErp:
                applications.ForEach(a =>
                {
                    a.EmailHtmlSentToErp = resource.Content;
                    a.EmailHtmlSentToErpTitle = resource.Title;
                    a.EmailHtmlSentToErpSubTitle = resource.SubTitle;
                    a.SmsSentToErpMessage = resource.SmsMessage;
                });
                break;
            case HtmlTemplateType.bladWyslaniaDoErp:
                applications.ForEach(a =>
                {
                    a.EmailHtmlRemovedFromErp = resource.Content;
                    a.EmailHtmlRemovedFromErpTitle = resource.Title;
                    a.EmailHtmlRemovedFromErpSubTitle = resource.SubTitle;
                    a.SmsRemovedFromErpMessage = resource.SmsMessage;
                });
                break;
            case HtmlTemplateType.UploadedAttachment:
                applications.ForEach(a =>
                {
                    a.EmailHtmlAttachmentUploaded = resource.Content;
                    a.EmailHtmlAttachmentUploadedTitle = resource.Title;
                    a.EmailHtmlAttachmentUploadedSubTitle = resource.SubTitle;
                    a.SmsAttachmentUploadedMessage = resource.SmsMessage;
                });
                break;
            case HtmlTemplateType.ErpError:
                applications.ForEach(a =>
                {
                    a.EmailHtmlErpError = resource.Content;
                    a.EmailHtmlErpErrorTitle = resource.Title;
                    a.EmailHtmlErpErrorSubTitle = resource.SubTitle;
                    a.SmsErpErrorMessage = resource.SmsMessage;
                });
                break;
            // none or an unknown value changes nothing, yet the commit and the full cache reload
            // below still run.
            case HtmlTemplateType.none:
            default:
                break;
        }

        await _repository.Commit();
        // Every cached definition is reloaded, not only this company's, since the slot changed on
        // many applications at once.
        await _applicationCache.Load(_context, false);

        return Ok();
    }

    /// <summary>
    /// Request body for CopyHtmlTemplate. All four values are nullable and are written as they are.
    /// </summary>
    public class HtmlResource
    {
        public string? Title { get; set; }
        public string? SubTitle { get; set; }
        public string? Content { get; set; }
        public string? SmsMessage { get; set; }
    }

    /// <summary>
    /// Picks which template slot CopyHtmlTemplate overwrites. It is bound from the route, which
    /// accepts the member name or its number.
    /// </summary>
    public enum HtmlTemplateType
    {
        /// <summary>
        /// The default value 0, so an unset value selects no slot.
        /// </summary>
        none,
        nowy,
        nowyBezZastepcy,
        akceptacjaZastepcy,
        anulowany,
        odrzucony,
        zaakceptowanyZastepca,
        akceptacjaPrzelozonego,
        akceptacjaPrzelozonegoBrakOstatniejOsobyAkceptujacej,
        wymuszaneZastepstwo,
        zaakceptowany,
        wyslanyDoErp,
        bladWyslaniaDoErp,
        UploadedAttachment,
        ErpError
    }
}
