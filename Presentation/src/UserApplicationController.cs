/*
 * Exposes HTTP endpoints for the HR items attached to user applications, for returning
 * applications to the ERP queue, and for conflicting dates of an application definition. Mutating
 * endpoints first pass the repository's access predicates for the current user and company. They
 * then apply the change through IUserApplicationRepository, save the shared IAppDbContext, and
 * reload the settlement HR item cache or the user application cache so later reads see the new
 * state. List endpoints map repository results to DTOs and let DevExtreme's DataSourceLoader
 * filter, sort and page them. GetHrItemDxDataSource then reshapes the returned page, adding
 * per-row access flags for the caller.
 */
using AutoMapper;
using Application.Abstractions;
using Application.DevExtreme;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.CalendarResource;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Delegation;
using Application.Core.Services;
using Application.Core.Repositories.Chat;
using Application.Core.Repositories.Job;
using Application.Core.Repositories.Overtimes;
using Application.Core.Repositories.Settlement;
using Application.Core.Solid.Cache;
using Application.Signalr;
using DevExtreme.AspNet.Data;
using Domain;
using Domain.Common;
using Domain.Helpers;
using Domain.UserApplications;
using Domain.Enums;
using FluentValidation;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Presentation.Controllers
{
    [Authorize]
    [Route("api/[controller]")]
    [ApiController]
    public partial class UserApplicationController : CoreController
    {
        private readonly IRepositoryWrapper _repository;
        private readonly IAppDbContext _context;
        private readonly ICache _cache;
        private readonly IApplicationUserRepository _applicationUserRepository;
        private readonly IDelegationCacheService _delegationCacheService;
        private readonly IScheduleRepository _scheduleRepository;
        private readonly IDelegationRepository _delegationRepository;
        private readonly IHrComponentRepository _hrComponentRepository;
        /// <summary>
        /// Cache services pair an entity type with the model they hold; the endpoints below refresh
        /// the user application and settlement HR item caches after writes.
        /// </summary>
        private readonly ICacheService<WorkTime, WorkTimeCacheModel> _workTimeCache;
        private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;
        private readonly ICacheService<UserApplication, UserApplicationCacheModel> _userApplicationCache;
        private readonly ICacheService<Settlement, SettlementCacheModel> _settlementCache;
        private readonly IOvertimeManager _overtimeManager;
        private readonly IHubConnectionService _hub;
        private readonly ILogger<UserApplicationController> _logger;
        private readonly IChatManager _chatManager;
        private readonly IUserApplicationRepository _userApplicationRepository;
        private readonly IApplicationRepository _applicationRepository;
        private readonly IMapper _mapper;
        private readonly ICalendarRepository _calendarRepository;
        private readonly ISepLogger _sepLogger;
        private readonly IUserApplicationOvertimeService _userApplicationOvertimeService;
        private readonly IJobManager _jobManager;

        /// <summary>
        /// Holds the bound settings object itself, taken from IOptions once in the constructor.
        /// </summary>
        private readonly ErpSystemSettings _erpSystemSettings;

        private readonly IHubConnectionService _hubConnectionService;
        private readonly IAppHubService _appHub;

        private readonly IValidator<UserApplicationOvertimeValidationQueryParams> _overtimeQueryParamsValidator;
        private readonly IMemoryCache _memoryCache;
        private readonly IDxFilterService _dxFilterService;

        /// <summary>
        /// Every dependency arrives through dependency injection; the constructor only stores them
        /// and unwraps the settings options.
        /// </summary>
        public UserApplicationController(IRepositoryWrapper repository, IAppDbContext context, ICache cache,
            IApplicationUserRepository applicationUserRepository,
            IDelegationCacheService delegationCacheService,
            IScheduleRepository scheduleRepository,
            IDelegationRepository delegationRepository,
            IHrComponentRepository hrComponentRepository,
            ICacheService<WorkTime, WorkTimeCacheModel> workTimeCache,
            ICacheService<Domain.Application, ApplicationBase> applicationCache,
            ICacheService<UserApplication, UserApplicationCacheModel> userApplicationCache,
            ICacheService<Settlement, SettlementCacheModel> settlementCache,
            IOvertimeManager overtimeManager,
            IHubConnectionService hub,
            ILogger<UserApplicationController> logger,
            IChatManager chatManager,
            IUserApplicationRepository userApplicationRepository,
            IApplicationRepository applicationRepository,
            IMapper mapper,
            ICalendarRepository calendarRepository,
            ISepLogger sepLogger,
            IJobManager jobManager,
            IOptions<ErpSystemSettings> erpSystemSettings,
            IUserApplicationOvertimeService userApplicationOvertimeService,
            IAppHubService appHub,
            IValidator<UserApplicationOvertimeValidationQueryParams> overtimeQueryParamsValidator,
            IHubConnectionService hubConnectionService, IMemoryCache memoryCache, IDxFilterService dxFilterService)
        {
            _repository = repository;
            _context = context;
            _cache = cache;
            _applicationUserRepository = applicationUserRepository;
            _delegationCacheService = delegationCacheService;
            _scheduleRepository = scheduleRepository;
            _delegationRepository = delegationRepository;
            _hrComponentRepository = hrComponentRepository;
            _workTimeCache = workTimeCache;
            _applicationCache = applicationCache;
            _userApplicationCache = userApplicationCache;
            _settlementCache = settlementCache;
            _overtimeManager = overtimeManager;
            _hub = hub;
            _logger = logger;
            _chatManager = chatManager;
            _userApplicationRepository = userApplicationRepository;
            _applicationRepository = applicationRepository;
            _mapper = mapper;
            _calendarRepository = calendarRepository;
            _sepLogger = sepLogger;
            _jobManager = jobManager;
            _userApplicationOvertimeService = userApplicationOvertimeService;
            _erpSystemSettings = erpSystemSettings.Value;
            _appHub = appHub;
            _overtimeQueryParamsValidator = overtimeQueryParamsValidator;
            _hubConnectionService = hubConnectionService;
            _memoryCache = memoryCache;
            _dxFilterService = dxFilterService;
        }



        /// <summary>
        /// Returns one HR item from the settlement HR item cache plus the buttons the caller may
        /// use on it, or 403 when HrItemAccess fails.
        /// </summary>
        [Authorize, HttpGet]
        [Route("hr/{id}")]
        public IActionResult GetHrItemById(int id)
        {
            // Read once into locals so that all access checks in this request use the same user
            // and company.
            var userId = UserId;
            var companyId = GuidCompanyId;
            if (!_userApplicationRepository.HrItemAccess(userId, companyId, id))
                return Forbid();

            var result = _userApplicationRepository.SettlementHrItemCache.Find(id);

            // Accept buttons need a non-blank Value: for Value " " hasValue is false, so both
            // accept flags are false even if the user holds the accept rights.
            var hasValue = !string.IsNullOrWhiteSpace(result.Value);
            // Edit access is checked against the owning user application, not against the HR item
            // id.
            var edit = _userApplicationRepository.UserApplicationAccess(userId, companyId, result.UserApplicationId);
            var showAcceptButton = hasValue && _userApplicationRepository.HrItemAcceptAccess(userId, companyId, id);
            var showAcceptForceButton = hasValue && _userApplicationRepository.HrItemAcceptForceAccess(userId, companyId, id);
            // One HR edit check drives both the edit and the resend buttons.
            var hrEdit = _userApplicationRepository.HrItemEditAccess(userId, companyId, id);
            
            return Ok(new
            {
                item = result,
                access = new
                {
                    edit,
                    showAcceptButton,
                    showAcceptForceButton,
                    showEditButton = hrEdit,
                    showResendButton = hrEdit
                }
            });
        }

        [Authorize, HttpGet]
        [Route("hr/resend/{id}")]
        public async Task<IActionResult> ResendHrItem(int id)
        {
            // Resending needs both general access to the item and edit rights on it; either
            // failing returns 403.
            if (!_userApplicationRepository.HrItemAccess(UserId, GuidCompanyId, id))
                return Forbid();

            if (!_userApplicationRepository.HrItemEditAccess(UserId, GuidCompanyId, id))
                return Forbid();

            await _userApplicationRepository.ResendHrItem(id);
            // Reloads just this item in the settlement HR item cache by filtering on its id.
            await _userApplicationRepository.SettlementHrItemCache.LoadByCondition(c => c.Id == id, _context, true);

            return Ok();
        }

        [Authorize, HttpGet]
        [Route("hr/reject/{id}")]
        public async Task<IActionResult> RejectHrItem(int id)
        {
            var userId = UserId;
            var companyId = GuidCompanyId;
            if (!_userApplicationRepository.HrItemAccess(userId, companyId, id))
                return Forbid();

            // Rejecting is allowed to anyone holding either the normal or the forced accept right;
            // both checks pass true as the extra argument, unlike the accept endpoints.
            if (!_userApplicationRepository.HrItemAcceptAccess(userId, companyId, id, true) &&
                !_userApplicationRepository.HrItemAcceptForceAccess(userId, companyId, id, true))
                return Forbid();

            await _userApplicationRepository.RejectHrItem(id, userId);
            // Changes are saved before the cache reload, so the reload reads the rejected state
            // from the database.
            await _context.SaveChangesAsync();
            await _userApplicationRepository.SettlementHrItemCache.LoadByCondition(c => c.Id == id, _context, true);

            return Ok();
        }

        [Authorize, HttpPut]
        [Route("hr/reject")]
        public async Task<IActionResult> RejectHrItemRange([FromBody] ApplicationChangeStatusViewModelRange model)
        {
            var userId = UserId;
            var companyId = GuidCompanyId;

            // Ids that fail either check are skipped silently, so the response is 200 even when no
            // item was rejected.
            foreach (var item in model.Ids)
            {
                if (!_userApplicationRepository.HrItemAccess(userId, companyId, item))
                    continue;

                if (!_userApplicationRepository.HrItemAcceptAccess(userId, companyId, item, true) &&
                    !_userApplicationRepository.HrItemAcceptForceAccess(userId, companyId, item, true))
                    continue;

                await _userApplicationRepository.RejectHrItem(item, userId);
            }

            // One save covers the whole batch, then the whole HR item cache is reloaded rather
            // than each id.
            await _context.SaveChangesAsync();
            await _userApplicationRepository.SettlementHrItemCache.Load(_context, true);

            return Ok();
        }

        [Authorize, HttpPut]
        [Route("hr/accept")]
        public async Task<IActionResult> AcceptHrItemRange(
            [FromBody] ApplicationChangeStatusViewModelRange model)
        {
            var userId = UserId;
            var companyId = GuidCompanyId;

            // Same batch pattern as rejection, but only the normal accept right is checked, with
            // false as the extra argument.
            foreach (var item in model.Ids)
            {
                if (!_userApplicationRepository.HrItemAccess(userId, companyId, item))
                    continue;

                if (!_userApplicationRepository.HrItemAcceptAccess(userId, companyId, item, false))
                    continue;

                // The false third argument selects the normal accept path; the force endpoints
                // pass true.
                await _userApplicationRepository.AcceptHrItem(item, userId, false);
            }

            await _context.SaveChangesAsync();
            await _userApplicationRepository.SettlementHrItemCache.Load(_context, true);

            return Ok();
        }

        [Authorize, HttpPut]
        [Route("hr/acceptForce")]
        public async Task<IActionResult> AcceptHrItemFinalRange(
            [FromBody] ApplicationChangeStatusViewModelRange model)
        {
            var userId = UserId;
            var companyId = GuidCompanyId;

            // Batch forced acceptance: items without the force accept right are skipped without
            // error.
            foreach (var item in model.Ids)
            {
                if (!_userApplicationRepository.HrItemAccess(userId, companyId, item))
                    continue;

                if (!_userApplicationRepository.HrItemAcceptForceAccess(userId, companyId, item, false))
                    continue;

                await _userApplicationRepository.AcceptHrItem(item, userId, true);
            }

            await _context.SaveChangesAsync();
            // Unlike the other HR endpoints, this reload passes false as its second argument.
            await _userApplicationRepository.SettlementHrItemCache.Load(_context, false);

            return Ok();
        }

        [Authorize, HttpGet]
        [Route("hr/accept/{id}")]
        public async Task<IActionResult> AcceptHrItem(int id)
        {
            // Single-item accept returns 403 instead of skipping when a check fails.
            if (!_userApplicationRepository.HrItemAccess(UserId, GuidCompanyId, id))
                return Forbid();

            if (!_userApplicationRepository.HrItemAcceptAccess(UserId, GuidCompanyId, id))
                return Forbid();

            await _userApplicationRepository.AcceptHrItem(id, UserId, false);
            await _context.SaveChangesAsync();
            await _userApplicationRepository.SettlementHrItemCache.LoadByCondition(c => c.Id == id, _context, true);

            return Ok();
        }

        [Authorize, HttpGet]
        [Route("hr/acceptForce/{id}")]
        public async Task<IActionResult> AcceptHrItemFinal(int id)
        {
            // Forced accept of one item needs access plus the force accept right; then it saves
            // and reloads that item in the cache.
            if (!_userApplicationRepository.HrItemAccess(UserId, GuidCompanyId, id))
                return Forbid();

            if (!_userApplicationRepository.HrItemAcceptForceAccess(UserId, GuidCompanyId, id))
                return Forbid();

            await _userApplicationRepository.AcceptHrItem(id, UserId, true);
            await _context.SaveChangesAsync();
            await _userApplicationRepository.SettlementHrItemCache.LoadByCondition(c => c.Id == id, _context, true);

            return Ok();
        }

        /// <summary>
        /// Turns the loader's untyped rows into anonymous objects through reflection on property
        /// names, adding per-row access flags for user uid in companyId.
        /// </summary>
        private List<object> GetHrItemDxDataSource(IEnumerable list, string uid, Guid companyId)
        {
            // The user's structure is built once here and reused for ShowBadge on every row.
            var user = _cache.Find(uid);
            var userSettings = _repository.User.BuildUserStructure(companyId, user);

            var source = new List<object>();
            foreach (var item in list)
            {
                var itemId = item.GetPropValue("Id");
                // Rows whose Id reads as null are passed through unchanged and get no access
                // flags.
                if (itemId == null)
                {
                    source.Add(item);
                    continue;
                }

                var value = (string)item.GetPropValue("Value");
                var defaultValue = (string)item.GetPropValue("DefaultValue");
                var comments = item.GetPropValue("Comments");
                var groupName = item.GetPropValue("GroupName");
                var userId = item.GetPropValue("UserId");
                var displayName = item.GetPropValue("DisplayName");
                var itemUser = item.GetPropValue("User");
                var acceptanceStep = item.GetPropValue("AcceptanceStep");
                // AcceptanceRoleId and AcceptanceUserId feed only ShowBadge; they are not copied
                // to the output row.
                var acceptanceRoleId = (int?)item.GetPropValue("AcceptanceRoleId");
                var acceptanceUserId = (string)item.GetPropValue("AcceptanceUserId");
                var userApplicationId = item.GetPropValue("UserApplicationId");
                var userApplicationDefinition = item.GetPropValue("UserApplicationDefinition");
                // These unboxing casts need CreatedDate, Month, Status, ErpStatus and
                // EventErpStatus to be present and non-null on the row.
                var createdDate = (DateTime)item.GetPropValue("CreatedDate");
                var monthDate = (DateTime)item.GetPropValue("Month");
                var status = (UserApplicationHrItemStatus)item.GetPropValue("Status");
                var erpStatus = (ErpStatus)item.GetPropValue("ErpStatus");
                var eventErpStatus = (ErpStatus)item.GetPropValue("EventErpStatus");
                // Three repository access checks run per row, so their cost grows with the page
                // size, not the full list.
                var hasAcceptAccess = _userApplicationRepository.HrItemAcceptAccess(uid, companyId, (int)itemId);
                var hasAcceptForceAccess = _userApplicationRepository.HrItemAcceptForceAccess(uid, companyId, (int)itemId);
                var hrItemEditAccess = _userApplicationRepository.HrItemEditAccess(uid, companyId, (int)itemId);
                // Commenting is disabled when either the item's ErpStatus or its EventErpStatus
                // equals BladWyslania.
                var disableComment = erpStatus == ErpStatus.BladWyslania || eventErpStatus == ErpStatus.BladWyslania;
                object finalValue = value;
                // A Value that parses as a double is sent as a number, e.g. "12.5" becomes 12.5 in
                // the JSON, while "abc" stays a string.
                if (value.TryGetDouble(out double valueD))
                    finalValue = valueD;
                object finalDefaultValue = defaultValue;
                if (defaultValue.TryGetDouble(out double defaultValueD))
                    finalDefaultValue = defaultValueD;
                // The badge depends on the status, the acceptance user or role, and the user
                // structure built at the top.
                var showBadge = _userApplicationRepository.ShowBadge(status, acceptanceUserId, acceptanceRoleId, uid, userSettings);
                source.Add(new
                {
                    Id = itemId,
                    CreatedDate = createdDate,
                    Month = monthDate,
                    Value = finalValue,
                    DefaultValue = finalDefaultValue,
                    Comments = comments,
                    GroupName = groupName,
                    UserId = userId,
                    DisplayName = displayName,
                    User = itemUser,
                    AcceptanceStep = acceptanceStep,
                    UserApplicationId = userApplicationId,
                    UserApplicationDefinition = userApplicationDefinition,
                    Status = status,
                    ErpStatus = erpStatus,
                    EventErpStatus = eventErpStatus,
                    HasAcceptAccess = hasAcceptAccess,
                    HasAcceptForceAccess = hasAcceptForceAccess,
                    HrItemEditAccess = hrItemEditAccess,
                    DisableComment = disableComment,
                    ShowBadge = showBadge,
                });
            }

            return source;
        }

        [Authorize(Policy = AuthRoles.CanSettlementsHrData), HttpGet]
        [Route("hr/badges")]
        public IActionResult GetHrItemBadgesCount()
        {
            // Counts the items returned by GetHrItems with true as the third argument, the same
            // call the important-only list uses.
            var count = _userApplicationRepository.GetHrItems(UserId, GuidCompanyId, true).Count;
            return Ok(count);
        }

        [Authorize(Policy = AuthRoles.CanSettlementsHrData), HttpGet]
        [Route("hr")]
        public IActionResult GetHrItems(DataSourceLoadOptions loadOptions)
        {
            // Fills default load options, naming CreatedDate and Id, before the loader runs.
            DxSettings.DxFillLoadOptions(loadOptions, false, "CreatedDate", true, "Id");
            
            // When the client sends no ShowNullValues, null-valued items are included.
            var hrItems = _userApplicationRepository.GetHrItems(UserId, GuidCompanyId, showNullValues: loadOptions.ShowNullValues ?? true);
            // Items are mapped to DTOs before loading, so filters and sorts apply to DTO
            // properties.
            var result = DataSourceLoader.Load(_mapper.Map<List<UserApplicationHrItemDto>>(hrItems), loadOptions);
            // Reshaping runs after paging, so the per-row access checks touch only the returned
            // page.
            result.data = GetHrItemDxDataSource(result.data, UserId, GuidCompanyId);
            return Ok(result);
        }

        [Authorize(Policy = AuthRoles.CanSettlementsHrData), HttpGet]
        [Route("hr/important")]
        public IActionResult GetHrItemsImportantOnly(DataSourceLoadOptions loadOptions)
        {
            DxSettings.DxFillLoadOptions(loadOptions, false, "CreatedDate", true, "Id");
            
            // Same pipeline as GetHrItems, with true passed positionally as the third argument of
            // GetHrItems.
            var hrItems = _userApplicationRepository.GetHrItems(UserId, GuidCompanyId, true, loadOptions.ShowNullValues ?? true);
            var result = DataSourceLoader.Load(_mapper.Map<List<UserApplicationHrItemDto>>(hrItems), loadOptions);
            result.data = GetHrItemDxDataSource(result.data, UserId, GuidCompanyId);
            return Ok(result);
        }

        [Authorize, HttpGet]
        [Route("hr/default/{userApplicationId}")]
        public async Task<IActionResult> GenerateDefaultHrValues(int userApplicationId)
        {
            // Asks the repository to create default HR values for the application, recording the
            // current user.
            await _userApplicationRepository.GenerateDefaultValues(userApplicationId, UserId);
            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanApplication), HttpGet]
        [Route("hr/changelog/{id}")]
        public async Task<IActionResult> GetHrChangelog(int id)
        {
            // Returns the repository's changelog for the HR item as-is.
            var result = await _userApplicationRepository.HrItemGetChangelogAsync(id);
            return Ok(result);
        }

        [Authorize(Policy = AuthRoles.CanApplication), HttpGet]
        [Route("hr/application/{userApplicationId}")]
        public async Task<IActionResult> GetHrItemsByApplicationId(int userApplicationId)
        {
            // Fetches every HR item of the application, then keeps those whose ids are also in the
            // caller's accessible list.
            var hrItems = await _userApplicationRepository.GetHrItemsDto(hr=> hr.UserApplicationId == userApplicationId);
            var accessIds = _userApplicationRepository.GetHrItems(UserId, GuidCompanyId)
                .Select(c => c.Id)
                .ToList();
            // For example, items 1, 2 and 3 on the application with accessible ids 2, 3 and 9
            // yield items 2 and 3.
            var userApplicationHrItems = hrItems.Where(hr => accessIds.Contains(hr.Id)).ToList();
            return Ok(userApplicationHrItems);
        }

        [Authorize, HttpPost]
        [Route("hr/{applicationId}")]
        public async Task<IActionResult> CreateHrItem(int applicationId, [FromBody] UserApplicationHrItemDto itemDto)
        {
            // Creation goes entirely through the repository; its result is returned to the client.
            var result = await _userApplicationRepository.CreateHrItemAsync(applicationId, itemDto, UserId);
            return Ok(result);
        }

        [Authorize, HttpPut]
        [Route("hr/{id}")]
        public async Task<IActionResult> UpdateHrItem(int id, [FromBody] UserApplicationHrItemUpdateModel updateModel)
        {
            // Value or DefaultValue takes precedence: Comments are written only when both are
            // null, and a body with none of the three gets 400.
            bool needCommit;
            if (updateModel.Value != null || updateModel.DefaultValue != null)
                needCommit = await _userApplicationRepository.UpdateHrValue(id, updateModel.Value, updateModel.DefaultValue, false, UserId);
            else if (updateModel.Comments != null)
                needCommit = _userApplicationRepository.UpdateHrComment(id, updateModel.Comments);
            else
                return BadRequest();

            // A false result from the repository means nothing was changed, and the call returns
            // 403 without saving.
            if (!needCommit)
                return Forbid();

            await _context.SaveChangesAsync();

            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanApplicationSendToErp), HttpPost]
        [Route("resend-range")]
        public async Task<IActionResult> ApplicationSendToErp([FromBody] ResendApplicationsToErpResource model)
        {
            // Captured before the status change, so the cache reload below picks up applications
            // with LastModified at or after this moment.
            var startTime = DateTime.Now;
            // Marks the given applications for resending to the ERP system; the save below
            // persists the change.
            _userApplicationRepository.ChangeErpStatusResendToErp(model.Ids);
            await _context.SaveChangesAsync();
            // Reloads by time window rather than by id list.
            await _userApplicationCache.LoadByCondition(a => a.LastModified >= startTime, _context, true);
            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanApplicationSendToErp), HttpGet]
        [Route("resend/{id}")]
        public async Task<IActionResult> ApplicationSendToErp(int id)
        {
            var application = await _context.UserApplications.FirstOrDefaultAsync(c => c.Id == id);
            if (application == null)
                return NotFound();

            // Only applications whose ErpStatus is BladWyslania can be requeued; any other status
            // gets 403.
            if (application.ErpStatus != ErpStatus.BladWyslania)
                return Forbid();

            // Zaakceptowany applications go to OczekiwanieNaWysylke; every other status goes to
            // OczekiwanieNaUsuniecie.
            application.ErpStatus = application.Status == ApplicationStatus.Zaakceptowany
                ? ErpStatus.OczekiwanieNaWysylke
                : ErpStatus.OczekiwanieNaUsuniecie;

            // This endpoint persists through the repository wrapper's Commit rather than calling
            // SaveChangesAsync on the context directly.
            await _repository.Commit();

            // Refreshes only this application's entry in the user application cache.
            await _userApplicationCache.LoadByCondition(a => a.Id == application.Id, _context, true);

            // Success returns 204 with no body, where the other endpoints return 200.
            return NoContent();
        }

        [Authorize(Policy = AuthRoles.CanApplication), HttpGet]
        [Route("conflictDates/{definitionId}/{userId}")]
        public IActionResult CalculateConflictedDates(int definitionId, string userId)
        {
            // Returns the result of GetConflictDates for the definition and user unchanged.
            var list = GetConflictDates(definitionId, userId);
            return Ok(list);
        }
    }
}
