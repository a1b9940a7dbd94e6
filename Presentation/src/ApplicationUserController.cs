/*
 * Serves per-company user endpoints under api/ApplicationUser. Each call is scoped to the caller's
 * company through GuidCompanyId and to the caller through UserId. Most actions are thin:
 * work-scheme and schedule calls go to repositories, and rounding settings travel as queries or
 * commands through Mediator, which FromResultAsync turns into responses. User lists come from one
 * grouped-by-department query whose admin flag is decided here from the caller's permissions. The
 * invitation action has its own flow: it combines cached users, stored password notifications and
 * the notification service, then records which sends succeeded.
 */
using Application.Core.Authorization;
using Application.Core.Configuration;
using Application.Core.Repositories;
using Application.Core.Repositories.Group;
using Application.Core.Service;
using Application.Abstractions;
using Application.Core.Container;
using Application.Core.Solid.Cache;
using Application.CaApplication.ApplicationUsers.Commands.UpdateUserRcpSettings;
using Application.CaApplication.ApplicationUsers.Queries.GetApplicationUsersGroupedByDepartment;
using Application.CaApplication.ApplicationUsers.Queries.GetUserRcpSettings;
using Application.CaApplication.ApplicationUsers.Queries.GetUserHrRounding;
using Application.CaApplication.ApplicationUsers.Queries.ValidateUserRcpSettings;
using Application.CaApplication.EventNotifications.Queries;
using Application.Controllers;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Helpers;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.Signalr;
using AutoMapper;
using Domain;
using Domain.Common;
using Domain.Dto;
using Domain.Enums;
using Domain.Helpers;
using Google.Apis.Auth;
using Hangfire;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Domain.Abstractions;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public partial class ApplicationUserController(
    IAppDbContext context,
    ICache cache,
    IHubConnectionService hubConnectionService,
    ISecurityRepository securityRepository,
    IApplicationUserRepository applicationUserRepository,
    ICompanyRepository companyRepository,
#pragma warning disable
    IRepositoryWrapper repository,
#pragma warning restore
    IAppHubService hub,
    IMapper mapper,
    IHrComponentRepository hr,
#pragma warning disable
    IUnitOfWork unitOfWork,
#pragma warning restore
    UserManager<ApplicationUser> userManager,
    IScheduleRepository scheduleRepository,
    IWorkTimeRepository workTimeRepository,
    ICacheService<WorkTime, WorkTimeCacheModel> workTimeCache,
    ICacheService<UserApplication, UserApplicationCacheModel> userApplicationCache,
    ICacheService<Domain.Application, ApplicationBase> applicationCache,
    IGroupManager groupManager,
    ICacheManager cacheManager,
    ILicenseService licenseService,
    ISepLogger sepLogger,
    INotificationService notificationService,
    IUserRepository userRepository,
    ILogger<ApplicationUserController> logger,
    IDateTime dateTime,
    IOptions<BackgroundTaskOptions> options)
    : CoreController
{
    /// <summary>
    /// Options are read once, when the controller is built; _isInternalTest and _brokerHost below
    /// take their values from the same options object, and the profile and update actions use these
    /// readonly fields rather than the constructor parameters.
    /// </summary>
    private readonly BackgroundTaskOptions _options = options.Value;
    private readonly UserManager<ApplicationUser> _userManager = userManager;
    private readonly IScheduleRepository _scheduleRepository = scheduleRepository;
    private readonly IWorkTimeRepository _workTimeRepository = workTimeRepository;
    private readonly ICacheService<WorkTime, WorkTimeCacheModel> _workTimeCache = workTimeCache;
    private readonly ICacheService<UserApplication, UserApplicationCacheModel> _userApplicationCache = userApplicationCache;
    private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache = applicationCache;
    private readonly IGroupManager _groupManager = groupManager;
    private readonly ICacheManager _cacheManager = cacheManager;
    private readonly ILicenseService _licenseService = licenseService;
    private readonly ISepLogger _sepLogger = sepLogger;
    private readonly INotificationService _notificationService = notificationService;
    private readonly IUserRepository _userRepository = userRepository;
    private readonly ILogger<ApplicationUserController> _logger = logger;
    private readonly IDateTime _dateTime = dateTime;
    private readonly IAppDbContext _context = context;
    private readonly ICache _cache = cache;
    private readonly IHubConnectionService _hubConnectionService = hubConnectionService;
    private readonly ISecurityRepository _securityRepository = securityRepository;
    private readonly IApplicationUserRepository _applicationUserRepository = applicationUserRepository;
    private readonly ICompanyRepository _companyRepository = companyRepository;
        
#pragma warning disable
    private readonly IRepositoryWrapper _repository = repository;
#pragma warning restore
    private readonly IAppHubService _hub = hub;
    private readonly IMapper _mapper = mapper;
    private readonly IHrComponentRepository _hr = hr;
#pragma warning disable
    private readonly IUnitOfWork _unitOfWork = unitOfWork;
#pragma warning restore
        
    private readonly bool _isInternalTest = options.Value.InternalBrokerTest;
    private readonly string _brokerHost = options.Value.BrokerHost;

    [Authorize]
    [HttpGet("erpId")]
    public IActionResult GetCurrentUserErpId()
    {
        // The ERP id comes from the user cache rather than the database, so it reflects what the
        // cache last stored; a user missing from the cache or with no foreign ids gives 404.
        var user = _cache.FindUser(UserId);
        if (user?.ForeignIds == null)
            return NotFound("User or foreign IDs not found.");

        // Only the first foreign id whose CompanyId matches the caller's company is returned; e.g.
        // with entries for companies A and B and a caller in B, B's ForeignId is the result.
        var erpId = user.ForeignIds
            .FirstOrDefault(x => x.CompanyId == GuidCompanyId)?.ForeignId;

        if (erpId == null)
            return NotFound("Foreign ID not found for the given company.");

        return Ok(erpId);
    }

    [Authorize]
    [HttpGet("work-scheme/list/{userId}")]
    public List<WorkSchemeListDto> GetWorkSchemeList(string userId)
    {
        var result = _applicationUserRepository.GetWorkSchemeList(GuidCompanyId, userId);
        return result;
    }
        
    [Authorize(Policy = AuthRoles.CanAdministrationUserLocationView)]
    [HttpGet("details/start-location/{userId}")]
    public async Task<IActionResult> GetWorkTimeStartLocation(string userId)
    {
        // Only a blank id is rejected here; the repository call below receives GuidCompanyId along
        // with the id.
        if (string.IsNullOrWhiteSpace(userId))
            return BadRequest("userId is required.");

        var result = await _workTimeRepository.GetWorkTimeStartLocation(GuidCompanyId, userId);

        return Ok(result);
    }

    [Authorize]
    [HttpGet("work-scheme/{id}")]
    public async Task<WorkSchemeDto> GetWorkScheme(int id)
    {
        var result = await _applicationUserRepository.GetWorkScheme(id);
        return result;
    }

    [Authorize(Policy = AuthRoles.CanCalendarUserWorkSchemeEdit)]
    [HttpPost("work-scheme/{userId}")]
    public async Task<IActionResult> CreateWorkScheme(string userId, [FromBody] WorkSchemeDto dto)
    {
        // Any exception from the repository, whatever its type, is logged and answered with 400
        // carrying the exception message as error, instead of surfacing as a 500; the other
        // work-scheme writes follow the same pattern.
        try
        {
            await _applicationUserRepository.CreateWorkScheme(GuidCompanyId, UserId, userId, dto);
            return Ok();
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            return BadRequest(new { error = e.Message });
        }
    }

    [Authorize(Policy = AuthRoles.CanCalendarUserWorkSchemeEdit)]
    [HttpPut("work-scheme/{userId}/{id}")]
    public async Task<IActionResult> UpdateWorkScheme(int id, string userId, [FromBody] WorkSchemeDto dto)
    {
        try
        {
            // Here the edited user id comes before the caller's UserId, the reverse of the order
            // CreateWorkScheme uses, so the arguments must not be swapped when editing either
            // call.
            await _applicationUserRepository.UpdateWorkScheme(id, userId, dto, UserId);
            return Ok();
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            return BadRequest(new { error = e.Message });
        }
    }

    [Authorize(Policy = AuthRoles.CanCalendarUserWorkSchemeEdit)]
    [HttpDelete("work-scheme/{userId}/{id}")]
    public async Task<IActionResult> DeleteWorkScheme(int id, string userId)
    {
        try
        {
            await _applicationUserRepository.DeleteWorkScheme(GuidCompanyId, id, userId);
            return Ok();
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            return BadRequest(new { error = e.Message });
        }
    }

    [Authorize(Policy = AuthRoles.CanCalendarUserWorkSchemeEdit)]
    [HttpPut("work-scheme")]
    public async Task<IActionResult> UpdateWorkSchemeRange([FromBody] UpdateWorkSchemeRangeResource resource)
    {
        try
        {
            // One call covers every id in resource.UserIds with the same scheme from resource.Dto,
            // passing the caller's UserId along with them.
            await _applicationUserRepository.UpdateWorkSchemeRange(GuidCompanyId, UserId, resource.UserIds, resource.Dto);
            return Ok();
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            return BadRequest(new { error = e.Message });
        }
    }

    [Authorize]
    [HttpGet("work-scheme/current/{userId}")]
    public WorkSchemeDto? GetCurrentWorkScheme(string userId, [FromQuery] UnixTimestamp? date = null)
    {
        // With no date, today's date from the server's local clock is used; a supplied Unix
        // timestamp is reduced to its date with ToDateOnly.
        var targetDate = date.HasValue ? date.Value.ToDateOnly() : DateOnly.FromDateTime(DateTime.Today);
        var result = _applicationUserRepository.GetWorkScheme(GuidCompanyId, userId, targetDate);
        return result;
    }

    [Authorize]
    [HttpPost("work-scheme/current-bulk")]
    public Dictionary<string, WorkSchemeDto> GetCurrentWorkSchemesForUsers([FromBody] string[] userIds, [FromQuery] UnixTimestamp? date = null)
    {
        // Each id triggers its own repository lookup. Ids with no scheme on the target date are
        // left out, and a repeated id just writes the same key again. For example, ids [a, b, a]
        // where only a has a scheme give { a: scheme }.
        var targetDate = date.HasValue ? date.Value.ToDateOnly() : DateOnly.FromDateTime(DateTime.Today);
        var result = new Dictionary<string, WorkSchemeDto>();

        foreach (var userId in userIds)
        {
            var scheme = _applicationUserRepository.GetWorkScheme(GuidCompanyId, userId, targetDate);
            if (scheme != null)
            {
                result[userId] = scheme;
            }
        }

        return result;
    }

    [Authorize(Policy = AuthRoles.CanCalendarUserCalendarSettingsRounding)]
    [HttpGet("rcp-settings/{userId}")]
    public Task<IActionResult> GetUserRcpSettings(string userId)
    {
        // FromResultAsync turns the result returned for the query into the HTTP response; reading
        // needs the rounding policy, while the update below needs the separate edit policy.
        return FromResultAsync(Mediator.Send(new GetUserRcpSettingsQuery(userId)));
    }

    [Authorize(Policy = AuthRoles.CanCalendarUserCalendarSettingsRounding)]
    [HttpGet("rcp-settings/{userId}/hr")]
    public Task<IActionResult> GetUserHrRounding(string userId)
    {
        return FromResultAsync(Mediator.Send(new GetUserHrRoundingQuery(userId)));
    }

    [Authorize(Policy = AuthRoles.CanCalendarUserCalendarSettingsRoundingEdit)]
    [HttpPut("rcp-settings/{userId}")]
    public Task<IActionResult> UpdateUserRcpSettings(string userId, [FromBody] UpdateUserRcpSettingsBody body)
    {
        // Entrance and exit options are mapped one to one into command DTOs in their original
        // order, carrying only Type and Step.
        return FromResultAsync(Mediator.Send(new UpdateUserRcpSettingsCommand(
            userId,
            body.EntranceOptions.Select(option => new UpdateUserRcpSettingsOptionDto(option.Type, option.Step)).ToList(),
            body.ExitOptions.Select(option => new UpdateUserRcpSettingsOptionDto(option.Type, option.Step)).ToList())));
    }

    [Authorize(Policy = AuthRoles.CanCalendarUserCalendarSettingsRounding)]
    [HttpPost("rcp-settings/{userId}/validate")]
    public Task<IActionResult> ValidateUserRcpSettings(string userId, [FromBody] ValidateUserRcpSettingsBody body)
    {
        // Validation sends a query, not a command, and is guarded by the view policy rather than
        // the edit policy.
        return FromResultAsync(Mediator.Send(new ValidateUserRcpSettingsQuery(userId, body.EntranceTime, body.ExitTime)));
    }

    [Authorize(Policy = AuthRoles.CanAdministrationUserDetailEdit)]
    [HttpPost("regenerate-passwords")]
    public async Task<IActionResult> RegeneratePasswordForUsers([FromBody] List<string> userIds)
    {
        // A false result from the repository is reported as a bare 500 with no body.
        var result = await _companyRepository.RegenerateFirstPassword(userIds, GuidCompanyId);
        return result ? Ok() : StatusCode(500);
    }

    [Authorize(Policy = AuthRoles.CanAdministrationNotification)]
    [HttpPost("send-invitation")]
    public async Task<IActionResult> SendAccountCreatedMessages([FromBody] string[] userIds)
    {
        // The invitation config is loaded first; if the query did not succeed, null is passed to
        // the notification service in place of a config value.
        var invitationNotificationConfig = await Mediator.Send(new EventNotificationConfigQuery(EventNotificationType.Invitation, GuidCompanyId));

        // Sends go only to requested ids found in the company's cached users that are neither
        // disabled in this company nor blocked; other ids are dropped without any error.
        var filteredUsers = _cache.GetUsersByCompany(GuidCompanyId)
            .Where(x => userIds.Contains(x.Id) && !x.Disabled(GuidCompanyId) && !x.Blocked);

        // Stored password notifications that are not deleted are loaded without change tracking
        // for the remaining users in a single query.
        var notifications = await _context.ApplicationUserPasswordNotifications
            .Where(c => !c.Deleted && filteredUsers.Select(x => x.Id).Contains(c.ApplicationUserId))
            .AsNoTracking().ToArrayAsync();

        var responses = new List<NotificationResponse>();
        var successUserIds = new List<string>();

        foreach (var user in filteredUsers)
        {
            // If a user has several notifications, the oldest by CreatedDate is used; a user with
            // none gets null as the information to send.
            var infoToSend = notifications
                .OrderBy(c => c.CreatedDate).FirstOrDefault(c => c.ApplicationUserId == user.Id)?
                .DecryptPassword();

            // Sends run one user at a time, each awaited before the next, so a slow send delays
            // the rest; every response is kept whether or not it succeeded.
            var response = await _notificationService.PostNewAccountNotificationCode(
                user.Id,
                GuidCompanyId,
                "pl",
                infoToSend,
                240,
                invitationNotificationConfig.Succeeded ? invitationNotificationConfig.Value : null);

            if (response.Successfully)
            {
                successUserIds.Add(user.Id);
            }

            responses.Add(response);
        }

        // If no send succeeded, 400 is returned and nothing is marked as sent. All is true for an
        // empty list, so a request whose users were all filtered out also ends here.
        if (responses.All(x => x.Successfully == false))
        {
            return BadRequest(new { message = "Żadna wiadomość nie dotarła, sprawdź konfigurację skrzynki email lub poprawność wprowadzonych adresów email" });
        }

        // On partial success only the ids whose send succeeded are stamped with _dateTime.Now, and
        // 200 carries a warning message; e.g. three users with one failure mark two.
        if (responses.Any(x => x.Successfully == false))
        {
            await _applicationUserRepository.MarkInvitationSent(_dateTime.Now, successUserIds);
            return Ok(new { message = "Część wiadomości nie dotarła do odbiorców, sprawdź prawidłowość adresów email." });
        }

        // When every send succeeded, all filtered users are marked and 200 returns with no body.
        await _applicationUserRepository.MarkInvitationSent(_dateTime.Now, successUserIds);

        return Ok();
    }

    [Authorize]
    [HttpGet("structure-users")]
    public async Task<IActionResult> GetStructureUsers([FromQuery(Name = "groupByDepartment")] bool groupByDepartment)
    {
        // The structure view always skips disabled users and passes empty group and role filters,
        // so only the admin flag changes what the query returns.
        var adminView = CanStructureAndContactAdminView();

        var query = new GetApplicationUsersGroupedByDepartmentQuery(
            new List<int>(),
            adminView,
            SkipDisabled: true,
            new List<string>());

        var result = await Mediator.Send(query);
        // Without grouping, every department group is flattened into one list, which is then
        // sorted by DisplayName with OrderByPolishCulture.
        if (groupByDepartment)
        {
            return Ok(result);
        }

        var users = new List<ApplicationUserGroupBrief>();
        foreach (var group in result)
        {
            users.AddRange(group.ToUserList());
        }
        
        users = users.OrderByPolishCulture(c => c.DisplayName).ToList();
            
        return Ok(users);
    }

    [Authorize]
    [HttpPost("grouped")]
    public async Task<ICollection<ApplicationUserGroupedByDepartmentContainer>> GetGroupedUsers([FromBody] GetGroupedUsersParams body)
    {
        // && binds tighter than ||. Admin view is granted by CanCalendarTableAdminView alone, or
        // when the caller asks for AllUsers and CanLoadAllUsers allows it; AllUsers false without
        // calendar admin view gives a non-admin query.
        var adminView = CanCalendarTableAdminView() || body.AllUsers && CanLoadAllUsers(_cache.FindUser(UserId), CompanyId, _cache);

        var query = new GetApplicationUsersGroupedByDepartmentQuery(
            body.FilterGroupIds,
            adminView,
            body.SkipDisabled,
            body.FilterByUserRoles,
            body.Region);

        return await Mediator.Send(query);
    }

    [Authorize]
    [HttpPost("grouped/salary")]
    public async Task<ICollection<ApplicationUserGroupedByDepartmentContainer>> GetGroupedUsersSalary([FromBody] List<int> filter)
    {
        // Salary lists take the admin flag from their own permission, always skip disabled users
        // and apply no role filter.
        var adminView = CanSalaryAllUsers();

        var query = new GetApplicationUsersGroupedByDepartmentQuery(filter, adminView, true, new List<string>());
        return await Mediator.Send(query);
    }
        
    [Authorize]
    [HttpGet("schedule/{userId}/{date:timestamp}")]
    public async Task<UserCacheSchedule> GetUserSchedule(string userId, UnixTimestamp date)
    {
        // The timestamp is truncated to midnight with .Date, so any time of day within the same
        // date yields the same schedule request.
        return await _scheduleRepository.GetUserSchedule(GuidCompanyId, userId, date.ToDateTime().Date, true);
    }
}
