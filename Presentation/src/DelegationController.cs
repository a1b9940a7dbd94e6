/*
 * Serves the HTTP API for business-trip delegations tied to user applications: listing, badge
 * counts, rate options, returning for correction, accept and reject, attachment download, and the
 * form update that creates or edits a delegation with its trips. Lists and badges read from an
 * in-memory delegation cache. Writes go through the EF context, the delegation repository or
 * mediator commands. After each direct write the context is saved first, and then the touched
 * delegations, work times and user applications are reloaded into their caches so the list
 * endpoints see the change. Badge and list endpoints share one filter, GetDelegationBadges, which
 * decides which delegations need the caller's action.
 */
using System.Collections;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Delegations;
using DevExtreme.AspNet.Data;
using Application.Abstractions;
using Application.CaApplication.Delegations.Commands.AcceptDelegation;
using Application.CaApplication.Delegations.Commands.RejectDelegation;
using Application.CaApplication.UserApplicationDelegationAdvancePayments.Commands.CreateUserApplicationDelegationAdvancePayment;
using Application.CaApplication.UserApplicationDelegationAdvancePayments.Commands.RejectUserApplicationDelegationAdvancePayment;
using Application.Controllers;
using Application.DevExtreme;
using Application.DomainExtensions;
using Domain.Enums;
using Domain.Helpers;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Models.Dto;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Delegation;
using Application.Core.Solid.Cache;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace Presentation.Controllers
{
    /// <summary>
    /// Every endpoint requires an authenticated user, and several also require a named policy.
    /// GuidCompanyId, UserId and Mediator are inherited from the base controller.
    /// </summary>
    [Authorize]
    [Route("api/[controller]")]
    public class DelegationController : CoreController
    {
        /// <summary>
        /// Form-bound payload for UpdateDelegation. Cost, bank account and settlement date arrive
        /// as strings and are converted there; in the edit path the settlement date is parsed with
        /// the yyyy-MM-dd format.
        /// </summary>
        public class UpdateDelegationModel
        {
            public List<UpdateDelegationTripResource> Delegations { get; set; } = [];

            public string DelegationSettlementDate { get; set; }
            public string DelegationBankAccount { get; set; }
            public string DelegationTotalCost { get; set; }
            public string DelegationDestination { get; set; }
            public string DelegationGoal { get; set; }
            public string DelegationReason { get; set; }
            public string DelegationTypeOfTransport { get; set; }
            /// <summary>
            /// Each entry becomes a separate advance-payment command, sent before the delegation
            /// itself is touched. Entries whose amount fails to parse are only logged.
            /// </summary>
            public IList<DelegationAdvancePaymentResource> DelegationAdvancePayments { get; set; } =
                new List<DelegationAdvancePaymentResource>();
        }

        /// <summary>
        /// Used for direct queries and for every SaveChangesAsync; the cache reloads are handed
        /// this context after saving.
        /// </summary>
        private readonly IAppDbContext _context;
        /// <summary>
        /// In-memory delegation set queried by the list and badge endpoints. It must be reloaded by
        /// id after each write here, or those endpoints keep returning the old state.
        /// </summary>
        private readonly IDelegationCacheService _delegationCacheService;
        private readonly ICache _cache;
        private readonly IRepositoryWrapper _repository;
        private readonly IDelegationRepository _delegationRepository;
        /// <summary>
        /// Work-time cache, refreshed after UpdateDelegation adds, updates or removes work times
        /// linked to trips.
        /// </summary>
        private readonly ICacheService<WorkTime, WorkTimeCacheModel> _workTimeCache;
        private readonly ICacheService<UserApplication, UserApplicationCacheModel> _userApplicationCache;
        private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;
        private readonly ILogger<DelegationController> _logger;

        public DelegationController(
            IAppDbContext context,
            IDelegationCacheService delegationCacheService,
            ICache cache,
            IRepositoryWrapper repositoryWrapper,
            IDelegationRepository delegationRepository,
            ICacheService<WorkTime, WorkTimeCacheModel> workTimeCache,
            ICacheService<UserApplication, UserApplicationCacheModel> userApplicationCache,
            ICacheService<Domain.Application, ApplicationBase> applicationCache,
            ILogger<DelegationController> logger)
        {
            _context = context;
            _delegationCacheService = delegationCacheService;
            _cache = cache;
            _repository = repositoryWrapper;
            _delegationRepository = delegationRepository;
            _workTimeCache = workTimeCache;
            _userApplicationCache = userApplicationCache;
            _applicationCache = applicationCache;
            _logger = logger;
        }

        /// <summary>
        /// Returns how many delegations await the caller. Without the settlement permission it
        /// answers 200 with an empty body, and it answers 0 when the caller is missing from the
        /// company's short user list. Role ids come from the cached user and deputy ids from the
        /// user structure; both feed GetDelegationBadges.
        /// </summary>
        [Authorize]
        [HttpGet("badges")]
        public IActionResult CalculateBadgesDelegation()
        {
            if (!CanSettlementsDelegation()) return Ok();

            var companyId = GuidCompanyId;
            var userId = UserId;

            var user = _cache.GetShortUsers(companyId).FirstOrDefault(c => c.Id == userId);
            if (user == null) return Ok(0);

            var userRoleIds = user.Roles.Select(c => c.RoleId).ToList();

            var deputyUserIds = _repository.User
                .BuildUserStructure(companyId, _cache.FindUser(userId))
                .UserIdsWhereIamDeputy
                .ToList();

            var delegationBadges = GetDelegationBadges(companyId, userId, userRoleIds, deputyUserIds);
            return Ok(delegationBadges.Count);
        }

        /// <summary>
        /// Selects ids of this company's delegations that need the user's action. Settled
        /// delegations and both accepted-advance-payment statuses never count. Because &amp;&amp;
        /// binds tighter than ||, a delegation counts either when the user owns it and it is
        /// Returned or ReturnedBookkeepingVerification, or when it is in any other status and the
        /// user is its acceptance person, a deputy of that person, or a holder of its acceptance
        /// role. Example: a Returned delegation owned by someone else, with this user as acceptance
        /// person, does not count.
        /// </summary>
        private List<int> GetDelegationBadges(Guid companyId, string userId, ICollection<int> roleIds, ICollection<string> deputyUserIds)
        {
            var returnedStatuses = new[] { DelegationStatus.Returned, DelegationStatus.ReturnedBookkeepingVerification };
            return _delegationCacheService.Delegations
                .Where(c => c.CompanyId == companyId)
                .Where(c => c.Status != DelegationStatus.Settled)
                .Where(c => c.Status != DelegationStatus.AcceptedFinalAdvancedPayments)
                .Where(c => c.Status != DelegationStatus.AcceptedAdvancedPayments)
                .Where(c => c.UserApplicationOwnerId == userId && returnedStatuses.Contains(c.Status) ||
                            !returnedStatuses.Contains(c.Status) &&
                            (c.AcceptancePersonId == userId || deputyUserIds.Contains(c.AcceptancePersonId) ||
                             c.AcceptanceRoleId.HasValue &&
                             roleIds.Contains(c.AcceptanceRoleId.Value)))
                .Select(c => c.Id)
                .ToList();
        }

        /// <summary>
        /// Returns one application's diet amount and per-kilometre rates for the given day. When
        /// the application has no kilometre-rate entry for that date, each rate falls back to the
        /// fixed default written below. UpdateDelegation repeats the same defaults, so the two
        /// places must change together.
        /// </summary>
        [Authorize]
        [HttpGet("options/{applicationId}/{day}")]
        public IActionResult GetDelegationOptions(int applicationId, UnixTimestamp day)
        {
            var application = _applicationCache.Find(applicationId);

            // The UnixTimestamp is turned into a DateTime so that both rate lookups are evaluated
            // for that date.
            var date = day.ToDateTime();
            var delegationKmAmount = application.GetDelegationKmAmount(date);

            return Ok(new
            {
                Id = application.Id,
                DelegationDietAmount = application.GetDelegationDiet(date),
                DelegationKmMopedAmount = delegationKmAmount?.DelegationKmMopedAmount ?? 0.42m,
                DelegationKmMotorcycleAmount = delegationKmAmount?.DelegationKmMotorcycleAmount ?? 0.69m,
                DelegationKmCarBiggerAmount = delegationKmAmount?.DelegationKmCarBiggerAmount ?? 1.15m,
                DelegationKmCarSmallerAmount = delegationKmAmount?.DelegationKmCarSmallerAmount ?? 0.89m,
                application.UseDelegations
            });
        }

        /// <summary>
        /// Sends one reject command per id, awaiting each in turn. If a command throws, the
        /// commands before it have already been sent and the rest are not sent.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanSettlementsDelegation)]
        [HttpPut("reject")]
        public async Task<IActionResult> RejectDelegations([FromBody] DelegationAcceptanceModel model)
        {
            foreach (var id in model.Ids)
            {
                var command = new RejectDelegationCommand(id, model.Note);
                await Mediator.Send(command);
            }

            return NoContent();
        }

        /// <summary>
        /// Sends delegations back to their owner with a mandatory note. A blank or whitespace-only
        /// note yields 400 before anything is loaded. Ids with no matching row are ignored.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanSettlementsDelegation)]
        [HttpPut("return")]
        public async Task<IActionResult> ReturnDelegations([FromBody] DelegationAcceptanceModel model)
        {
            if (string.IsNullOrWhiteSpace(model.Note))
                return BadRequest("Note is empty");

            var delegations = await _context.Delegations
                .Include(x => x.UserApplication)
                .Where(d => model.Ids.Contains(d.Id))
                .ToListAsync();

            foreach (var delegation in delegations)
            {
                // WaitingForAccept goes back to Returned, and BookkeepingVerification goes to
                // ReturnedBookkeepingVerification; each raises a returned event carrying the note.
                // The listed statuses are skipped entirely, with no note or history. Any status
                // not named here keeps its value but still receives the note and a history entry
                // below.
                switch (delegation.Status)
                {
                    case DelegationStatus.WaitingForAccept:
                        delegation.Status = DelegationStatus.Returned;
                        delegation.AddDomainEvent(new DelegationReturnedEvent(delegation, model.Note));
                        break;
                    case DelegationStatus.BookkeepingVerification:
                        delegation.Status = DelegationStatus.ReturnedBookkeepingVerification;
                        delegation.AddDomainEvent(new DelegationReturnedEvent(delegation, model.Note));
                        break;
                    case DelegationStatus.Settled:
                    case DelegationStatus.Accepted:
                    case DelegationStatus.WaitingForAdvancedPeymentAcceptance:
                    case DelegationStatus.Rejected:
                    case DelegationStatus.AcceptedFinalAdvancedPayments:
                    case DelegationStatus.AcceptedAdvancedPayments:
                        continue;
                }

                delegation.Note = model.Note;
                delegation.NoteUserId = UserId;
                delegation.NoteCreatedDate = DateTime.Now;
                // The history row records the status after the switch, for example Returned for a
                // delegation that was WaitingForAccept.
                delegation.Histories.Add(new AcceptanceDelegationHistory
                {
                    Note = delegation.Note,
                    UserId = UserId,
                    DateTime = DateTime.Now,
                    Status = delegation.Status
                });
            }

            // Saving comes before the cache reload, which is given the context and the saved ids.
            // The company's listeners are notified only after the cache holds the new state.
            await _context.SaveChangesAsync();
            await _delegationCacheService.LoadDelegationById(_context, delegations.Select(c => c.Id).ToList());
            await _delegationCacheService.DelegationNotifyListeners(GuidCompanyId);
            return Ok();
        }

        /// <summary>
        /// Resubmits a delegation. When it has no acceptance person and no acceptance role, the
        /// repository sets the next status. Otherwise a Returned delegation goes to
        /// WaitingForAccept and a ReturnedBookkeepingVerification one goes back to
        /// BookkeepingVerification, each raising a waited-for-accept event addressed to the stored
        /// acceptor. In that branch a history row is added even when neither status matched,
        /// holding the unchanged status.
        /// </summary>
        [Authorize]
        [HttpGet("waitForAccept/{delegationId}")]
        public async Task<IActionResult> ReadyToBeAccepted(int delegationId)
        {
            var delegation = await _delegationRepository.FindById(delegationId);
            if (delegation == null)
                return NotFound();

            if (delegation.AcceptancePersonId is null && delegation.AcceptanceRoleId is null)
                await _delegationRepository.SetNextStatus(delegation.Id, UserId, GuidCompanyId);
            else
            {
                if (delegation.Status == DelegationStatus.Returned)
                {
                    delegation.Status = DelegationStatus.WaitingForAccept;
                    delegation.AddDomainEvent(new DelegationWaitedForAcceptEvent(delegation,
                        delegation.AcceptancePersonId, delegation.AcceptanceRoleId));
                }

                // This check runs after the first block. A delegation just moved to
                // WaitingForAccept cannot match here, so at most one transition happens.
                if (delegation.Status == DelegationStatus.ReturnedBookkeepingVerification)
                {
                    delegation.Status = DelegationStatus.BookkeepingVerification;
                    delegation.AddDomainEvent(new DelegationWaitedForAcceptEvent(delegation,
                        delegation.AcceptancePersonId,
                        delegation.AcceptanceRoleId));
                }

                delegation.Histories.Add(new AcceptanceDelegationHistory
                {
                    Status = delegation.Status,
                    UserId = UserId,
                    DateTime = DateTime.Now
                });
            }

            // Only this delegation is reloaded into the cache; unlike ReturnDelegations, no
            // listener notification is sent.
            await _context.SaveChangesAsync();
            await _delegationCacheService.LoadDelegationById(_context, delegationId);
            return Ok();
        }

        /// <summary>
        /// Decides whether userId may accept the delegation, checking in this order: the permission
        /// flag; being the named acceptance person, which bypasses the status check; a status in
        /// validStatuses; admin; the owner being the acceptance person, which then blocks everyone
        /// else; the acceptance person being in the user's structure or deputy list; and finally
        /// the acceptance role. Example: a non-admin whose team member is the acceptance person,
        /// with a valid status and a different owner, passes at the ids check.
        /// </summary>
        public static bool AcceptDelegationAccess(Delegation delegation, string ownerId, string userId, Guid companyId,
            bool canDelegationAcceptPerm,
            ICache cache, IRepositoryWrapper repository, DelegationStatus[] validStatuses, bool isAdmin,
            List<int> userRoleIds = null, ICollection<string> ids = null)
        {
            if (!canDelegationAcceptPerm)
                return false;

            if (delegation.AcceptancePersonId == userId)
                return true;

            if (!validStatuses.Contains(delegation.Status))
                return false;

            if (isAdmin)
                return true;

            if (ownerId == delegation.AcceptancePersonId)
                return false;

            if (!string.IsNullOrWhiteSpace(delegation.AcceptancePersonId))
            {
                // The id set is built only when the caller supplied none. A supplied set is used
                // as it is, with no deputy ids added here.
                if (ids == null)
                {
                    var user = cache.FindUser(userId);
                    var structureWithDeputyUsers = repository.User.BuildUserStructure(companyId, user);
                    // Deputy ids are added into the same collection that GetUserIds returned.
                    ids = structureWithDeputyUsers.GetUserIds(true, true);
                    foreach (var deputyUserId in structureWithDeputyUsers.UserIdsWhereIamDeputy)
                        ids.Add(deputyUserId);
                }

                if (ids.Contains(delegation.AcceptancePersonId))
                    return true;
            }

            if (delegation.AcceptanceRoleId != null)
            {
                // Role ids are looked up from the user structure only when none were passed in.
                if (userRoleIds == null)
                {
                    var user = cache.FindUser(userId);
                    userRoleIds = repository.User.BuildUserStructure(companyId, user).GetRoleIds();
                }

                if (userRoleIds.Contains(delegation.AcceptanceRoleId.Value))
                    return true;
            }

            return false;
        }

        public class RejectAdvancePaymentBody
        {
            public string Note { get; set; }
        }

        /// <summary>
        /// The route id must match the command's Id; otherwise the endpoint returns 400 and sends
        /// nothing.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanSettlementsDelegation)]
        [HttpPut("reject/advancePayment/{id}")]
        public async Task<IActionResult> RejectAdvancePayment(int id, [FromBody] RejectUserApplicationDelegationAdvancePaymentCommand command)
        {
            if (id != command.Id)
                return BadRequest("Invalid id.");

            await Mediator.Send(command);
            return NoContent();
        }

        /// <summary>
        /// Single acceptance. The second command argument is false here and true in the
        /// final-acceptance endpoint below, which is the only difference between the two.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanSettlementsDelegation)]
        [HttpPut("acceptance/{delegationId}")]
        public async Task<IActionResult> AcceptDelegation(int delegationId,
            [FromBody] DelegationAcceptanceModel body)
        {
            await Mediator.Send(new AcceptDelegationCommand(delegationId, false, body.Note));
            return NoContent();
        }

        [Authorize(Policy = AuthRoles.CanSettlementsDelegation)]
        [HttpPut("final-acceptance/{delegationId}")]
        public async Task<IActionResult> AcceptDelegationFinal(int delegationId,
            [FromBody] DelegationAcceptanceModel body)
        {
            await Mediator.Send(new AcceptDelegationCommand(delegationId, true, body.Note));
            return NoContent();
        }

        [Authorize(Policy = AuthRoles.CanSettlementsDelegation)]
        [HttpPut("reject/{delegationId}")]
        public async Task<IActionResult> RejectDelegation(int delegationId,
            [FromBody] DelegationAcceptanceModel model)
        {
            await Mediator.Send(new RejectDelegationCommand(delegationId, model.Note));
            return NoContent();
        }

        /// <summary>
        /// Bulk acceptance passes the client's Force flag in that argument for every id, sending
        /// the commands one after another.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanSettlementsDelegation)]
        [HttpPut("acceptance")]
        public async Task<IActionResult> AcceptDelegations([FromBody] DelegationAcceptanceModel model)
        {
            foreach (var d in model.Ids)
                await Mediator.Send(new AcceptDelegationCommand(d, model.Force, model.Note));

            return NoContent();
        }

        /// <summary>
        /// Returns the attachment's file content only if the delegation's user application is among
        /// those the caller may see. Visibility is rebuilt on each call. Admin viewers take every
        /// structure user and every company application. Others take their structure users with
        /// deputies and the applications allowed for their groups, roles and required conflict ids.
        /// An attachment that belongs to no trip also gets Forbid, not NotFound.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpGet("attachment/{id}")]
        public async Task<IActionResult> DownloadAttachment(int id)
        {
            var attachment = await _context.DelegationAttachments
                .Include(c => c.File)
                .FirstOrDefaultAsync(a => a.Id == id);

            if (attachment == null)
                return NotFound();

            var actionAdmin = CanApplicationAdminView() || CanSettlementsDelegationAdminView();
            var companyId = GuidCompanyId;

            var user = _cache.FindUser(UserId);
            var structureWithDeputyUsers = _repository.User.BuildUserStructure(companyId, user, true, true);
            var roleIds = structureWithDeputyUsers.GetRoleIds();
            var groupIds = structureWithDeputyUsers.GetGroupIds(true);

            var userIds = actionAdmin
                ? _cache.GetStructureUsers(companyId).Select(c => c.Id).ToList()
                : structureWithDeputyUsers.GetUserIds(true, true);

            // The accept permissions are combined into the update flag passed to GetByStructure
            // below.
            var update = CanApplicationAccept() || CanApplicationAcceptForce() ||
                         CanApplicationAcceptForceAdmin();

            var requiredConflictErpIds = _repository.UserApplication.GetRequiredConflictErpIds(companyId);
            var applicationsVisible = _applicationCache.GetCache()
                .GetByCompanyId(companyId);

            var validApplications =
                actionAdmin
                    ? applicationsVisible.ToList()
                    : applicationsVisible
                        .ValidateVisibility(groupIds, roleIds, requiredConflictErpIds, false).ToList();

            var applications = _userApplicationCache
                .GetCache()
                .GetByDefinitions(validApplications, user.Id)
                .GetByStructure(validApplications, user.Id, userIds, structureWithDeputyUsers.UserRoles, update)
                .Select(a => new { a.Id })
                .ToList();

            // Despite its name, this holds the trip that owns the attachment, loaded with its
            // delegation and user application.
            var application = await _context.DelegationTrips
                .Include(c => c.Delegation)
                .ThenInclude(c => c.UserApplication)
                .FirstOrDefaultAsync(c => c.Attachments.Any(q => q.Id == id));

            if (application == null)
                return Forbid();

            if (applications.All(s => s.Id != application.Delegation.UserApplication.Id))
                return Forbid();

            // Each permitted download is logged as a history row with user and time, and saved
            // before the content is returned.
            attachment.Histories.Add(new DelegationAttachmentHistory
            {
                UserId = UserId,
                DateTime = DateTime.Now
            });

            await _context.SaveChangesAsync();
            return Ok(new { attachment.File.File });
        }

        /// <summary>
        /// Saves the delegation form of one user application. Advance payments are sent first as
        /// commands. Then the application's rate options for its start date are assembled, and the
        /// delegation is either created with its trips or edited in place. In both paths work times
        /// are synchronised through the repository, the context is saved, and the work-time,
        /// user-application and delegation caches are reloaded afterwards.
        /// </summary>
        [Authorize]
        [HttpPut("{userApplicationId}")]
        public async Task<IActionResult> UpdateDelegation(int userApplicationId,
            [FromForm] UpdateDelegationModel model)
        {
            // Callers with either edit permission leave a new delegation in its created status;
            // for everyone else it is moved to the next status right after creation.
            var update = CanSettlementsDelegationEditCompleted() || CanSettlementsDelegationEdit();

            var userApplication = await _context.UserApplications.FirstAsync(c => c.Id == userApplicationId);

            foreach (var payment in model.DelegationAdvancePayments)
            {
                // Amounts are parsed as double and cast to decimal. CurrencyMid is sent only when
                // no CurrencyRateId is given and the mid value parses. For example, a
                // CurrencyRateId of 7 sends CurrencyMid as null, whatever the client typed.
                if (payment.DelegationAdvancePayment.TryGetDouble(out var advancePayment))
                {
                    var currencyMidTry = payment.CurrencyMid.TryGetDouble(out var currencyMid);
                    await Mediator.Send(new CreateUserApplicationDelegationAdvancePaymentCommand
                    {
                        Date = payment.Date,
                        DelegationAdvancePayment = (decimal)advancePayment,
                        UserApplicationId = userApplication.Id,
                        CountryId = payment.CountryId,
                        CurrencyMid = payment.CurrencyRateId is null && currencyMidTry ? (decimal?)currencyMid : null,
                        CurrencyRateId = payment.CurrencyRateId
                    });
                }
                else
                {
                    _logger.LogError(
                        $"Can't parse delegation advance payment: {payment.DelegationAdvancePayment}");
                }
            }

            // Projects every cached application and keeps the one whose Id equals the user
            // application's ApplicationId; First throws if none matches. Rates are taken for the
            // user application's StartDate, with the same defaults as GetDelegationOptions.
            var optionsApp = _applicationCache.GetCache().Select(c =>
                {
                    var delegationKmAmount = c.GetDelegationKmAmount(userApplication.StartDate);
                    return new
                    {
                        c.Id,
                        DelegationDietAmount = c.GetDelegationDiet(userApplication.StartDate),

                        DelegationKmMopedAmount = delegationKmAmount?.DelegationKmMopedAmount ?? 0.42m,
                        DelegationKmMotorcycleAmount = delegationKmAmount?.DelegationKmMotorcycleAmount ?? 0.69m,
                        DelegationKmCarBiggerAmount = delegationKmAmount?.DelegationKmCarBiggerAmount ?? 1.15m,
                        DelegationKmCarSmallerAmount = delegationKmAmount?.DelegationKmCarSmallerAmount ?? 0.89m,

                        c.DelegationExchangeRateCalculateMethod,
                        c.DelegationDietCurrencySource,
                        c.OtherCostCurrencySource,
                        c.HideAccounting,
                        c.DelegationFormatNumber
                    };
                })
                .First(c => c.Id == userApplication.ApplicationId);

            // Bundles the form's settlement date, total cost and bank account with the
            // application's rates and currency settings, for the repository's Create.
            var options = new DelegationOptions(
                model.DelegationSettlementDate,
                model.DelegationTotalCost.ToDecimal(),
                optionsApp.DelegationDietAmount,
                optionsApp.DelegationKmCarBiggerAmount,
                optionsApp.DelegationKmCarSmallerAmount,
                optionsApp.DelegationKmMopedAmount,
                optionsApp.DelegationKmMotorcycleAmount,
                model.DelegationBankAccount,
                optionsApp.DelegationExchangeRateCalculateMethod,
                optionsApp.DelegationDietCurrencySource,
                optionsApp.OtherCostCurrencySource,
                optionsApp.HideAccounting,
                optionsApp.DelegationFormatNumber);

            if (userApplication == null)
                return NotFound();

            userApplication.DelegationDestination = model.DelegationDestination;
            userApplication.DelegationGoal = model.DelegationGoal;
            userApplication.DelegationReason = model.DelegationReason;
            userApplication.DelegationTypeOfTransport = model.DelegationTypeOfTransport;

            // Create path: when the form has no trips, nothing is created and 200 is returned.
            if (userApplication.DelegationId == null)
            {
                if (model.Delegations.Count == 0)
                    return Ok();

                var createResult =
                    await _delegationRepository.Create(options, model.Delegations, optionsApp.Id, UserId, GuidCompanyId,
                        userApplication.OwnerId, userApplication.Id);

                var delegation = createResult;

                // The repository creates or updates the work times implied by the trips. Its Added
                // and Updated lists drive the cache reload below.
                var result = await _delegationRepository.UpdateWorkTimes(delegation, userApplication.OwnerId, UserId,
                    GuidCompanyId);

                // Both sides of the link are set before saving, so the new delegation is attached
                // to this user application.
                userApplication.Delegation = delegation;
                delegation.UserApplication = userApplication;
                await _context.SaveChangesAsync();

                // SetNextStatus receives delegation.Id, which is read after the first save; a
                // second save persists the new status.
                if (update == false)
                {
                    await _delegationRepository.SetNextStatus(delegation.Id, UserId, GuidCompanyId);
                    await _context.SaveChangesAsync();
                }

                var addedKeys = result.Added.Select(c => c.Id).ToList();
                var updateList = result.Updated.Select(c => c.Id).ToList();
                // Added and updated ids are merged so that one cache query reloads both.
                addedKeys.AddRange(updateList);

                await _workTimeCache.LoadByCondition(workTime => addedKeys.Contains(workTime.Id), _context);
                await _userApplicationCache.LoadByCondition(application => application.Id == userApplicationId,
                    _context);

                await _delegationCacheService.LoadDelegationById(_context, delegation.Id);
                return Ok();
            }
            else
            {
                // Edit path: a delegation that is waiting for advance-payment acceptance or
                // already accepted cannot be changed and yields 403.
                var delegation = await _delegationRepository.FindById(userApplication.DelegationId.Value);

                var status = delegation.Status;
                if (status is DelegationStatus.WaitingForAdvancedPeymentAcceptance or DelegationStatus.Accepted)
                    return Forbid();

                delegation.TotalCost = model.DelegationTotalCost.ToDecimal();
                delegation.BankAccount = model.DelegationBankAccount?.Trim();
                // A null settlement-date string clears the date; otherwise the string is parsed
                // with the yyyy-MM-dd format.
                delegation.DelegationSettlementDate = model.DelegationSettlementDate?.ToDateTime("yyyy-MM-dd");

                // Saving a returned delegation resubmits it to its stored acceptor, in the same
                // way as ReadyToBeAccepted.
                if (delegation.Status == DelegationStatus.Returned)
                {
                    delegation.Status = DelegationStatus.WaitingForAccept;
                    delegation.AddDomainEvent(new DelegationWaitedForAcceptEvent(delegation,
                        delegation.AcceptancePersonId, delegation.AcceptanceRoleId));
                }

                // Stored trips whose id is absent from the form are deleted. Their linked
                // work-time ids are collected so that those work times are deleted too.
                var trips = delegation.DelegationTrips
                    .Where(db => model.Delegations.All(d => d.Id != db.Id))
                    .ToList();

                var workTimeIdsToRemove = new List<int>();

                if (trips.Count > 0)
                {
                    foreach (var trip in trips)
                    {
                        foreach (var workTime in trip.WorkTimes)
                        {
                            if (workTime.WorkTimeId is not null)
                                workTimeIdsToRemove.Add(workTime.WorkTimeId.Value);
                        }
                    }

                    _context.DelegationTrips.RemoveRange(trips);
                }

                foreach (var tripResource in model.Delegations)
                {
                    // Positive ids update stored trips, and ids that do not belong to this
                    // delegation are skipped. Ids of zero or less create new trips.
                    if (tripResource.Id > 0)
                    {
                        var trip =
                            delegation.DelegationTrips.FirstOrDefault(c => c.Id == tripResource.Id);

                        if (trip == null) continue;

                        trip.ApplyUpdate(tripResource);

                        // Attachments missing from the resource list are deleted, and then newly
                        // uploaded ones are created on the trip.
                        var removedAttachments = trip.Attachments
                            .Where(attachment =>
                                tripResource.Attachments.All(attachmentResource =>
                                    attachmentResource.Id != attachment.Id))
                            .ToList();

                        if (removedAttachments.Count > 0)
                            _context.DelegationAttachments.RemoveRange(removedAttachments);

                        _delegationRepository.CreateAttachments(trip, tripResource.CreatedAttachments, UserId);

                        // UpdateWorkTimes returns the ids of work times the trip no longer uses;
                        // they join the removal list.
                        var somethingToRemove = trip.UpdateWorkTimes(tripResource.WorkTimes);
                        if (somethingToRemove.Count > 0)
                            workTimeIdsToRemove.AddRange(somethingToRemove);
                    }
                    else
                    {
                        var trip = new DelegationTrip();
                        trip.ApplyUpdate(tripResource);

                        var somethingToRemove = trip.UpdateWorkTimes(tripResource.WorkTimes);
                        if (somethingToRemove.Count > 0)
                            workTimeIdsToRemove.AddRange(somethingToRemove);

                        _delegationRepository.CreateAttachments(trip, tripResource.CreatedAttachments, UserId);
                        delegation.DelegationTrips.Add(trip);
                    }
                }

                // Runs after all trips are in place, so the repository sees the final trip set.
                var result = await _delegationRepository.UpdateWorkTimes(delegation, userApplication.OwnerId, UserId,
                    GuidCompanyId);

                // Work times are loaded by id before RemoveRange, so only rows that exist are
                // deleted.
                if (workTimeIdsToRemove.Count > 0)
                {
                    var toRemove = await _context.WorkTimes
                        .Where(workTime => workTimeIdsToRemove.Contains(workTime.Id))
                        .ToListAsync();

                    _context.WorkTimes.RemoveRange(toRemove);
                }

                // One save commits the trip, attachment, work-time and delegation changes
                // together.
                await _context.SaveChangesAsync();

                var keysAdded = result.Added.Select(c => c.Id).ToList();
                var keysUpdated = result.Updated.Select(c => c.Id).ToList();

                // The cache drops removed work times first, then reloads added and updated ones
                // after the save.
                await _workTimeCache.RemoveFromCacheRange(workTimeIdsToRemove);
                await _workTimeCache.LoadByCondition(workTime => keysAdded.Contains(workTime.Id), _context);
                await _workTimeCache.LoadByCondition(workTime => keysUpdated.Contains(workTime.Id), _context);
                await _userApplicationCache.LoadByCondition(application => application.Id == userApplicationId,
                    _context);

                await _delegationCacheService.LoadDelegationById(_context, delegation.Id);
                return Ok();
            }
        }

        /// <summary>
        /// Lists only the Accepted delegations that are visible to the caller.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanSettlementsDelegation)]
        [HttpGet("unsettled")]
        public IActionResult GetUnsettledDelegations(DataSourceLoadOptions loadOptions)
        {
            return GetDelegations(loadOptions, false, true);
        }

        /// <summary>
        /// Lists only the delegations that GetDelegationBadges marks as needing the caller's
        /// action.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanSettlementsDelegation)]
        [HttpGet("important")]
        public IActionResult GetImportantDelegations(DataSourceLoadOptions loadOptions)
        {
            return GetDelegations(loadOptions, true);
        }

        /// <summary>
        /// Lists the company's cached delegations for a DevExtreme grid. Admin viewers see all of
        /// them. Others see a delegation when they are its acceptance person, a deputy of that
        /// person or a holder of its acceptance role, when its owner is in their structure or is
        /// themselves, or when they appear in its acceptance history.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanSettlementsDelegation)]
        [HttpGet]
        public IActionResult GetDelegations(DataSourceLoadOptions loadOptions, bool important,
            bool onlyUnsettled = false)
        {
            var loadAll = CanSettlementsDelegationAdminView();
            var companyId = GuidCompanyId;
            var user = _cache.FindUser(UserId);
            var models = _repository.User.BuildUserStructure(companyId, user);
            var ids = models.GetUserIds(true, true);
            // The caller is added so that their own delegations pass the owner check.
            ids.Add(UserId);
            var userRoleIds = user.GetUserRoles(companyId).Select(c => c.Id).ToList();
            var deputyUserIds = models.UserIdsWhereIamDeputy.ToList();
            // Computed once and used both for the important filter and for the Important flag on
            // every row.
            var importantIds = GetDelegationBadges(companyId, user.Id, userRoleIds, deputyUserIds);

            var query = _delegationCacheService.Delegations
                .Where(delegation => delegation.CompanyId == companyId)
                .Where(c => important == false || importantIds.Contains(c.Id))
                .Where(delegation => loadAll ||
                                     delegation.AcceptancePersonId == user.Id ||
                                     //jestem zastepca
                                     (string.IsNullOrWhiteSpace(delegation.AcceptancePersonId) == false &&
                                      deputyUserIds.Contains(delegation.AcceptancePersonId)) ||
                                     (delegation.AcceptanceRoleId.HasValue &&
                                      userRoleIds.Contains(delegation.AcceptanceRoleId.Value)) ||
                                     (string.IsNullOrWhiteSpace(delegation.UserApplicationOwnerId) == false &&
                                      ids.Contains(delegation.UserApplicationOwnerId)) ||
                                     //jestem w ścieżce
                                     delegation.AcceptanceHistory.Any(cc => cc.UserId == user.Id))
                ;

            if (onlyUnsettled)
            {
                query = query.Where(x => x.Status == DelegationStatus.Accepted);
            }

            // Each row's delegation number is formatted from its format, number, year and month.
            var delegations = query.Select(c => new
                {
                    c.Id,
                    c.CreatedDate,
                    c.TotalCost,
                    c.Status,
                    c.StartDate,
                    c.EndDate,
                    c.UserApplicationOwner,
                    c.UserApplicationName,
                    c.UserApplicationOwnerId,
                    c.UserApplicationId,
                    DelegationNumber = Delegation.GetDelegationNumber(c.DelegationFormatNumber, c.DelegationNumber,
                        c.DelegationYear, c.DelegationMonth)
                })
                .ToList()
                ;

            // The total count is always requested and paging runs by Id. Without a client sort,
            // rows come with the newest CreatedDate first.
            loadOptions.RequireTotalCount = true;
            loadOptions.PrimaryKey = new[] { "Id" };
            loadOptions.PaginateViaPrimaryKey = true;

            if (loadOptions.Sort == null)
            {
                loadOptions.Sort = new SortingInfo[]
                {
                    new()
                    {
                        Desc = true, Selector = "CreatedDate"
                    }
                };
            }

            var data = DataSourceLoader.Load(delegations, loadOptions);
            // The rows are replaced after paging, so the Important flag and the timestamp
            // conversion apply only to the page being returned.
            data.data = GetReplacedData(data.data, importantIds);

            return Ok(data);
        }

        /// <summary>
        /// Rebuilds each loaded row by reading its properties by name. It converts the three dates
        /// to Unix timestamps and sets Important when the id is in importantIds. Rows without an Id
        /// are passed through unchanged. The casts expect Id to be an int and the dates to be
        /// DateTime values, as produced by the projection in GetDelegations.
        /// </summary>
        private List<object> GetReplacedData(IEnumerable list, List<int> importantIds)
        {
            var result = new List<object>();

            foreach (var item in list)
            {
                var id = item.GetPropValue("Id");
                if (id == null)
                {
                    result.Add(item);
                    continue;
                }

                var important = importantIds.Contains((int)id);

                var CreatedDate = item.GetPropValue("CreatedDate");
                var StartDate = item.GetPropValue("StartDate");
                var EndDate = item.GetPropValue("EndDate");
                var Status = item.GetPropValue("Status");
                var TotalCost = item.GetPropValue("TotalCost");
                var UserApplicationOwner = item.GetPropValue("UserApplicationOwner");
                var UserApplicationOwnerId = item.GetPropValue("UserApplicationOwnerId");
                var UserApplicationName = item.GetPropValue("UserApplicationName");
                var UserApplicationId = item.GetPropValue("UserApplicationId");
                var DelegationNumber = item.GetPropValue("DelegationNumber");

                result.Add(new
                {
                    Id = id,
                    CreatedDate = ((DateTime)CreatedDate).ToUnixTimestamp(),
                    StartDate = ((DateTime)StartDate).ToUnixTimestamp(),
                    EndDate = ((DateTime)EndDate).ToUnixTimestamp(),
                    UserApplicationName,
                    Status,
                    TotalCost,
                    UserApplicationOwner,
                    UserApplicationOwnerId,
                    UserApplicationId,
                    DelegationNumber,
                    Important = important
                });
            }

            return result;
        }
    }
}
