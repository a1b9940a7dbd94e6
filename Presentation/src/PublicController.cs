/*
 * Exposes a company-scoped HTTP API for synchronizing employees and groups, exporting users,
 * structure, request definitions, submitted requests, HR data, RCP entries and schedules, and for
 * importing, cancelling and assigning data. Reads mostly come from in-memory caches keyed by the
 * caller's company id from the base controller, not from the database. Writes go through
 * repositories or the unit of work, then refresh caches and notify SignalR clients. Several
 * endpoints only forward a command or query to Mediator and wrap its result with FromResultAsync.
 */
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Attributes;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Group;
using Application.Core.Solid.Cache;
using Application.Core.Solid.HrComponent;
using Application.Signalr;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization;
using Application.CaApplication.Public.Queries.ExportUserHrData;
using Application.CaApplication.UserApplications.Commands;
using Application.CaApplication.WorkTimes.Queries.ExportRcp;
using Application.Core.Models.Dto;
using Application.Core.Models;
using Domain;
using Domain.Enums;
using Domain.Helpers;

namespace Presentation.Controllers;

/// <summary>
/// Every action needs an authenticated caller; the per-action policies add permission checks on top
/// of this.
/// </summary>
[Authorize]
[Route("api/[controller]")]
[ApiController]
public class PublicController : CoreController
{
    /// <summary>
    /// Shared in-memory store of users, structure users and structure/contact-module info, read by
    /// most endpoints instead of the database and updated after writes.
    /// </summary>
    private readonly Application.Core.Container.ICache _cache;
    private readonly IApplicationUserRepository _userRepository;
    private readonly IRepositoryWrapper _repository;
    private readonly Application.Abstractions.IUnitOfWork _unitOfWork;
    private readonly ICompanyRepository _companyRepository;
    private readonly IAppHubService _hub;
    /// <summary>
    /// Cache of request definitions, filtered per company by GetByCompanyId.
    /// </summary>
    private readonly ICacheService<Domain.Application, Domain.ApplicationBase> _applicationCache;
    /// <summary>
    /// Cache of submitted user requests, looked up by definition list in GetApplications.
    /// </summary>
    private readonly ICacheService<Domain.UserApplication, UserApplicationCacheModel> _userApplicationCache;
    private readonly Application.Abstractions.IAppDbContext _context;
    /// <summary>
    /// Group cache used for structure export and for toggling a manager's group role.
    /// </summary>
    private readonly IGroupManager _groupManager;
    private readonly ICacheManager _cacheManager;
    /// <summary>
    /// Resolves the live SignalR connections of a user within a company.
    /// </summary>
    private readonly IHubConnectionService _hubConnectionService;
    private readonly ILogger<PublicController> _logger;
    private readonly IWorkTimeRepository _workTimeRepository;
    private readonly IUserApplicationRepository _userApplicationRepository;
    private readonly IExportSchedulesService _exportSchedulesService;

    /// <summary>
    /// All collaborators come from dependency injection and are stored without checks.
    /// </summary>
    public PublicController(Application.Core.Container.ICache cache, 
        IApplicationUserRepository userRepository,
        IRepositoryWrapper repository, 
        Application.Abstractions.IUnitOfWork unitOfWork,
        ICompanyRepository companyRepository, 
        IAppHubService hub,
        ICacheService<Domain.Application, ApplicationBase> applicationCache,
        ICacheService<Domain.UserApplication, UserApplicationCacheModel> userApplicationCache,
        Application.Abstractions.IAppDbContext context,
        IGroupManager groupManager,
        ICacheManager cacheManager,
        IHubConnectionService hubConnectionService,
        ILogger<PublicController> logger,
        IWorkTimeRepository workTimeRepository,
        IUserApplicationRepository userApplicationRepository,
        IExportSchedulesService exportSchedulesService)
    {
        _cache = cache;
        _userRepository = userRepository;
        _repository = repository;
        _unitOfWork = unitOfWork;
        _companyRepository = companyRepository;
        _hub = hub;
        _cacheManager = cacheManager;
        _applicationCache = applicationCache;
        _userApplicationCache = userApplicationCache;
        _context = context;
        _groupManager = groupManager;
        _hubConnectionService = hubConnectionService;
        _logger = logger;
        _workTimeRepository = workTimeRepository;
        _userApplicationRepository = userApplicationRepository;
        _exportSchedulesService = exportSchedulesService;
    }
    
    /// <summary>
    /// Synchronizacja pracowników: użytkownicy i struktura organizacyjna.
    /// Wymaga uprawnienia 84c
    /// </summary>
    [Authorize(Policy = AuthRoles.CanPublicUserGroupImport)]
    [HttpPost("import")]
    [AutoTrim]
    public async Task<IActionResult> Import([FromBody] PublicImportModel resource)
    {
        // CompanyId and UserId are the caller's, so the synchronization runs for the caller's
        // company and is attributed to the caller.
        var company = await _companyRepository.FindByIdAsync(CompanyId);
        var user = await _userRepository.FindByIdAsync(UserId);

        // BirthDate must be exactly "yyyy-MM-dd", parsed with the invariant culture, so
        // "1990-05-17" parses but "17.05.1990" throws FormatException and aborts the whole import
        // before synchronization starts.
        var importModel = new SynchronizationModel
        {
            Users = resource.Users.Select(u => new SynchronizationUser
            {
                Blocked = u.Blocked,
                Email = u.Email,
                Pesel = u.Pesel,
                Phone = u.Phone,
                BirthDate = DateTime.ParseExact(u.BirthDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),
                FirstName = u.FirstName,
                LastName = u.LastName,
                UserName = u.UserName,
                LoginAD = u.LoginAd,
                ForeignId = u.ForeignId
            }).ToList(),
            Groups = resource.Groups.Select(g => new Domain.SynchronizationGroup
            {
                ImportName = g.Name,
                ForeignId = g.ForeignId,
                ForeignIdGuid = g.ForeignIdGuid,
                Users = g.Users.ToList()
            }).ToList()
        };

        // On a false result the request ends with 400, skipping the cache reload and the stop
        // signal below.
        if (await _companyRepository.Synchronization(importModel, company, user, _hub) == false)
        {
            return BadRequest("Synchronization error;");
        }

        // All caches are reloaded concurrently and awaited before anything else, so the cache
        // reads that follow see the imported users and groups.
        await Task.WhenAll(_cacheManager.LoadAllTasks());
        
        // Only the calling user's connections in this company are told that synchronization has
        // stopped.
        var connections = _hubConnectionService.GetAllConnectionsByUserId(CompanyId, UserId);
        await _hub.Send(connections, ImportSignalRMethods.StopSynchronization);

        // Structure and contact-module info is read again and written into the cache for this
        // company.
        var infoStructureAndContacModule = await _companyRepository.GetInfoStructureAndContacModule(CompanyId);
        _cache.FillStructureAndContactModule(CompanyId, infoStructureAndContacModule);

        return Ok();
    }

    /// <summary>
    /// użyj tego samego parametru z filtrowaniem do pobrania danych z tego wywołania i podmiany na stronie
    /// </summary>
    [Authorize(Policy = AuthRoles.CanPublicUserFindByEmail)]
    [HttpGet("user")]
    public IActionResult FindUser([FromQuery] PublicFindUserFilter filter)
    {
        // At least one of Email or Id is required; when both are given, Id wins and Email is
        // ignored.
        if (string.IsNullOrWhiteSpace(filter.Email) && string.IsNullOrWhiteSpace(filter.Id))
        {
            return BadRequest();
        }

        Guid companyId = GuidCompanyId;

        if (!string.IsNullOrWhiteSpace(filter.Id))
        {
            // A user found by id still gets 404 unless one of their company links belongs to the
            // caller's company.
            ApplicationUser? user = _cache.FindUser(filter.Id);
            if (user is null || !user.ApplicationUserCompany.Any(c => c.CompanyId == companyId))
            {
                return NotFound();
            }
            var resultTemp = new PublicUserDetails(user, companyId, filter.Pesel);
            return Ok(resultTemp);
        }

      var users = _cache.GetUsersByCompany(companyId, false);

        // First assumes every user returned for the company has a link to it; a user without one
        // would make it throw.
        var userCompanies = users.Select(c => c.ApplicationUserCompany.First(com => com.CompanyId == companyId));

        var userRefs = userCompanies
          .Where(u => u.Email != null && u.Email.Equals(filter.Email, StringComparison.InvariantCultureIgnoreCase)).Take(2).ToList();
        var userRef = userRefs.Count == 1 ? userRefs[0] : null;

        if (userRef == null)
        {
            return NotFound();
        }
        // userRef was taken from these same users, so this First always finds its owner.
        var userByEmail = users.First(c => c.Id == userRef.ApplicationUserId);
        var result = new PublicUserDetails(userByEmail, companyId, filter.Pesel);
        return Ok(result);
    }

    /// <summary>
    /// użyj tego parametru z onlyActive=true żeby pobrać tylko pracowników aktualnie zatrudnionych
    /// </summary>
    [Authorize(Policy = AuthRoles.CanPublicUserExport)]
    [HttpGet("user/export")]
    public IActionResult ExportUsers([FromQuery] ExportUsersParams @params)
    {
        Guid companyId = GuidCompanyId;

        // All users of the caller's company, active or not, until the OnlyActive filter below.
        IEnumerable<ApplicationUser> users = _cache.GetUsersByCompany(companyId).AsEnumerable();
        // Looks for the company's HR component whose name equals the user-card element name,
        // ignoring case; its id, or null when none exists, is handed to every exported row.
        var hrElement = _cacheManager.HrComponentCache.GetCache().FirstOrDefault(c => c.Name.Equals(Constants.HrElements.UserCardElementName(), StringComparison.OrdinalIgnoreCase) && c.CompanyId == companyId);
        int? cardElementId = hrElement?.Id;

        // With OnlyActive, users disabled in this company are dropped; otherwise they are
        // included.
        if (@params.OnlyActive)
        {
            users = users.Where(x => !x.Disabled(companyId));
        }

        // The projection stays lazy and runs while the response is serialized.
        IEnumerable<PublicUserExportView> result = users.Select(x => new PublicUserExportView(x, companyId, cardElementId));
        return Ok(result);
    }
    

    /// <summary>
    /// Pobranie istniejących grup wraz z przypisanymi pracownikami
    /// </summary>
    [Authorize(Policy = AuthRoles.CanPublicStructureExport)]
    [HttpGet("structure/export")]
    public IActionResult ExportStructure()
    {
        var companyId = GuidCompanyId;

        var result = new List<GroupMinimalResource>();
        var usersList = _cache.GetStructureUsers(companyId);

        // Only groups whose CompanyId equals the caller's company are exported.
        var groupsByCompany = _groupManager.Groups.Where(x => x.CompanyId == companyId).ToList();
        // The current local time is captured once so every deputy check in the loop uses the same
        // instant.
        var ticks = DateTime.Now.Ticks;

        foreach (GroupCacheModel groupCacheModel in groupsByCompany)
        {
            var group = new GroupMinimalResource
            {
                Id = groupCacheModel.Id, 
                Name = groupCacheModel.Name,
                ParentGroupId = groupCacheModel.ParentGroupId
            };
            // Each group member becomes one entry, so a user in several groups appears in each of
            // them.
            foreach (var userGroupRef in groupCacheModel.Users)
            {
                // First expects every group member to be among the structure users of the company.
                var user = usersList.First(c => c.Id == userGroupRef.UserId);
                var managerIdBase = user.Company.ManagerId;
                // The deputy is the first whose period includes now, both ends inclusive; with
                // none current, DeputyId is null.
                var managerIdDeputy = user.Company.Deputies.FirstOrDefault(c => ticks >= c.StartDate.Ticks && ticks <= c.EndDate.Ticks)?.UserId;
                // Worker and Manager are true when either the manual flag or its ERP counterpart
                // is set.
                group.Users.Add(new ApplicationUserGroupMinimalResource()
                {
                    UserId = userGroupRef.UserId,
                    GroupId = groupCacheModel.Id,
                    Worker = userGroupRef.Worker || userGroupRef.WorkerErp,
                    Manager = userGroupRef.Manager || userGroupRef.ManagerErp,
                    ManagerId = managerIdBase,
                    DeputyId = managerIdDeputy
                });
            }

            result.Add(group);
        }

        return Ok(result);
    }

    /// <summary>
    /// Ustawianie lub zdejmowanie menadżera pracownika. Menadżer nie może należeć do struktury pracownika.
    /// </summary>
    [Authorize]
    [HttpPut("group/manager")]
    public async Task<IActionResult> AssignManager([FromBody] AssignManagerBody body)
    {
        // Either administration rights or the change-manager permission is enough; without both,
        // the request gets 401.
        if (!CanAdministration() && !CanPublicGroupChangeManager())
        {
            return Unauthorized();
        }

        string? managerId = body.ManagerId;
        string? userId = body.UserId;

        Guid companyId = GuidCompanyId;
        // With a WizardId, the company whose structure and user link are changed is the wizard's
        // company instead of the caller's.
        if (body.WizardId is not null)
        {
            var wizard = await _context.Wizards.Select(c => new
            {
                c.Id,
                c.CompanyId
            }).FirstOrDefaultAsync(c => c.Id == body.WizardId.Value);

            companyId = wizard.CompanyId;
        }
        
        var user = await _userRepository.FindByIdAsync(userId);
        // The manager comes from the cache, while the user is loaded through the repository so
        // changes to it can be saved.
        var manager = _cache.Find(managerId);

        if (user is null)
        {
            return NotFound("User not found");
        }

        // The user's structure is rebuilt with all three flags false; a manager inside that
        // structure is refused, but in wizard mode the refusal is a silent 200 with nothing
        // changed.
        var accesibleUsers = _repository.User.BuildUserStructure(companyId, user, false,  false, false);

        if (accesibleUsers.Structure.Any(id => id == managerId))
        {
            if (body.WizardId is not null)
            {
                return Ok();
            }
            return BadRequest("Nie mogę przypisać uzytkownika który jest w strukturzę pracownika.");
        }

        // First expects the user to have a link to the target company.
        var userRef = user.ApplicationUserCompany.First(c => c.CompanyId == companyId);

        // Sending the current manager again clears it; any other value sets it and marks it
        // manual. With current manager "A": body "A" clears it and resets the flag, body "B" sets
        // "B" with the flag true, and a null body sets null with the flag true.
        if (userRef.ManagerId == managerId)
        {
            userRef.ManagerId = null;
            userRef.ManagerAssignedManually = false;
        }
        else
        {
            userRef.ManagerId = managerId;
            userRef.ManagerAssignedManually = true;
        }
        
        // The link change is saved before the user is loaded again, so the cache and clients
        // receive the saved state.
        await _unitOfWork.CompleteAsync();
        
        user = await _userRepository.FindByIdAsync(userId);
        _cache.UpdateOrCreateUser(user);

        // Clients get the updated user together with the company's structure info, then a full
        // reload signal for the company.
        await _hub.UserUpdate(user, companyId.ToString(), await _companyRepository.LoadInfoStructureAndContacModule(companyId.ToString()));
        await _hub.ReloadAllData(companyId.ToString());

        // In wizard mode the manager's role in the user's department group is brought in line with
        // the change.
        if (body.WizardId is not null)
        {
            var departmentId = user.GetDepartmentId(companyId);

            // A user without a department ends the wizard step with no group change.
            if (departmentId is null)
            {
                return Ok();
            }

            // After a clear, the manager's department role is toggled only when they have no
            // workers left in that department.
            if (userRef.ManagerAssignedManually == false)
            {
                if (_groupManager.HasWorkersInGroup(manager.Id, departmentId.Value, companyId))
                {
                    return Ok();
                }

                await _groupManager.ToggleUserGroupManager(departmentId.Value, manager.Id, UserId);
                return Ok();
            }
            else
            {
                // After an assignment, the manager's department role is toggled only when they are
                // not already a manager of that group; the caller's id is passed as the third
                // argument.
                var managerGroup = manager.Groups.FirstOrDefault(c => c.GroupId == departmentId.Value);
                if (managerGroup is not null && managerGroup.IsManager())
                {
                    return Ok();
                }
                
                await _groupManager.ToggleUserGroupManager(departmentId.Value, manager.Id, UserId);
            } 
        }

        return Ok();
    }

    /// <summary>
    /// Streams the company's request definitions from the database one by one as they are read; ids
    /// come from the definitions cache, and only the class-level authentication applies.
    /// </summary>
    [HttpGet("test")]
    public async IAsyncEnumerable<Domain.Application> ExportApplicationsDefinitions()
    {
        var applicationIds = GetCompanyApplicationIds();
        await foreach (var app in _context.Applications.Where(a => applicationIds.Contains(a.Id)).AsAsyncEnumerable())
        {
            yield return app;
        }
    }
    /// <summary>
    /// Same result as the streaming action, but loaded into an array first and returned in one
    /// response.
    /// </summary>
    [HttpGet("testNoChunk")]
    public async Task<IActionResult> ExportApplicationsDefinitionsNoChunkedVer()
    {
        var applicationIds = GetCompanyApplicationIds();
        var applications = await _context.Applications.Where(a => applicationIds.Contains(a.Id)).ToArrayAsync();
        return Ok(applications);
    }

    /// <summary>
    /// Ids of the cached request definitions that belong to the caller's company.
    /// </summary>
    private List<int> GetCompanyApplicationIds()
    {
        return _applicationCache.GetCache().GetByCompanyId(GuidCompanyId).Select(a => a.Id).ToList();
    }
    

    /// <summary>
    /// Pobranie wszystkich definicji wniosków z aplikacji, opcjonalnie z filtrowaniem po nazwie
    /// </summary>
    [Authorize(Policy = AuthRoles.CanPublicApplicationDefinitions)]
    [HttpGet("application/definition")]
    public IActionResult GetApplicationDefinition([FromQuery] string? name)
    {
        var definitions = _applicationCache.GetCache().GetByCompanyId(GuidCompanyId);
        
        // A non-blank name keeps definitions whose name contains it, ignoring case; a blank or
        // missing name returns all of them.
        if (!string.IsNullOrWhiteSpace(name))
        {
            definitions = definitions.Where(x => x.Name.Contains(name, StringComparison.OrdinalIgnoreCase));
        }
        
        return Ok(definitions.Select(a => a.MapToPublicApplicationResponse()));
    }

    /// <summary>
    /// Masowy import wniosków do bazy danych
    /// </summary>
    [Authorize(Policy = AuthRoles.CanPublicUserApplicationImport)]
    [HttpPost("application")]
    public async Task<IActionResult> ImportUserApplications([FromBody] List<PublicUserApplicationImportModel> events)
    {

        // Each request is imported for the caller's company and attributed to the caller; the
        // repository's result is returned as is.
        var result = await _userApplicationRepository.ImportPublicUserApplications(GuidCompanyId, UserId, events);
        
        return Ok(result);
    }

    /// <summary>
    /// Anulowanie wniosków w których znajdują się podane id
    /// </summary>
    [Authorize(Policy = AuthRoles.CanPublicUserApplicationCancel)]
    [HttpPost("application/cancel")]
    public Task<IActionResult> CancelUserApplications([FromBody] List<int> ids)
    {
        // Only the ids reach the command; its result becomes the response through FromResultAsync.
        return FromResultAsync(Mediator.Send(new CancelUserApplicationsPublicCommand(ids)));
    }

    /// <summary>
    /// Wyświetlanie listy wniosków które zostały wprowadzone w systemie
    /// </summary>
    [Authorize(Policy = AuthRoles.CanPublicApplication)]
    [HttpGet("application")]
    public IActionResult GetApplications([FromQuery] PublicGetApplicationsFilter filter)
    {
        // Missing dates leave the range open, from DateTime.MinValue to DateTime.MaxValue.
        DateTime startDate = DateTime.MinValue;
        DateTime endDate = DateTime.MaxValue;
        
        if (filter.StartDate.HasValue)
        {
            startDate = filter.StartDate.Value.ToDateTime();
        }

        if (filter.EndDate.HasValue)
        {
            endDate = filter.EndDate.Value.ToDateTime();
        }

        // An end before the start is moved to the start, so start 10 March and end 5 March become
        // a single instant on 10 March.
        if (endDate < startDate)
        {
            endDate = startDate;
        }

        Guid companyId = GuidCompanyId;

        // Null entries are dropped first so the trimming and lowercasing below cannot fail on
        // them.
        filter.Applications = filter.Applications.Where(application => application != null).ToList();
        filter.UserIds = filter.UserIds.Where(userId => userId != null).ToList();
       
        for (int i = 0; i < filter.Applications.Count; i++)
        {
            // Names are trimmed and lowercased, matching how definition names are compared below,
            // so " Leave " selects a definition named "leave".
            filter.Applications[i] = filter.Applications[i].Trim().ToLower();
        }

        // An empty name list selects all of the company's definitions.
        var definitions = _applicationCache.GetCache().GetByCompanyId(companyId)
          .Where(application => filter.Applications.Count == 0 || filter.Applications.Contains(application.Name.Trim().ToLower())).ToList();
        
        // Without Size there is no paging and Page is ignored; Page defaults to 1.
        int pageSize = filter.Size ?? int.MaxValue;
        int page = filter.Page ?? 1;

        // A null createdDate disables the creation-date filter below.
        var createdDate = filter.CreatedDate.ToDateTime();

        var users = _cache.GetUsersByCompany(companyId);

        // Empty id, status and ERP-status lists impose no filter. A request is kept when its start
        // or end date falls in the range, or when it begins before and ends after the whole range.
        // Sorting by Id keeps the order the same for every page.
        var applications = _userApplicationCache.GetCache().GetByDefinitions(definitions)
          .ApplyRemovedFromErpPermissions(CanApplicationRemovedFromErp())
          .Where(application => createdDate is null || application.Created >= createdDate)
          .Where(application => filter.UserIds.Count == 0 || filter.UserIds.Contains(application.OwnerId))
          .Where(application => filter.Statuses.Count == 0 || filter.Statuses.Contains(application.Status))
          .Where(application => filter.SynchronizationStatuses.Count == 0 || filter.SynchronizationStatuses.Contains(application.ErpStatus))
          .Where(application =>
              application.StartDate.Between(startDate, endDate) ||
              application.EndDate.Between(startDate, endDate) ||
              (application.StartDate < startDate && application.EndDate > endDate))
          .OrderBy(c => c.Id)
          .Select(application => new
          {
              application.Id,
              application.OwnerId,
              application.ApplicationId,
              StartDate = application.StartDate.ToUnixTimestamp(),
              EndDate = application.EndDate.ToUnixTimestamp(),
              TimeStart = application.GetStartTimeString(),
              TimeEnd = application.GetEndTimeString(),
              application.Status,
              Acceptances = application.Acceptances.Select(x =>
              {
                  // Each acceptance gets the approver's user name from their link to this company
                  // and their domain user; both are null when the approver is not among the
                  // company's users.
                  var userAccept = users.FirstOrDefault(user => user.Id == x.UserId);

                  string? loginAcceptUser = userAccept?.ApplicationUserCompany.FirstOrDefault(c => c.CompanyId == companyId)?.UserName;
                  string? userIdAcceptUser = users.FirstOrDefault(user => user.Id == x.UserId)?.DomainUser;
                  return new
                  {
                      UserId = x.UserId,
                      UserLogin = loginAcceptUser,
                      UserDomain = userIdAcceptUser,
                      x.Status,
                      DateTime = x.DateTime.ToUnixTimestamp()
                  };
              }),
              application.ErpStatus,
              application.Substantiation,
              application.Created
          }).ToList();

        // TotalCount is taken before paging, so it counts all matches; Size 20 and Page 3 return
        // matches 41 to 60.
        var count = applications.Count;
        if (pageSize != int.MaxValue)
        {
            applications = applications.Skip(pageSize * (page - 1)).Take(pageSize).ToList();
        }

        var result = new
        {
            TotalCount = count,
            Result = applications.Select(application =>
            {
                // Login, domain user and display name of the owner are looked up among the
                // company's users and are null when the owner is not among them.
                var user = users.FirstOrDefault(x => x.Id == application.OwnerId);
                string? loginUser = user?.ApplicationUserCompany.FirstOrDefault(c => c.CompanyId ==  companyId)?.UserName;
                string? userIdUser = users.FirstOrDefault(x => x.Id == application.OwnerId)?.DomainUser;

                // ApplicationName uses First, so every request kept here must have its definition
                // in the filtered definition list.
                return new
                {
                    application.Id,
                    OwnerId = application.OwnerId,
                    UserLogin = loginUser,
                    UserDomain = userIdUser,
                    UserName = users.FirstOrDefault(x => x.Id == application.OwnerId)?.DisplayName,
                    ApplicationName = definitions.First(c => c.Id == application.ApplicationId).Name,
                    application.StartDate,
                    application.EndDate,
                    application.Acceptances,
                    application.TimeStart,
                    application.TimeEnd,
                    application.Status,
                    SynchronizationStatus = application.ErpStatus,
                    application.Substantiation,
                    CreatedDate = application.Created.ToUnixTimestamp()
                };
            })
        };

        return Ok(result);
    }

    /// <summary>
    /// Wyświetlanie wszystkich szablonów ocen HR - zarówno definicji jak i elementów
    /// </summary>
    [Authorize(Policy = AuthRoles.CanPublicHrComponentGetDefinitions)]
    [HttpGet("hrcomponent/definitions")]
    public Task<IActionResult> GetHrComponentDefinitions()
    {
        // The query takes no parameters; the company context is not passed here.
        return FromResultAsync(Mediator.Send(new Application.CaApplication.Public.Queries.GetHrComponentDefinitions.PublicApiGetHrComponentDefinitionsQuery()));
    }

    /// <summary>
    /// Wyświetlanie danych HR szczegółowo
    /// </summary>
    [Authorize(Policy = AuthRoles.CanPublicHrComponentExportUserData)]
    [HttpGet("hrcomponent/export")]
    public Task<IActionResult> ExportHrComponentUserData([FromQuery] string? userId = null, [FromQuery] DateTime? startDate = null, [FromQuery] DateTime? endDate = null)
    {
        // The optional user id and dates reach the query unchanged; none of them is required.
        return FromResultAsync(Mediator.Send(new PublicApiExportUserHrDataQuery(userId, startDate, endDate)));
    }

    /// <summary>
    /// RCP
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministrationImport)]
    [HttpGet("rcp")]
    public async Task<IActionResult> ExportRcp([FromQuery] DateTime? startDate)
    {
        // Any failure is logged by its message and rethrown as SepException with the same message.
        try
        {
            var response = await Mediator.Send(new PublicRcpQuery(GuidCompanyId, startDate)); 
            return Ok(response);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex.Message);
            throw new SepException(ex.Message);
        }
    }

    /// <summary>
    /// RCP - import RCP
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministrationImport)]
    [HttpPost("rcp")]
    public Task<IActionResult> ImportRcp([FromBody] List<TransportRcpModel> models)
    {
        // The import runs in the repository for the caller's company, and its result is wrapped by
        // FromResultAsync.
        return FromResultAsync(_workTimeRepository.ImportDayMultipleRcpAsync(GuidCompanyId, models));
    }

    /// <summary>
    /// Pobranie zmian harmonogramów w zakresie dat
    /// </summary>
    [Authorize(Policy = AuthRoles.CanPublicScheduleExport)]
    [HttpGet("schedule/export")]
    public async Task<IActionResult> ExportSchedules([FromQuery] DateOnly startDate, [FromQuery] DateOnly endDate, CancellationToken cancellationToken)
    {
        // The false and null arguments stay fixed for this endpoint, and the cancellation token
        // lets an aborted request stop the export.
        var data = await _exportSchedulesService
            .GetWorkHoursToExportAsync(GuidCompanyId, startDate, endDate, false, null, cancellationToken);

        // Each row is reduced to user id, ERP id and hours.
        return Ok(data.Select(x => new
        {
            x.UserId,
            x.ErpId,
            Hours = x.Hours
        }));
    }
    
    /// <summary>
    /// UserId and ManagerId are user ids; a non-null WizardId switches AssignManager to the
    /// wizard's company and its silent-success handling.
    /// </summary>
    public class AssignManagerBody
    {
        public string? UserId { get; set; }
        public string? ManagerId { get; set; }
        public int? WizardId { get; set; }
    }
}
