/*
 * Handles the HR items attached to user applications. It sends pending accepted items to the ERP
 * through _erp and pulls sent ones back, builds an item's change history, and rejects or accepts
 * items step by step through the item's AcceptanceQueue. It also answers edit, accept and
 * visibility checks. The access checks read only from the caches: SettlementHrItemCache,
 * _userApplicationCache, _applicationCache and _cache. The mutating methods load tracked entities
 * from _context, save them, and then reload the touched entries through
 * SettlementHrItemCache.LoadByCondition, so later cache-based checks see the new state. Acceptance
 * handles Self, Structure and Role steps, and calls itself with force when a Structure or Role
 * step has no one left to pass to.
 */
using System.Data;
using System.Linq.Expressions;
using Application;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Configuration;
using Application.Core.Container;
using Application.Core.Models;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Settlement;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Application.DomainExtensions;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.UserApplications;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using MediatR;

using AutoMapper;
using Microsoft.Extensions.Options;
using DomainApplication = Domain.Application;
using DomainUserApplication = Domain.UserApplication;

namespace Infrastructure.Repositories;

internal sealed partial class UserApplicationRepository : IUserApplicationRepository
{
    /// <summary>
    /// Role names keyed by id, held per repository instance; ClearCachedRoles sets it back to null.
    /// </summary>
    IReadOnlyDictionary<int, string>? _roles;
    private readonly IAppDbContext _context;
    private readonly IErpService _erp;
    private readonly ILogger<UserApplicationRepository> _logger;
    private readonly ICache _cache;
    private readonly ICacheService<DomainUserApplication, UserApplicationCacheModel> _userApplicationCache;
    private readonly ICacheService<DomainApplication, ApplicationBase> _applicationCache;
    private readonly IUserRepository _userRepository;
    private readonly IMapper _mapper;
    private readonly ICalendarEventConflictManager _conflictManager;
    private readonly IUnitOfWork _unitOfWork;
    private readonly ISender _sender;
    private readonly ICalendarDayService _calendarDayService;
    private readonly ICurrentUserService _currentUserService;

    /// <summary>
    /// Nullable because the constructor tolerates a null options snapshot through options?.Value.
    /// </summary>
    private readonly LorvomexApiSettings? _options;
    private readonly ITranslateRepository _translateRepository;
    private readonly IBonusWorkflowPermissionService _bonusWorkflowPermissionService;

    public UserApplicationRepository(
        IAppDbContext context,
        ILoggerFactory logger,
        IErpService erp,
        ICache cache,
        ICacheService<DomainUserApplication, UserApplicationCacheModel> userApplicationCache,
        ICacheService<DomainApplication, ApplicationBase> applicationCache,
        IOptionsSnapshot<LorvomexApiSettings> options,
        IUserRepository userRepository,
        IMapper mapper,
        ICacheService<UserApplicationHrItem, SettlementHrItemCacheModel> settlementHrItemCache,
        ICalendarEventConflictManager conflictManager,
        IUnitOfWork unitOfWork,
        ICalendarDayService calendarDayService,
        ICurrentUserService currentUserService,
        ISender sender,
        ITranslateRepository translateRepository,
        IBonusWorkflowPermissionService bonusWorkflowPermissionService
    )
    {
        SettlementHrItemCache = settlementHrItemCache;
        _userApplicationCache = userApplicationCache;
        _applicationCache = applicationCache;
        _userRepository = userRepository;
        _mapper = mapper;
        _conflictManager = conflictManager;
        _unitOfWork = unitOfWork;
        _calendarDayService = calendarDayService;
        _currentUserService = currentUserService;
        _sender = sender;
        _translateRepository = translateRepository;
        _bonusWorkflowPermissionService = bonusWorkflowPermissionService;

        // A null IOptionsSnapshot leaves _options null instead of throwing, so readers of _options
        // must handle null.
        _options = options?.Value;
        _cache = cache;
        _context = context;
        _erp = erp;

        // The logger is created only when a factory is supplied; otherwise _logger stays null, so
        // any logging in this class has to tolerate that.
        if (logger != null)
        {
            _logger = logger.CreateLogger<UserApplicationRepository>();
        }
    }
    
    /// <summary>
    /// Cached HR item models that the access checks and GetHrItems read; every save path here
    /// reloads the affected rows into it through LoadByCondition.
    /// </summary>
    public ICacheService<UserApplicationHrItem, SettlementHrItemCacheModel> SettlementHrItemCache { get; }

    public void ClearCachedRoles()
    {
        _roles = null;
    }

    /// <summary>
    /// Wysyła do SYMFONII pozycję
    /// </summary>
    public async Task HrItemExport(Guid companyId)
    {
        // FirstAsync throws when no company has this id, so nothing is sent for an unknown
        // company.
        var company = await _context.Companies.FirstAsync(c => c.Id == companyId);
        
        // Picks only items with no pending acceptor user or role, an event status of
        // ErpStatus.OczekiwanieNaWysylke and status Accepted; the parent UserApplication is
        // included for the ERP call.
        var existingHrItems = await _context.UserApplicationHrItems.Where(c =>
                c.CompanyId == companyId
                && c.AcceptanceUserId == null
                && c.AcceptanceRoleId == null
                && c.EventErpStatus == ErpStatus.OczekiwanieNaWysylke
                && (c.Status == UserApplicationHrItemStatus.Accepted || c.Status == UserApplicationHrItemStatus.Accepted))
            .Include(c => c.UserApplication)
            .ToListAsync();

        // Items are sent one at a time, and each status moves to Wyslany only after its own call
        // returns; if a call throws, SaveChangesAsync is never reached and none of this run's
        // status changes are stored, including those of items already sent.
        foreach (var item in existingHrItems)
        {
            await _erp.HrItemImport(company, item);
            item.EventErpStatus = ErpStatus.Wyslany;
        }
        
        // One save covers all items; SettlementHrItemCache is not reloaded here, so cached event
        // statuses stay stale until something reloads them.
        await _context.SaveChangesAsync(default);
    }

    /// <summary>
    /// Usuwa pozycję z SYMFONII
    /// </summary>
    public async Task HrItemRemoveFromErp(Guid companyId)
    {
        var company = await _context.Companies.FirstAsync(c => c.Id == companyId);
        
        // Every item of the company whose event status is Wyslany is pulled back, whatever its
        // acceptance status.
        var existingHrItems = await _context.UserApplicationHrItems.Where(c =>
                c.CompanyId == companyId
                && c.EventErpStatus == ErpStatus.Wyslany)
            .Include(c => c.UserApplication)
            .ToListAsync();

        // Resetting to OczekiwanieNaWysylke makes the item eligible for the next HrItemExport
        // again, provided it is still Accepted and has no pending acceptor.
        foreach (var item in existingHrItems)
        {
            await _erp.HrItemRemove(company, item.Id);
            item.EventErpStatus = ErpStatus.OczekiwanieNaWysylke;
        }
        
        await _context.SaveChangesAsync(default);
    }

    /// <summary>
    /// The item's acceptance steps with their statuses, and its value changes noted as old and new
    /// value, newest first; null when the item does not exist.
    /// </summary>
    public async Task<UserApplicationHrItemChangeHistoryResource?> HrItemGetChangelogAsync(int id)
    {
        // Read-only load, so AsNoTracking; the users are included so both histories can show
        // display names.
        var item = await _context.UserApplicationHrItems
            .Include(i => i.Acceptances).ThenInclude(a => a.User)
            .Include(i => i.ChangeHistories).ThenInclude(c => c.User)
            .AsNoTracking()
            .FirstOrDefaultAsync(i => i.Id == id);

        if (item == null)
            return null;

        // Both lists are sorted newest first with Unix timestamps; a value change from 8 to 10
        // appears as the note "8 -> 10", and the user is null when the change has none.
        return new UserApplicationHrItemChangeHistoryResource
        {
            AcceptanceHistory = item.Acceptances
                .OrderByDescending(a => a.DateTime)
                .Select(a => new ChangeHistoryResource<UserApplicationHrItemStatus>
                {
                    User = a.GetDisplayName(),
                    DateTime = a.DateTime.ToUnixTimestamp(),
                    Note = a.Note,
                    Status = a.Status
                })
                .ToList(),
            ChangeHistory = item.ChangeHistories
                .OrderByDescending(c => c.CreatedDate)
                .Select(c => new ChangeHistoryResource
                {
                    User = c.User?.DisplayName,
                    DateTime = c.CreatedDate.ToUnixTimestamp(),
                    Note = $"{c.OldValue} -> {c.NewValue}"
                })
                .ToList()
        };
    }

    /// <summary>
    /// The predicate stays an expression so EF translates it into the query; ProjectToDto shapes
    /// the rows before ToListAsync runs.
    /// </summary>
    public Task<List<UserApplicationHrItemDto>> GetHrItemsDto(Expression<Func<UserApplicationHrItem, bool>> predicate)
    {
        return _context.UserApplicationHrItems
            .Where(predicate)
            .ProjectToDto()
            .ToListAsync();
    }
    
    /// <summary>
    /// Accepted only when the ERP status or the event status is BladWyslania; otherwise it throws.
    /// Each failed status returns to OczekiwanieNaWysylke and the other is left as it is. For
    /// example, ErpStatus Wyslany with EventErpStatus BladWyslania resets only the event status.
    /// </summary>
    public async Task ResendHrItem(int id)
    {
        var item = await FindHrItem(id, false);
        
        if (item.ErpStatus != ErpStatus.BladWyslania && item.EventErpStatus != ErpStatus.BladWyslania)
            throw new Exception("Invalid Hr item erp status");
        
        if (item.ErpStatus == ErpStatus.BladWyslania)
            item.ErpStatus = ErpStatus.OczekiwanieNaWysylke;
        
        if (item.EventErpStatus == ErpStatus.BladWyslania)
            item.EventErpStatus = ErpStatus.OczekiwanieNaWysylke;
        
        // The save comes before the cache reload so that LoadByCondition reads the updated row.
        await _context.SaveChangesAsync(default);
        await SettlementHrItemCache.LoadByCondition(c => c.Id == id, _context);
    }

    /// <summary>
    /// Rejects every item of one application. Each RejectHrItem call already saves and reloads its
    /// own item through HrItemRemoveApplication; the final save and the reload by application id
    /// cover the whole set again.
    /// </summary>
    private async Task RejectHrItems(int userApplicationId, string userId)
    {
        var hrItems = await _context.UserApplicationHrItems
            .Where(i => i.UserApplicationId == userApplicationId)
            .ToListAsync();

        foreach (var hrItem in hrItems)
        {
            await RejectHrItem(hrItem, userId);
        }

        await _context.SaveChangesAsync(default);
        await SettlementHrItemCache.LoadByCondition(c => c.UserApplicationId == userApplicationId, _context);
    }

    public async Task RejectHrItem(int id, string userId)
    {
        var item = await FindHrItem(id, false);
        await RejectHrItem(item, userId);
    }

    /// <summary>
    /// Maps the ERP status for a rejected item: OczekiwanieNaWysylke and BladWyslania become Brak,
    /// and Wyslany becomes OczekiwanieNaUsuniecie so the ERP removal can be picked up. The checks
    /// run in sequence, and no value set by one check is matched by a later one.
    /// </summary>
    private async Task RejectHrItem(UserApplicationHrItem item, string userId)
    {
        item.Status = UserApplicationHrItemStatus.Rejected;

        if (item.ErpStatus == ErpStatus.OczekiwanieNaUsuniecie)
        {
            item.ErpStatus = ErpStatus.OczekiwanieNaUsuniecie;
        }

        if (item.ErpStatus == ErpStatus.OczekiwanieNaWysylke)
            item.ErpStatus = ErpStatus.Brak;
        
        if (item.ErpStatus == ErpStatus.Wyslany)
            item.ErpStatus = ErpStatus.OczekiwanieNaUsuniecie;
        
        if(item.ErpStatus == ErpStatus.BladWyslania)
            item.ErpStatus = ErpStatus.Brak;

        // The rejection is written to the acceptance history before ClearAcceptance runs, with
        // DateTime.Now as local time.
        item.Acceptances.Add(new UserApplicationHrItemAcceptanceHistory
        {
            DateTime = DateTime.Now,
            UserId = userId,
            Status = item.Status
        });
        
        item.ClearAcceptance();

        // Cancels the linked event if needed, clears the event status, then saves and refreshes
        // the cache.
        await HrItemRemoveApplication(item, userId);
    }

    /// <summary>
    /// Both cache lookups assume the item exists; a missing item in SettlementHrItemCache would
    /// fail on item.UserApplicationId.
    /// </summary>
    public bool HrItemEditAccess(string userId, Guid companyId, int hrItemId)
    {
        var item = SettlementHrItemCache.Find(hrItemId);
        var userApplication = _userApplicationCache.Find(item.UserApplicationId);

        // Items of an application that is Zaakceptowany, Anulowany or Odrzucony can never be
        // edited, whatever the caller's roles.
        if (userApplication?.Status is ApplicationStatus.Zaakceptowany
            or ApplicationStatus.Anulowany
            or ApplicationStatus.Odrzucony)
            return false;

        // An owner may edit their own item while it is InProgress and has never reached the ERP
        // (ErpStatus.Brak).
        if (item is { Status: UserApplicationHrItemStatus.InProgress, ErpStatus: ErpStatus.Brak } && item.UserId == userId)
            return true;

        // Otherwise editing needs the edit-and-delete role or accept rights. Those are checked
        // with allowEmptyValues true, so a blank value or an application that is not yet accepted
        // does not block editing.
        return _cache.Find(userId).InRole(companyId, _cache, nameof(ERoles.AllowEditAndDeleteEvents))
               || HrItemAcceptAccess(userId, companyId, hrItemId, true)
               || HrItemAcceptForceAccess(userId, companyId, hrItemId, true);
    }

    /// <summary>
    /// Decides whether the user may force-accept the current step. With allowEmptyValues false, a
    /// blank value or an application that is not Zaakceptowany denies the request.
    /// </summary>
    public bool HrItemAcceptForceAccess(string userId, Guid companyId, int hrItemId, bool allowEmptyValues = false)
    {
        var currentUser = _cache.Find(userId);

        var item = SettlementHrItemCache.Find(hrItemId);

        if (!allowEmptyValues && string.IsNullOrWhiteSpace(item.Value))
            return false;
                
        // Owners cannot accept their own item unless they are its assigned acceptor, for example
        // in a Self step.
        if (item.UserId == userId && item.AcceptanceUserId != userId)
            return false;
        
        var userApplication = _userApplicationCache.Find(item.UserApplicationId);

        if (!allowEmptyValues && userApplication.Status != ApplicationStatus.Zaakceptowany)
            return false;
        
        if (item.Status != UserApplicationHrItemStatus.InProgress && item.Status != UserApplicationHrItemStatus.InProgress)
            return false;
        
        // This role grants force acceptance on any in-progress item that passed the checks above,
        // whatever the step type.
        if (currentUser.InRole(companyId, _cache, nameof(ERoles.AllowForceAcceptanceHrItemsAssignedAndSubordinates)))
            return true;
        
        // The manager role gates the Structure and Role branches below, but not the Self branch.
        var isManager = currentUser.InRole(companyId, _cache, nameof(ERoles.AllowManageEventsAssignedAndSubordinatesHierarchically));
        
        switch (item.AcceptanceQueue.GetAcceptanceType().Type)
        {
            case ApplicationAcceptanceType.Self:
                // A Self step can be force-accepted only by the assigned user.
                return item.AcceptanceUserId == userId;
                      
            case ApplicationAcceptanceType.Structure:
            {
                // The assigned acceptor may force only if they also hold the manager role.
                if (item.AcceptanceUserId == userId && isManager)
                    return true;

                var structure = _userRepository.BuildUserStructure(companyId, currentUser);

                // The candidate acceptors are the users in the caller's structure plus the users
                // they deputise for.
                List<string> acceptanceUserIds = structure.GetUserIds(true, true);

                foreach (var dummyUserId in structure.UserIdsWhereIamDeputy)
                {
                    acceptanceUserIds.Add(dummyUserId);
                }

                // A user with no manager above them, meaning the top of the chain, may force
                // whenever they have ordinary accept access with the full value checks.
                if (GetUserManager(userId, companyId) == null && HrItemAcceptAccess(userId, companyId, hrItemId, false))
                {
                    return true;
                }
                
                return isManager && acceptanceUserIds.Contains(item.AcceptanceUserId!);
            }
            case ApplicationAcceptanceType.Role:
            {
                var roleIds = _userRepository.BuildUserStructure(companyId, currentUser).GetRoleIds();

                var userApp = _applicationCache.Find(userApplication.ApplicationId);
                
                // r is the next role in the definition's path as seen from the caller's roles;
                // null means no further role exists.
                var r = GetNextAcceptanceRoleId(item, userApp, roleIds, out _);

                // When the path has no further role, ordinary accept access with full value checks
                // is enough to allow forcing.
                if (r == null && HrItemAcceptAccess(userId, companyId, hrItemId, false))
                    return true;
                
                // Otherwise the caller must be a manager and hold the role currently assigned to
                // the item.
                return isManager && item.AcceptanceRoleId != null && roleIds.Contains(item.AcceptanceRoleId.Value);
            }
            default:
                return false;
        }
    }

    /// <summary>
    /// Ordinary accept access. It first requires one of the three management roles; without them,
    /// every other check is skipped.
    /// </summary>
    public bool HrItemAcceptAccess(string userId, Guid companyId, int hrItemId, bool allowEmptyValues = false)
    {
        var currentUser = _cache.Find(userId);
        
        if (!currentUser.InRole(companyId, _cache, nameof(ERoles.AllowForceAcceptanceHrItemsAssignedAndSubordinates))
            && !currentUser.InRole(companyId, _cache, nameof(ERoles.AllowManageEventsAssignedAndSubordinatesHierarchically))
            && !currentUser.InRole(companyId, _cache, nameof(ERoles.AllowManageEventsAssignedAndSubordinates))
            )
            return false;

        var item = SettlementHrItemCache.Find(hrItemId);
        var userApplication = _userApplicationCache.Find(item.UserApplicationId);
        
        // With allowEmptyValues false, the application must be Zaakceptowany and the item must
        // have a non-blank value.
        if (!allowEmptyValues && userApplication.Status != ApplicationStatus.Zaakceptowany)
            return false;
        
        if (!allowEmptyValues && string.IsNullOrWhiteSpace(item.Value))
            return false;
                
        if (item.UserId == userId && item.AcceptanceUserId != userId)
            return false;
        
        if (item.Status != UserApplicationHrItemStatus.InProgress && item.Status != UserApplicationHrItemStatus.InProgress)
            return false;
        
        // The current step type decides who may act. The Structure and Role branches differ from
        // force access: they do not require the manager role.
        switch (item.AcceptanceQueue.GetAcceptanceType().Type)
        {
            case ApplicationAcceptanceType.Self:
                return item.AcceptanceUserId == userId;
            case ApplicationAcceptanceType.Structure:
            {
                // The assigned user always passes, and so does anyone in the caller's structure or
                // anyone they deputise for.
                if (item.AcceptanceUserId == userId)
                    return true;

                var structure = _userRepository.BuildUserStructure(companyId, currentUser);

                List<string> acceptanceUserIds = structure.GetUserIds(true, true);

                foreach (var dummyUserId in structure.UserIdsWhereIamDeputy)
                {
                    acceptanceUserIds.Add(dummyUserId);
                }
                
                return acceptanceUserIds.Contains(item.AcceptanceUserId!);
            }
            case ApplicationAcceptanceType.Role:
            {
                // A Role step with no assigned role cannot be accepted by anyone.
                if (item.AcceptanceRoleId == null)
                    return false;

                var roleIds = _userRepository.BuildUserStructure(companyId, currentUser).GetRoleIds();
                return roleIds.Contains(item.AcceptanceRoleId.Value);
            }
            default:
                return false;
        }
    }

    /// <summary>
    /// Visibility check that reuses GetHrItems, so each call builds the caller's full visible list
    /// before looking for the id.
    /// </summary>
    public bool HrItemAccess(string userId, Guid companyId, int hrItemId, out SettlementHrItemCacheModel? item)
    {
        var items = GetHrItems(userId, companyId);
        item = items.FirstOrDefault(a => a.Id == hrItemId);

        return item != null;
    }

    public bool HrItemAccess(string userId, Guid companyId, int hrItemId)
    {
        var items = GetHrItems(userId, companyId);
        return items.Any(a => a.Id == hrItemId);
    }
    
    /// <summary>
    /// With showNullValues false, items whose value is blank or exactly "0" are hidden; "0.5" or
    /// "00" would still show.
    /// </summary>
    public List<SettlementHrItemCacheModel> GetHrItems(string userId, Guid companyId, bool importantOnly = false, bool showNullValues = true)
    {
        var user = _cache.Find(userId);
        var canSeeAll = user.InRole(companyId, _cache, nameof(ERoles.AllowViewAllEventsFromOrganization));
        var items = SettlementHrItemCache.GetCache();
        Func<SettlementHrItemCacheModel?, bool> showNull = x => showNullValues || (!string.IsNullOrWhiteSpace(x.Value) && x.Value != "0");

        // Users who can see every event get all company items, with no structure filter.
        if (canSeeAll)
        {
            if (importantOnly)
                return ApplyImportantOnlyFlag(items.Where(c => c.CompanyId == companyId).Where(showNull), user, companyId);

            return items.Where(c => c.CompanyId == companyId).Where(showNull).ToList();
        }

        // Callers without that role see only items from applications returned by
        // GetUserApplications. GetByStructure then filters by structure users, roles, and whether
        // the caller holds an acceptance role.
        var structure = _userRepository.BuildUserStructure(companyId, user, false, false, true, false);
        
        
        var canSeeAcceptanceEvents = user.InRole(companyId, _cache, nameof(ERoles.AllowManageEventsAssignedAndSubordinatesHierarchically)) ||
         user.InRole(companyId, _cache, nameof(ERoles.AllowManageEventsAssignedAndSubordinates)) ||
         user.InRole(companyId, _cache, nameof(ERoles.AllowForceAcceptanceHrItemsAssignedAndSubordinates));
        
        List<string> userIds = structure.GetUserIds(true, true);
        
        var applicationsIds = GetUserApplications(userId, companyId)
            .Select(u => u.Id)
            .ToList();

        return items
            .Where(c => applicationsIds.Contains(c.UserApplicationId))
            .GetByStructure(user.Id, userIds, structure.UserRoles, canSeeAcceptanceEvents)
            .Where(a => !importantOnly || ShowBadge(a.Status, a.AcceptanceUserId, a.AcceptanceRoleId, user.Id, structure))
            .Where(showNull)
            .ToList();
    }

    /// <summary>
    /// EventId is matched against UserApplication.Guid. When a linked application exists and both
    /// Accepted() and Erp() return true, it is cancelled, marked OczekiwanieNaUsuniecie and given a
    /// history entry with the same user.
    /// </summary>
    private async Task HrItemRemoveApplication(UserApplicationHrItem item, string userId)
    {
        if (item.EventId != null)
        {
            var userApplication = await _context.UserApplications.FirstOrDefaultAsync(u => u.Guid == item.EventId.Value);
            if (userApplication != null
                && userApplication.Accepted()
                && userApplication.Erp())
            {
                userApplication.ErpStatus = ErpStatus.OczekiwanieNaUsuniecie;
                userApplication.Status = ApplicationStatus.Anulowany;
                userApplication.Acceptances.Add(new Domain.UserApplications.AcceptanceHistory
                {
                    DateTime = DateTime.Now,
                    UserId = userId,
                    Status = userApplication.Status
                });
            }
        }

        // Any earlier event error is cleared. A sent event moves to OczekiwanieNaUsuniecie, and
        // any other non-Brak state drops to Brak, since it never reached the ERP.
        item.EventErpError = null;
        
        if (item.EventErpStatus == ErpStatus.Wyslany)
            item.EventErpStatus = ErpStatus.OczekiwanieNaUsuniecie;
        else if (item.EventErpStatus != ErpStatus.Brak)
            item.EventErpStatus = ErpStatus.Brak;
        
        
        // Saves both the item and any cancelled application, then reloads only this item into the
        // cache.
        await _context.SaveChangesAsync(default);
        await SettlementHrItemCache.LoadByCondition(c => c.Id == item.Id, _context);
    }

    /// <summary>
    /// Queues the item's event for HrItemExport when the definition has an HR element definition
    /// and the item is Accepted. Nothing is saved here.
    /// </summary>
    private void HrItemPostApplication(UserApplicationHrItem item, ApplicationBase definition)
    {
        if (definition.HrElementDefinitionId == null)
            return;

        if (item.Status != UserApplicationHrItemStatus.Accepted)
            return;

        item.EventErpStatus = ErpStatus.OczekiwanieNaWysylke;
        item.EventErpError = null;
    }

    /// <summary>
    /// queue is the item's current step and nextQueue is the step after it; force closes the
    /// current step regardless of who holds it.
    /// </summary>
    public async Task AcceptHrItem(int hrItemId, string userId, bool force = false, bool rejectIfNextQueue = false)
    {
        var item = await FindHrItem(hrItemId, true);
        var userApplication = _userApplicationCache.Find(item.UserApplicationId);
        var definition = _applicationCache.Find(userApplication.ApplicationId);
        var queue = item.AcceptanceQueue.GetAcceptanceType();
        var nextQueue = item.AcceptanceQueue.GetAcceptanceType(queue.Id);
        var companyId = item.CompanyId;
        
        if (force)
        {
            // When no step follows, the item becomes Accepted, or Rejected if rejectIfNextQueue is
            // set; otherwise it stays InProgress for the next step.
            item.Status = nextQueue == null 
                ? rejectIfNextQueue ? UserApplicationHrItemStatus.Rejected : UserApplicationHrItemStatus.Accepted
                : UserApplicationHrItemStatus.InProgress;

            item.Acceptances.Add(new UserApplicationHrItemAcceptanceHistory
            {
                DateTime = DateTime.Now,
                UserId = userId,
                Status = item.Status
            });

            // Marks the current step done, so a later GetAcceptanceType call moves past it.
            queue.Done = true;

            HrItemPostApplication(item, definition);

            // A fully accepted Calendar definition that has HR items also queues the item itself
            // for ERP sending. This path returns without calling SetAcceptanceStepHrItem or
            // saving.
            if (item.Status == UserApplicationHrItemStatus.Accepted)
            {
                if (definition.ApplicationHrItemType == ApplicationHrItemType.Calendar
                    && definition.HrItems.Count > 0)
                {
                    item.ErpStatus = ErpStatus.OczekiwanieNaWysylke;
                }
                
                item.ClearAcceptance();
                
                return;
            }

            if (item.Status == UserApplicationHrItemStatus.Rejected)
            {
                item.ClearAcceptance();
                
                return;
            }

            if (nextQueue == null)
                throw new NoNullAllowedException("nextQueue");
            
            // Assigns the next acceptor: the owner for Self, the owner's manager for Structure, or
            // the first role of AdditionalAcceptanceRolePath for Role (null when the path is
            // empty).
            switch (nextQueue.Type)
            {
                case ApplicationAcceptanceType.Self:
                    item.AcceptanceUserId = item.UserId;
                    item.AcceptanceRoleId = null;
                    break;
                case ApplicationAcceptanceType.Structure:
                    item.AcceptanceUserId = GetUserManager(item.UserId, companyId);
                    item.AcceptanceRoleId = null;
                    break;
                case ApplicationAcceptanceType.Role:
                    item.AcceptanceUserId = null;

                    var roleId = definition.AdditionalAcceptanceRolePath.FirstOrDefault()?.RoleId;

                    item.AcceptanceRoleId = roleId;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            await SetAcceptanceStepHrItem(item);

            return;
        }

        // Without force, the item advances within the current step and stays InProgress.
        switch (queue.Type)
        {
            case ApplicationAcceptanceType.Self:
                item.AcceptanceRoleId = null;
                item.AcceptanceUserId = item.UserId;
                item.Status = UserApplicationHrItemStatus.InProgress;
                
                item.Acceptances.Add(new UserApplicationHrItemAcceptanceHistory
                {
                    DateTime = DateTime.Now,
                    UserId = userId,
                    Status = item.Status
                });
                break;
            case ApplicationAcceptanceType.Structure:
                item.AcceptanceRoleId = null;
                
                // Structure moves one level up from the current acceptor, not from the owner. For
                // example, if acceptor A reports to B, B becomes the acceptor.
                item.AcceptanceUserId = GetUserManager(item.AcceptanceUserId, companyId);

                if (string.IsNullOrWhiteSpace(item.AcceptanceUserId))
                {
                    // No manager above the current acceptor means the chain cannot continue, so
                    // the step is force-closed with the caller's rejectIfNextQueue; the item ends
                    // Accepted (Rejected with rejectIfNextQueue) when no further step exists, or
                    // moves on to the next step.
                    await AcceptHrItem(hrItemId, userId, true, rejectIfNextQueue);
                    return;
                }
                
                item.Status = UserApplicationHrItemStatus.InProgress;
                item.Acceptances.Add(new UserApplicationHrItemAcceptanceHistory
                {
                    DateTime = DateTime.Now,
                    UserId = userId,
                    Status = item.Status
                });
                break;
            case ApplicationAcceptanceType.Role:
            {
                // The roles considered are the accepting user's own roles in the company.
                // actualRoleId is the role they acted under and goes into the history entry.
                var visibleRoles = _cache.Find(userId).GetUserRoles(companyId).Select(c => c.Id).ToList();
                var roleId = GetNextAcceptanceRoleId(item, definition, visibleRoles, out var actualRoleId);

                if (roleId == null)
                {
                    // No further role in the path: force-close the step with the caller's
                    // rejectIfNextQueue, so the item is Accepted (Rejected with rejectIfNextQueue)
                    // when no later step exists and otherwise moves on.
                    await AcceptHrItem(item.Id, userId, force: true, rejectIfNextQueue: rejectIfNextQueue);
                
                    return;
                }
                
                item.Status = UserApplicationHrItemStatus.InProgress;
                item.Acceptances.Add(new UserApplicationHrItemAcceptanceHistory
                {
                    DateTime = DateTime.Now,
                    Status = item.Status,
                    UserId = userId,
                    RoleId = actualRoleId
                });

                // The item now waits on the next role, not on a user.
                item.AcceptanceUserId = null;
                item.AcceptanceRoleId = roleId;
                break;
            }
        }
        
        // Runs after every non-recursive, non-forced path, including a step type that matches no
        // case, in which case nothing else is changed.
        await SetAcceptanceStepHrItem(item);
    }
}
