/*
 * Cancels a user's own application, and optionally every application in the same period, after
 * checking overtime, payroll and permission rules. Handle loads the target applications and
 * refuses the whole request if any overtime balance is already settled or a collect application
 * falls outside the current billing period. It then walks each application: it checks access
 * through CancelAccess, and either raises a separate cancellation application or cancels directly.
 * A direct cancel commits, refreshes the application, delegation, work-time and user caches,
 * recalculates overtime and mirrors the outcome onto child applications. The static access helpers
 * (CancelAccess, Reject, AcceptDeputyAccess, FinalAcceptApplicationAccess,
 * AcceptApplicationAccess) are pure checks over the application, its definition and the caller's
 * permissions, so other code can reuse them.
 */
namespace Application.CaApplication.UserApplications.Commands;

using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Container;
using Application.Core.Models;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Delegation;
using Application.Core.Repositories.Overtimes;
using Application.Core.Solid.Cache;
using Application.Signalr;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.UserApplications;
using Microsoft.AspNetCore.SignalR;
using Microsoft.EntityFrameworkCore;

/// <summary>
/// MediatR command handler that owns no state of its own; every dependency is injected, and the
/// caches it updates are shared with the rest of the application.
/// </summary>
public sealed class CancelOwnUserApplicationCommandHandler(ICurrentUserService currentUserService, IRepositoryWrapper repository,
        IAppHubService appHub, IApplicationUserRepository applicationUserRepository, ICacheService<Domain.Application, Domain.ApplicationBase> applicationCache,
        ICacheService<Domain.UserApplication, UserApplicationCacheModel> userApplicationCache, ICacheService<Domain.WorkTime, WorkTimeCacheModel> workTimeCache, IDelegationRepository delegationRepository,
        ICache cache, IOvertimeManager overtimeManager, IApplicationRepository applicationRepository, IAppDbContext context, MediatR.ISender sender, IHubConnectionService hub, IDelegationCacheService delegationCacheService)
    : Domain.TempAbstractions.Messaging.ICommandHandler<CancelOwnUserApplicationCommand>
{
    /// <summary>
    /// Returns a failure Result with an HTTP status instead of throwing for business refusals, but
    /// several lookups below use First or FirstAsync and throw when the record is absent.
    /// </summary>
    public async Task<Result> Handle(CancelOwnUserApplicationCommand request, CancellationToken cancellationToken)
    {
        // The company and user ids obtained here drive every ownership, company and permission
        // check in this method.
        var (companyId, userId) = currentUserService.GetCompanyAndUserIdOrThrow();
        // Captured once so the billing-period lookup uses the same day for every application in
        // the loop.
        var today = DateTime.Today;

        var model = request.Model;
        var mainApplication = await repository.UserApplication.Find(request.Id, includeRelations: true);

        if (mainApplication is null)
            return Result.Failure("Application not found", System.Net.HttpStatusCode.NotFound);

        // When the model allows periodic actions for this period, every application sharing the
        // PeriodId is loaded and treated as non-null; otherwise the list holds only the requested
        // application.
        var applications = model.AllowPeriodicActions(mainApplication.PeriodId)
            ? await repository.UserApplication.FindAllByPeriod(mainApplication.PeriodId!.Value, true)
            : [mainApplication];

        // All-or-nothing guard: if any application in the set has an overtime balance that is
        // collected, partially paid or received, nothing is cancelled and the caller gets a toast
        // plus a 400.
        if (applications.Where(x => x.ApplicationOvertimeBalance != null).Any(x => x.ApplicationOvertimeBalance!.Collected() || x.ApplicationOvertimeBalance.PartiallyPayed() || x.ApplicationOvertimeBalance.Received()))
        {
            await appHub.SendToastAsync(new ToastNotificationTargeted
            {
                CompanyId = companyId,
                Recipients = [userId],
                TranslationKey = StaticTranslations.ToastKeys.ApplicationCancelBlockedByOvertime,
                Type = ToastNotificationType.Error
            }, cancellationToken);

            return Result.Failure("Can't cancel overtime user application that already collect time or payed", System.Net.HttpStatusCode.BadRequest);
        }

        // Only applications with overtime collect entries are tied to payroll, so only those are
        // checked against the billing period.
        foreach (var application in applications.Where(x => x.UserApplicationOvertimeCollects.Count > 0))
        {
            // The billing period is computed for the application's owner as of today, not for the
            // calling user.
            var range = applicationUserRepository.CalculateBillingPeriodDates(companyId, application.OwnerId, today.ToDateOnly());

            // Cancelling is blocked unless the start date lies in the half-open range
            // [periodStart, periodEnd). For example, with a period of 1–31 March and periodEnd
            // given as 1 April, a start on 15 March passes and a start on 20 February is refused.
            // The check is skipped when the range does not match the tuple pattern.
            if (range is (var periodStart, var periodEnd) && !(periodStart <= application.StartDate.ToDateOnly() && periodEnd > application.StartDate.ToDateOnly()))
            {
                await appHub.SendToastAsync(new ToastNotificationTargeted
                {
                    CompanyId = companyId,
                    Recipients = [userId],
                    TranslationKey = StaticTranslations.ToastKeys.ApplicationCancelBlockedByCompletedPayroll,
                    Type = ToastNotificationType.Error
                }, cancellationToken);

                return Result.Failure("Can't cancel overtime collect if billing period is closed", System.Net.HttpStatusCode.BadRequest);
            }
        }

        // Each application is processed and committed on its own, so a failure partway through
        // leaves earlier applications already cancelled.
        foreach (var application in applications)
        {
            // Applications already in the Anulowany status are skipped, so a periodic cancel does
            // not process them again.
            if (application.Status is ApplicationStatus.Anulowany or ApplicationStatus.Anulowany)
                continue;

            // The definition must be present in the application cache; First throws otherwise.
            var definition = applicationCache.GetCache().First(c => c.Id == application.ApplicationId);

            // Ownership is checked through the definition's category company, not through a field
            // on the user application.
            if (definition.Category.CompanyId != companyId)
                return Result.Failure("Not allowed to cancel application from another company", System.Net.HttpStatusCode.Forbidden);

            // An accepted delegation linked to the application makes CancelAccess refuse the
            // cancel.
            var hasAcceptedErpDelegation = false;

            if (application.DelegationId != null)
            {
                var statuses = new List<DelegationStatus> { DelegationStatus.Accepted, DelegationStatus.Accepted };
                // Queries the database directly instead of the delegation cache, so the status
                // reflects what is persisted.
                hasAcceptedErpDelegation = await (
                    from delegation in context.Delegations
                    where delegation.Id == application.DelegationId.Value && statuses.Contains(delegation.Status)
                    select delegation).AnyAsync(cancellationToken);
            }

            // Combines the caller's permissions, admin flag and the delegation result into the
            // rules in CancelAccess.
            var isCancellationAccepted = CancelAccess(application, definition, userId, currentUserService.CanApplicationCancelAccepted(),
                cache.Find(userId).IsAdmin(), currentUserService.CanApplicationCancelAcceptedAll(), hasAcceptedErpDelegation);

            // A request already marked as CancellationAccepted bypasses the access rules;
            // otherwise CancelAccess must allow it.
            if (!request.CancellationAccepted && !isCancellationAccepted)
                return Result.Failure("Not allowed to cancel application", System.Net.HttpStatusCode.Forbidden);

            // Definitions that require a cancellation application are not cancelled here; a
            // separate cancellation application is raised to go through its own acceptance.
            if (definition.RequireCancellationApplication && !request.CancellationAccepted)
            {
                // The company's cancellation application definition is fetched or created on
                // demand; its id becomes the ApplicationId of the new request.
                var cancellationApplicationResult = await applicationRepository.GetOrCreateCancellationApplicationAsync(companyId, cancellationToken);

                if (cancellationApplicationResult.Failed)
                    return Result.Failure("Cancellation application not found", System.Net.HttpStatusCode.BadRequest);

                // Guards against duplicates: a new cancellation request is created only if no
                // cached user application already targets this one.
                if (userApplicationCache.GetCache().FirstOrDefault(a => a.UserApplicationToCancelId == application.Id) is null)
                {
                    // The new request points back to this application through
                    // MainUserApplicationId, is owned by the same person, starts today as a Unix
                    // timestamp and carries AllForPeriod so the periodic choice follows it.
                    CreateUserApplicationCommand createCancellationApplicationResource = new(new CreateCancellationUserApplicationResource
                    {
                        ApplicationId = cancellationApplicationResult.Value,
                        OwnerId = application.OwnerId,
                        MainUserApplicationId = application.Id,
                        AllForPeriod = model.AllForPeriod,
                        StartDate = DateTime.Today.ToUnixTimestamp()
                    });

                    // Creation goes through the mediator, so the usual create-application pipeline
                    // runs for the cancellation request.
                    var createdApplication = await sender.Send(createCancellationApplicationResource, cancellationToken);

                    // Treated as a failure when the created list's first entry has no Id, and the
                    // sender's errors and status code are passed through.
                    if (createdApplication.Failed || createdApplication.Value[0].Id == null)
                        return Result.Failure(createdApplication.Errors, createdApplication.HttpStatusCode);
                }

                // Returns from inside the loop, so later applications in the list are not touched
                // in this call.
                return Result.Success();
            }

            // Performs the cancel on the tracked entity; the returned flag tells whether collected
            // time was involved and drives the balance update after commit.
            var isCollectedTime = await repository.UserApplication.Cancel(application, userId, model.Note, request.FromEmail);

            // The periodic flag is recomputed from the main application's PeriodId so emails
            // describe the whole period when the cancel covers it.
            repository.UserApplication.SendEmails(application, definition, model.Note, model.AllowPeriodicActions(mainApplication.PeriodId), UserApplicationEmailType.Delegates);

            // Read before committing and may be null; UpdateOvertimeSignalR treats null as nothing
            // to notify.
            var overtimeConfig = await overtimeManager.TryGetOvertimeConfig(companyId);

            // Collects the ids of work times deleted with the delegation so the same entries can
            // be dropped from the work-time cache after commit.
            var deletedWorkTimeIds = new List<int>();

            if (application.DelegationId is not null)
            {
                // The delegation status change and the work-time removal are saved by the same
                // Commit below as the cancel itself.
                var delegation = await context.Delegations.FirstAsync(c => c.Id == application.DelegationId!.Value, cancellationToken);
                delegation.Status = DelegationStatus.Canceled;

                var trackingList = await delegationRepository.RemoveWorkTimes(delegation.Id);
                if (trackingList.Count > 0)
                    deletedWorkTimeIds.AddRange(trackingList);
            }

            // Committing before the balance update and cache reload makes both read the persisted
            // cancel.
            await repository.Commit();

            // The balance recalculation is sent as a separate command and runs only when Cancel
            // reported collected time.
            if (isCollectedTime)
                await sender.Send(new UserApplicationUpdateBalance.UserApplicationUpdateBalanceCommand(application.Id), cancellationToken);

            // Reloads this application into the shared cache; the notify argument is the inverse
            // of request.IgnoreSignalR.
            await userApplicationCache.LoadByCondition(a => a.Id == application.Id, context, !request.IgnoreSignalR, cancellationToken);

            // The in-memory delegation cache is set to Canceled by hand to match the database,
            // then listeners for the company are notified.
            if (application.DelegationId != null)
            {
                var delegation = delegationCacheService.Delegations.First(c => c.Id == application.DelegationId.Value);
                delegation.Status = DelegationStatus.Canceled;

                if (deletedWorkTimeIds.Count > 0)
                    await workTimeCache.RemoveFromCacheRange(deletedWorkTimeIds, true);

                await delegationCacheService.DelegationNotifyListeners(companyId);
            }

            // Owner, deputy and acceptance user are reloaded from the repository and written back
            // to the user cache, since the cancel can change their cached application state.
            var user = await applicationUserRepository.FindByIdAsync(application.OwnerId, true);
            cache.UpdateOrCreateUser(user);

            if (!string.IsNullOrWhiteSpace(application.DeputyId))
            {
                user = await applicationUserRepository.FindByIdAsync(application.DeputyId, true);
                cache.UpdateOrCreateUser(user);
            }

            if (!string.IsNullOrWhiteSpace(application.AcceptanceUserId))
            {
                user = await applicationUserRepository.FindByIdAsync(application.AcceptanceUserId, true);
                cache.UpdateOrCreateUser(user);
            }

            // Overtime for the owner is recalculated over the application's date range after the
            // cancel is saved.
            await ImportOvertime(application, companyId);

            // Pushes a SignalR overtime update only when this application is one of the configured
            // overtime collect types.
            await UpdateOvertimeSignalR(companyId, application, overtimeConfig);

            // Child applications follow the parent: they take its last acceptance, deputy flag and
            // status, and their delegations are cancelled too.
            foreach (var child in application.Children)
            {
                // A child that no longer exists is skipped silently.
                var childApplication = await repository.UserApplication.Find(child.ChildId, true);

                if (childApplication is null)
                    continue;

                // The child's company is taken from its own definition and used for its delegation
                // notification and overtime calculation.
                var childDefinition = applicationCache.GetCache().First(c => c.Id == childApplication.ApplicationId);
                var childCompanyId = childDefinition.Category.CompanyId;

                // Only the parent's most recent acceptance entry is copied, as a new object, onto
                // the child.
                var lastAcceptance = application.Acceptances.LastOrDefault();

                if (lastAcceptance is not null)
                {
                    childApplication.Acceptances.Add(new()
                    {
                        Note = lastAcceptance.Note,
                        Role = lastAcceptance.Role,
                        Status = lastAcceptance.Status,
                        UserId = lastAcceptance.UserId,
                        RoleId = lastAcceptance.RoleId,
                        DateTime = lastAcceptance.DateTime,
                        User = lastAcceptance.User,
                    });
                }

                childApplication.DeputyAccepted = application.DeputyAccepted;
                // The child takes whatever status Cancel left on the parent.
                childApplication.Status = application.Status;
                // A child already sent to the ERP (Wyslany) becomes OczekiwanieNaWysylke, so the
                // cancel can be sent; any other ERP status is reset to Brak.
                childApplication.ErpStatus = childApplication.ErpStatus == ErpStatus.Wyslany ? ErpStatus.OczekiwanieNaWysylke : ErpStatus.Brak;

                if (childApplication.DelegationId != null)
                {
                    var delegation = await context.Delegations.FirstAsync(c => c.Id == childApplication.DelegationId!.Value, cancellationToken);
                    delegation.Status = DelegationStatus.Canceled;
                }

                // Commits the child's changes before its balance update and cache reload,
                // mirroring the order used for the parent.
                await repository.Commit();

                // Reuses the parent's collected-time flag; no Cancel call is made for the child.
                if (isCollectedTime)
                    await sender.Send(new UserApplicationUpdateBalance.UserApplicationUpdateBalanceCommand(childApplication.Id), cancellationToken);

                if (childApplication.DelegationId != null)
                {
                    var delegation = delegationCacheService.Delegations.First(c => c.Id == childApplication.DelegationId.Value);
                    delegation.Status = DelegationStatus.Canceled;
                    await delegationCacheService.DelegationNotifyListeners(childCompanyId);
                }

                await userApplicationCache.LoadByCondition(a => a.Id == childApplication.Id, context, !request.IgnoreSignalR, cancellationToken);
                repository.UserApplication.SendEmails(childApplication, childDefinition, model.Note, model.AllowPeriodicActions(mainApplication.PeriodId), UserApplicationEmailType.Delegates);

                // A second commit saves any changes made while reloading the cache and sending
                // emails before the users are refreshed.
                await repository.Commit();
                user = await applicationUserRepository.FindByIdAsync(childApplication.OwnerId, true);
                cache.UpdateOrCreateUser(user);

                if (!string.IsNullOrWhiteSpace(childApplication.DeputyId))
                {
                    user = await applicationUserRepository.FindByIdAsync(childApplication.DeputyId, true);
                    cache.UpdateOrCreateUser(user);
                }

                if (!string.IsNullOrWhiteSpace(childApplication.AcceptanceUserId))
                {
                    user = await applicationUserRepository.FindByIdAsync(childApplication.AcceptanceUserId, true);
                    cache.UpdateOrCreateUser(user);
                }

                // Overtime is recalculated for the child's owner over the child's own dates and
                // company.
                await ImportOvertime(childApplication, childCompanyId);
            }
        }

        return Result.Success();
    }

    /// <summary>
    /// Decides, without side effects, whether the user may cancel the application. Settlement
    /// definitions, an accepted ERP delegation and self-accepted applications (owner equals
    /// acceptance user) are always refused before any ownership or permission check.
    /// </summary>
    public static bool CancelAccess(Domain.UserApplication application, Domain.ApplicationBase definition, string userId,
        bool canApplicationCancelAccepted, bool isAdmin, bool canApplicationCancelAcceptedAll, bool hasAcceptedErpDelegation)
    {
        if (definition.UseSettlements)
            return false;

        if (hasAcceptedErpDelegation)
            return false;

        if(application.AcceptanceUserId == application.OwnerId)
            return false;

        var today = DateTime.Today;

        // True only when the start date falls after today: starting tomorrow gives true, starting
        // today gives false.
        var applicationStarted = application.StartDate.Date > today;

        // Owners may always cancel in Nowy, AkceptacjaPrzelozonego or Zaakceptowany status; for
        // other non-final statuses they need a future start and the cancel-accepted permission.
        if (application.OwnerId == userId)
        {
            if(application.Status is ApplicationStatus.Nowy or ApplicationStatus.AkceptacjaPrzelozonego or ApplicationStatus.Zaakceptowany)
                return true;

            var notFinalStatus = application.Status is not
                (ApplicationStatus.Anulowany or ApplicationStatus.Anulowany);

            if (applicationStarted && notFinalStatus && canApplicationCancelAccepted)
                return true;
        }

        // Non-owners, and owners who failed the checks above, may cancel only Zaakceptowany
        // applications, and only with a future start plus the cancel-accepted permission, or as an
        // admin, or with the cancel-all permission.
        if (((applicationStarted && canApplicationCancelAccepted) || isAdmin || canApplicationCancelAcceptedAll) && application.Status == ApplicationStatus.Zaakceptowany)
            return true;

        return false;
    }

    /// <summary>
    /// True when the definition uses settlements, when deputy acceptance is not pending, or when
    /// the deputy has accepted.
    /// </summary>
    static bool IsDeputyAccepted(Domain.UserApplication application, Domain.ApplicationBase definition)
    {
        if (definition.UseSettlements)
            return true;

        var isStatusAny = application.Status is ApplicationStatus.Nowy or ApplicationStatus.AkceptacjaPrzelozonego or ApplicationStatus.Zaakceptowany;

        // False only when a deputy is set and the status is Nowy, AkceptacjaPrzelozonego or
        // Zaakceptowany; in that case the result depends on DeputyAccepted alone.
        var deputyRequirementNotSet = !(!string.IsNullOrWhiteSpace(application.DeputyId) &
                                      isStatusAny);

        return deputyRequirementNotSet || application.DeputyAccepted;
    }

    /// <summary>
    /// A user may reject whenever either acceptance check passes; the ids collection and manager id
    /// are passed through to both checks and may be filled in by them.
    /// </summary>
    public static bool Reject(Domain.UserApplication application, Domain.ApplicationBase definition, string userId, bool canApplicationAccept, bool canApplicationAcceptForceAdmin,
        bool canApplicationAcceptForce, Guid companyId, ICache cache, IRepositoryWrapper repository, ICollection<string>? ids = null, string? acceptancePersonManager = null)
    {
        return AcceptApplicationAccess(application, definition, userId, canApplicationAccept,
                   companyId, cache, repository, ids)
               || FinalAcceptApplicationAccess(application, definition, userId, canApplicationAccept, canApplicationAcceptForceAdmin,
                   canApplicationAcceptForce, companyId, cache, repository, ids, acceptancePersonManager);
    }

    /// <summary>
    /// The deputy step is open only for non-settlement applications in Nowy status that have a
    /// deputy who has not yet accepted. Then the deputy-admin permission or being the deputy grants
    /// access.
    /// </summary>
    public static bool AcceptDeputyAccess(Domain.UserApplication application, Domain.ApplicationBase definition, bool canApplicationAcceptDeputyAdmin, string userId)
    {
        if (definition.UseSettlements)
            return false;

        if (application.DeputyAccepted)
            return false;

        if (string.IsNullOrWhiteSpace(application.DeputyId))
            return false;

        if (application.Status != ApplicationStatus.Nowy)
            return false;

        if (canApplicationAcceptDeputyAdmin)
            return true;

        if (application.DeputyId == userId)
            return true;

        return false;
    }

    /// <summary>
    /// Decides whether the user may give a final or forced acceptance. The force-admin permission
    /// wins once the status is Nowy, AkceptacjaPrzelozonego or Zaakceptowany, and a pending
    /// required deputy acceptance blocks everyone else.
    /// </summary>
    public static bool FinalAcceptApplicationAccess(Domain.UserApplication application,
        Domain.ApplicationBase definition, string userId, bool canApplicationAccept, bool canApplicationAcceptForceAdmin,
        bool canApplicationAcceptForce, Guid companyId, ICache cache, IRepositoryWrapper repository, ICollection<string>? ids = null,
        string? acceptancePersonHasManager = null)
    {
        if (definition.UseSettlements)
            return false;

        if(application.Status is not (ApplicationStatus.Nowy or ApplicationStatus.AkceptacjaPrzelozonego or ApplicationStatus.Zaakceptowany))
            return false;

        if (canApplicationAcceptForceAdmin)
            return true;

        if (definition.DeputyAcceptanceRequired && !string.IsNullOrEmpty(application.DeputyId) && !application.DeputyAccepted)
            return false;

        var acceptanceUser = cache.FindUser(userId);

        // True when the definition enables the initial-only restriction and the user holds one of
        // its OnlyInitialAcceptationRoles in this company.
        var roleAcceptForTheLastPerson = definition.OnlyInitialAcceptationRoles.Select(x => x.RoleId)
                                                .Intersect(acceptanceUser.GetUserRoleIds(companyId))
                                                .Any() & definition.EnableOnlyInitialAcceptationRestriction;

        // The == binds tighter than &, so this is the force permission AND NOT role-restricted.
        // With the force permission and a restricted role, it gives false.
        var acceptForTheLastPerson = canApplicationAcceptForce & roleAcceptForTheLastPerson == false;

        // The queue's acceptance type selects which rule applies: the reporting structure, a role,
        // or a fixed user.
        var acceptanceType = application.AcceptanceQueue.GetAcceptanceType()
            .Type;

        switch (acceptanceType)
        {
            case ApplicationAcceptanceType.Structure:
                {
                    // The assigned acceptor with force rights passes at once; after that, owners
                    // cannot finally accept their own application.
                    if (application.AcceptanceUserId == userId && acceptForTheLastPerson)
                        return true;

                    if (application.OwnerId == userId)
                        return false;

                    // When the caller gives no ids, they are built from the user's structure plus
                    // the users for whom they are deputy. A caller-supplied collection is added to
                    // in place below.
                    if (ids is null)
                    {
                        var userStructure = repository.User.BuildUserStructure(companyId, acceptanceUser);

                        ids = userStructure.GetUserIds();

                        foreach (var id in userStructure.UserIdsWhereIamDeputy)
                            ids.Add(id);
                    }

                    var groupsEnumerable = definition.CrossAllowedGroups.Select(x => x.GroupId);

                    // With structure skipped, the user is added to ids for each cross-allowed
                    // group where the owner is a worker and the user a manager. Otherwise the
                    // cross-allowed managers found in the cached company structure are added.
                    if (definition.CrossAllowedGroupsSkipStructure)
                    {
                        foreach (var groupId in groupsEnumerable)
                        {
                            var isWorker = repository.User.IsWorkerInGroup(companyId, groupId, application.OwnerId);
                            var isManager = repository.User.IsManagerInGroup(companyId, groupId, userId);

                            var isApplicationOwner = userId == application.OwnerId;

                            if (isWorker && isManager && isApplicationOwner == false)
                                ids.Add(userId);
                        }
                    }
                    else
                    {
                        var usersInCache = cache.GetStructureUsers(companyId);
                        var structure = repository.User.BuildStructure(usersInCache);

                        foreach (var managerId in repository.User.GetCrossAllowedManagerIdsByGroups(structure, userId, groupsEnumerable))
                            ids.Add(managerId);
                    }

                    // A manager id supplied by the caller skips this branch. Otherwise, a user
                    // with normal accept rights and no manager of their own counts as the last
                    // acceptor.
                    if (string.IsNullOrWhiteSpace(acceptancePersonHasManager))
                    {
                        acceptancePersonHasManager = repository.UserApplication.GetUserManager(userId, companyId);

                        // A de-duplicated copy is passed, so AcceptApplicationAccess cannot grow
                        // the collection used by the checks below.
                        if (AcceptApplicationAccess(application, definition, userId, canApplicationAccept, companyId, cache, repository, ids.Distinct().ToList())
                            && string.IsNullOrWhiteSpace(acceptancePersonHasManager))
                            return true;
                    }

                    // With force rights, access is granted when the current acceptor is within the
                    // user's collected ids, or when the user is among them.
                    if (ids.Contains(application.AcceptanceUserId!) && acceptForTheLastPerson)
                        return true;

                    if (acceptForTheLastPerson && ids.Contains(userId))
                        return true;

                    break;
                }
            case ApplicationAcceptanceType.Role:
                {
                    // For role-based queues, the user's role ids come from their structure in this
                    // company.
                    var currentUser = cache.FindUser(userId);

                    var userStructure = repository.User.BuildUserStructure(companyId, currentUser);

                    var roleIds = userStructure
                        .GetRoleIds();

                    // An owner with neither a manager nor anyone in their structure cannot accept
                    // their own application.
                    if (application.OwnerId == userId)
                    {
                        var manager = repository.User.GetUserManager(userId, definition.Category.CompanyId);

                        var userIds = userStructure.GetUserIds();

                        if (manager == null && userIds.Count == 0)
                            return false;
                    }

                    // A null next role means no role step remains after this one, so plain accept
                    // rights are enough for the final acceptance.
                    var nextAcceptanceRoleId = repository.UserApplication.GetNextAcceptanceRoleId(application, definition, roleIds, out _);

                    if (nextAcceptanceRoleId == null 
                        && AcceptApplicationAccess(application, definition, userId, canApplicationAccept, companyId, cache, repository, ids))
                        return true;

                    // Otherwise the user must hold the current acceptance role and have
                    // unrestricted force rights.
                    if (application.AcceptanceRoleId.HasValue && roleIds.Contains(application.AcceptanceRoleId.Value) && acceptForTheLastPerson)
                            return true;

                    break;
                }
            case ApplicationAcceptanceType.UserAndRole:
                // For fixed-user queues only the assigned acceptance user may finally accept.
                return application.AcceptanceUserId == userId;
        }

        return false;
    }

    /// <summary>
    /// Decides whether the user may give a regular, non-final acceptance. It requires the accept
    /// permission, no pending required deputy acceptance and a status of Nowy,
    /// AkceptacjaPrzelozonego or Zaakceptowany.
    /// </summary>
    public static bool AcceptApplicationAccess(Domain.UserApplication application, Domain.ApplicationBase definition, string userId, bool canApplicationAcceptPerm, Guid companyId, ICache cache,
        IRepositoryWrapper repository, ICollection<string>? ids = null)
    {
        if (definition.UseSettlements)
            return false;

        if (!canApplicationAcceptPerm)
            return false;

        if (definition.DeputyAcceptanceRequired && !string.IsNullOrEmpty(application.DeputyId) && !application.DeputyAccepted)
            return false;

        if (application.Status is not (ApplicationStatus.Nowy or ApplicationStatus.AkceptacjaPrzelozonego or ApplicationStatus.Zaakceptowany))
            return false;

        var acceptanceType = application.AcceptanceQueue.GetAcceptanceType()
            .Type;

        switch (acceptanceType)
        {
            case ApplicationAcceptanceType.Structure:
                // The assigned acceptor always passes, even before the owner check below.
                if (application.AcceptanceUserId == userId)
                    return true;

                // Cross-allowed groups are checked before the owner rule, so a manager covering
                // the owner's group can accept without being in the structure.
                if (definition.CrossAllowedGroups.Count > 0)
                {
                    var groupsEnumerable = definition.CrossAllowedGroups.Select(x => x.GroupId);

                    if (definition.CrossAllowedGroupsSkipStructure)
                    {
                        foreach (var groupId in groupsEnumerable)
                        {
                            var isWorker = repository.User.IsWorkerInGroup(companyId, groupId, application.OwnerId);
                            var isManager = repository.User.IsManagerInGroup(companyId, groupId, userId);

                            var isApplicationOwner = userId == application.OwnerId;

                            if (isWorker && isManager && isApplicationOwner == false)
                                return true;
                        }
                    }
                    else
                    {
                        var usersInCache = cache.GetStructureUsers(companyId);
                        var structure = repository.User.BuildStructure(usersInCache);
                        var ownersIdsUnderManagerThatMatchesGroup = repository.User.GetCrossAllowedManagerIdsByGroups(structure, userId, groupsEnumerable);

                        // Passes when the list returned for the user's cross-allowed groups
                        // contains the user's own id.
                        if (ownersIdsUnderManagerThatMatchesGroup.Contains(userId))
                            return true;
                    }
                }

                // Apart from the cases above, owners cannot accept their own application.
                if (application.OwnerId == userId)
                    return false;

                // Builds the structure ids only when the caller supplied none; the supplied
                // collection is then used as given.
                if (ids is null)
                {
                    var currentUser = cache.FindUser(userId);

                    var userStructure = repository.User.BuildUserStructure(companyId, currentUser);

                    ids = userStructure.GetUserIds();

                    foreach (var id in userStructure.UserIdsWhereIamDeputy)
                        ids.Add(id);
                }

                // Check if application acceptance user is under user structure
                if (ids.Contains(application.AcceptanceUserId!))
                    return true;

                break;
            case ApplicationAcceptanceType.Role:

                // A role queue with no current acceptance role cannot be accepted by anyone.
                if (application.AcceptanceRoleId == null)
                    return false;

                var acceptanceUser = cache.FindUser(userId);

                var acceptanceUserStructure = repository.User.BuildUserStructure(companyId, acceptanceUser);

                var roleIds = acceptanceUserStructure.GetRoleIds();

                if (application.OwnerId == userId)
                {
                    var manager = repository.User.GetUserManager(userId, definition.Category.CompanyId);
                    var userIds = acceptanceUserStructure.GetUserIds();

                    if (manager == null && userIds.Count == 0)
                        return false;
                }

                // Access is granted when the current acceptance role is among the user's structure
                // roles.
                if (roleIds.Contains(application.AcceptanceRoleId.Value))
                    return true;

                break;

            case ApplicationAcceptanceType.UserAndRole:
                // Fixed-user queues never allow a regular acceptance here; only
                // FinalAcceptApplicationAccess handles them.
                return false;
        }

        return false;
    }

    /// <summary>
    /// Recalculates overtime for the application's owner only, over its start and end dates.
    /// </summary>
    private async Task ImportOvertime(Domain.UserApplication application, Guid companyId)
        => await overtimeManager.Calculate(application.StartDate, application.EndDate, companyId, [application.OwnerId]);

    private async Task UpdateOvertimeSignalR(Guid companyId, Domain.UserApplication application, CompanyOvertimeConfiguration? configuration)
    {
        // Returns without notifying when no overtime configuration exists or when the application
        // is none of the day, hour or holiday-hour collect types.
        if(configuration is null || (
            configuration.DayCollectApplicationId != application.ApplicationId &&
            configuration.HourCollectApplicationId != application.ApplicationId &&
            configuration.HolidayHourCollectApplicationId != application.ApplicationId))
        {
            return;
        }

        // Connections are grouped by company id as a string, so every connected client of the
        // company receives the update.
        var connections = hub
            .GetConnections(companyId.ToString())
            .ToList();

        // The payload always carries Id 0 and the owner's id, so clients can tell whose overtime
        // changed.
        await hub
            .Clients
            .Clients(connections.Select(c => c.ConnectionId).ToList())
            .SendAsync("overtime_updated", new { Id = 0, UserId = application.OwnerId });
    }
}
