/*
 * Moves user applications and their settlements through cancellation, rejection, deputy decisions
 * and role-based approval, and queues the matching notification emails. Cancel, Reject and
 * RejectDeputy set a final status, append an AcceptanceHistory entry, delete removable attachments
 * and clear the acceptance queue. Cancel and Reject also reset pending ERP states, remove the
 * deputy, reject HR items and raise a domain event. The settlement methods load settlements by id
 * and status, then walk each one along its application's acceptance role path, with GetNextRoleId
 * deciding how far one user's roles move it. Nothing here saves the context; changes stay on
 * tracked entities.
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Repositories;
using Application.DomainExtensions;
using DevExtreme.AspNet.Data;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.UserApplications;
using Microsoft.EntityFrameworkCore;
using System;

namespace Infrastructure.Repositories;

/// <summary>
/// Internal implementation of <see cref="IUserApplicationRepository"/>.
/// Handles user application acceptance, rejection, cancellation, deputy management,
/// attachment handling, and email notifications.
/// </summary>
internal sealed partial class UserApplicationRepository : IUserApplicationRepository
{
    /// <summary>
    /// Queues email notifications for all eligible users within a specific role.
    /// Checks user permissions and prevents duplicate notifications of the same type.
    /// </summary>
    private void AddEmailQueueForRole(UserApplication application, ApplicationBase definition, string note, int roleId, ApplicationEmailActivityType type)
    {
        // The company id scopes the permission lookup, so a role member only counts if they may
        // accept in the application's own company.
        var companyId = definition.Category.CompanyId;

        // Candidates come from the cached user list, not the database; ToList takes the matching
        // ids before the loop starts adding emails.
        foreach (var id in _cache.Users
            .Where(user => user.ApplicationRoleApplicationUser.Any(r => r.ApplicationRoleId == roleId))
            .Select(user => user.Id).ToList())
        {
            // The null-forgiving operator assumes every id taken from _cache.Users can also be
            // found through FindUser.
            var userPerms = _cache
                .FindUser(id)!.GetUserPermissions(companyId.ToString(), _cache);
            // Holding any one of the three accept permissions is enough. Role members with none of
            // them get no email.
            if (userPerms.Contains(AuthRoles.CanApplicationAccept) || userPerms.Contains(AuthRoles.CanApplicationAcceptForce) || userPerms.Contains(AuthRoles.CanApplicationAcceptForceAdmin))
            {
                // Skips a user who already has an unsent email of this type. Calling this twice
                // for the same role therefore adds one record per user, not two.
                if (application.Emails.Any(e => e.Type == type && e.WasSendDate == null && e.UserId == id))
                    continue;

                application.Emails.Add(new ApplicationEmailActivity()
                {
                    Type = type, CreatedDate = DateTime.Now, UserId = id, Note = note
                });
            }
        }
    }


    /// <summary>
    /// Queues email notifications based on the application's current state and approval structure.
    /// Handles different notification types including status updates, acceptance requests, and approvals.
    /// </summary>
    private void SendEmailsByStructure(UserApplication application, ApplicationBase definition, string note, bool periodic, params UserApplicationEmailType[] types)
    {
        // The type comes from the pending acceptance queue first. If the queue gives none, the
        // last recorded acceptance type is used instead. If neither exists, no email of any
        // requested kind is queued.
        var acceptanceType = application.AcceptanceQueue.GetAcceptanceType<UserApplicationAcceptanceQueue>();

        if (acceptanceType == null)
        {
            acceptanceType = application.GetLastAcceptanceType();
            if (acceptanceType == null)
                return;
        }

        // Each requested kind is handled on its own. One call can queue several kinds, and one
        // user can receive more than one of them.
        foreach (var type in types)
        {
            ApplicationUser? user;

            switch (type)
            {
                case UserApplicationEmailType.Delegates:
                    // The owner is notified first. Then every user in the acceptance history is
                    // notified, once per history entry.
                    AddEmailToQueue(application, note, application.OwnerId, ApplicationEmailActivityType.OwnerDelegateStatus, periodic);

                    foreach (var acceptanceHistory in application.Acceptances)
                        AddEmailToQueue(application, note, acceptanceHistory.UserId, ApplicationEmailActivityType.OwnerDelegateStatus, periodic);
                    break;

                case UserApplicationEmailType.ReplacementPerson:
                    if (!string.IsNullOrWhiteSpace(application.DisplayName))
                    {
                        // The replacement person is found by matching the cached user's
                        // DisplayName to the application's DisplayName. The first match is taken,
                        // and none is notified if no name matches.
                        user = _cache.Users.FirstOrDefault(c => c.DisplayName == application.DisplayName);
                        if (user != null)
                            AddEmailToQueue(application, note, user.Id, ApplicationEmailActivityType.AcceptanceUser, periodic);
                    }

                    AddEmailToQueue(application, note, application.OwnerId, ApplicationEmailActivityType.AcceptanceUser, periodic);

                    foreach (var acceptanceHistory in application.Acceptances)
                        AddEmailToQueue(application, note, acceptanceHistory.UserId, ApplicationEmailActivityType.AcceptanceUser, periodic);
                    break;

                case UserApplicationEmailType.Approval:
                    // Who is asked depends on the acceptance type: the owner for Self,
                    // AcceptanceUserId for Structure, and every permitted member of
                    // AcceptanceRoleId for Role. A missing user id or role id means nobody in that
                    // branch is asked.
                    if (acceptanceType.Type == ApplicationAcceptanceType.Self)
                    {
                        AddEmailToQueue(application, note, application.OwnerId, ApplicationEmailActivityType.AcceptanceUser, periodic);
                    }
                    else if (acceptanceType.Type == ApplicationAcceptanceType.Structure)
                    {
                        if(!string.IsNullOrWhiteSpace(application.AcceptanceUserId))
                            AddEmailToQueue(application, note, application.AcceptanceUserId!, ApplicationEmailActivityType.AcceptanceUser, periodic);
                    }
                    else if (acceptanceType.Type == ApplicationAcceptanceType.Role)
                    {
                        if (application.AcceptanceRoleId != null)
                            AddEmailQueueForRole(application, definition, note, application.AcceptanceRoleId.Value, ApplicationEmailActivityType.AcceptanceUser);
                    }

                    // Whatever the acceptance type, the owner is also queued after the approvers.
                    AddEmailToQueue(application, note, application.OwnerId, ApplicationEmailActivityType.AcceptanceUser, periodic);


                    break;

                case UserApplicationEmailType.WaitingAccept:
                    if (acceptanceType.Type == ApplicationAcceptanceType.Self)
                    {
                        AddEmailToQueue(application, note, application.OwnerId, ApplicationEmailActivityType.AcceptRequest, periodic);
                    }
                    else if (acceptanceType.Type == ApplicationAcceptanceType.Structure)
                    {
                        // With Structure and no acceptance user set, nothing is queued for this
                        // kind.
                        if (string.IsNullOrWhiteSpace(application.AcceptanceUserId))
                            break;

                        AddEmailToQueue(application, note, application.AcceptanceUserId!, ApplicationEmailActivityType.AcceptRequest, periodic);
                    }
                    else if (acceptanceType.Type == ApplicationAcceptanceType.Role)
                    {
                        if (application.AcceptanceRoleId == null)
                            break;

                        AddEmailQueueForRole(application, definition, note, application.AcceptanceRoleId.Value, ApplicationEmailActivityType.AcceptRequest);
                    }
                    break;

                case UserApplicationEmailType.Accept:
                    // Only a Zaakceptowany application sends the OwnerEnd email. For any other
                    // status, continue goes straight to the next requested kind.
                    if (application.Status != ApplicationStatus.Zaakceptowany)
                        continue;

                    AddEmailToQueue(application, note, application.OwnerId, ApplicationEmailActivityType.OwnerEnd, periodic);
                    break;

                case UserApplicationEmailType.ReplacementPersonAccept:

                    if (application.Status != ApplicationStatus.Zaakceptowany || string.IsNullOrWhiteSpace(application.DisplayName))
                        break;

                    user = _cache.Users.FirstOrDefault(c => c.DisplayName == application.DisplayName);
                    if (user == null)
                        break;

                    AddEmailToQueue(application, note, user.Id, ApplicationEmailActivityType.OwnerEnd, periodic);
                    break;

                case UserApplicationEmailType.Progress:
                    // Progress emails go only to applications that are not yet Zaakceptowany. They
                    // use the same recipient choice as the approval request.
                    if (application.Status != ApplicationStatus.Zaakceptowany)
                    {
                        if (acceptanceType.Type == ApplicationAcceptanceType.Self)
                        {
                            AddEmailToQueue(application, note, application.OwnerId, ApplicationEmailActivityType.StatusProgress, periodic);
                        }
                        else if (acceptanceType.Type == ApplicationAcceptanceType.Structure)
                        {
                            if(!string.IsNullOrWhiteSpace(application.AcceptanceUserId))
                                AddEmailToQueue(application, note, application.AcceptanceUserId!, ApplicationEmailActivityType.StatusProgress, periodic);
                        }
                        else if (acceptanceType.Type == ApplicationAcceptanceType.Role)
                        {
                            if (application.AcceptanceRoleId != null)
                                AddEmailQueueForRole(application, definition, note, application.AcceptanceRoleId.Value, ApplicationEmailActivityType.StatusProgress);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Cancels an application by removing deputy, updating status, removing cancelable attachments,
    /// and clearing acceptance queues. Returns true if balance needs updating.
    /// </summary>
    public async Task<bool> Cancel(UserApplication application, string acceptancePerson, string note, bool fromEmail = false)
    {
        // Only an application that was Zaakceptowany before this call reports that the balance
        // needs updating.
        var updateBalance = false;
        // An application still waiting for ERP sending or removal is moved to Skipped, so it is
        // neither sent nor removed.
        if (application.ErpStatus == ErpStatus.OczekiwanieNaWysylke)
            application.ErpStatus = ErpStatus.Skipped;

        if (application.ErpStatus == ErpStatus.OczekiwanieNaWysylke)
            application.ErpStatus = ErpStatus.OczekiwanieNaWysylke;

        if (application.ErpStatus == ErpStatus.OczekiwanieNaUsuniecie)
            application.ErpStatus = ErpStatus.Skipped;

        // The deputy is removed before the cancellation is recorded in the history.
        await RemoveDeputy(application);

        application.Acceptances.Add(new AcceptanceHistory()
        {
            DateTime = DateTime.Now, UserId = acceptancePerson, Status = ApplicationStatus.Anulowany, Note = note,
            FromEmail = fromEmail
        });


        // This must run before Status is overwritten below. After that, the earlier Zaakceptowany
        // state can no longer be seen.
        if (application.Status == ApplicationStatus.Zaakceptowany)
            updateBalance = true;


        application.Status = ApplicationStatus.Anulowany;

        // Only attachments that have a definition marked Removable are deleted. Attachments
        // without a definition are kept. RemoveRange runs the filter at this point and marks the
        // matches for deletion in the context.
        var attachments = application.Attachments.Where(c => c.Attachment.DefinitionId != null && c.Attachment.Definition.Removable);
        _context.RemoveRange(attachments);
        application.ClearAcceptance();

        // HR items are rejected under the id of the person who cancelled, after the application's
        // own state has been changed.
        await RejectHrItems(application.Id, acceptancePerson);

        // The event is attached to the entity, not sent here. Any handlers react to it outside
        // this method.
        application.AddDomainEvent(new UserApplicationCanceledEvent(application));
        return updateBalance;
    }

    /// <summary>
    /// Rejects a deputy assignment for an application by updating status, removing cancelable attachments,
    /// and clearing acceptance queues.
    /// </summary>
    public void RejectDeputy(UserApplication application, string acceptancePerson, string note, bool fromEmail = false)
    {
        // The status is set before the history entry is built, because the entry copies
        // application.Status.
        application.Status = ApplicationStatus.Odrzucony;
        application.DeputyAccepted = false;

        application.Acceptances.Add(new AcceptanceHistory()
        {
            DateTime = DateTime.Now, UserId = acceptancePerson, Status = application.Status, Note = note,
            FromEmail = fromEmail
        });

        var attachments = application.Attachments.Where(c => c.Attachment.DefinitionId != null && c.Attachment.Definition.Removable);
        _context.RemoveRange(attachments);
        application.ClearAcceptance();
    }

    /// <summary>
    /// Accepts a deputy assignment for an application by updating its status and setting
    /// the acceptance step property.
    /// </summary>
    public async Task DeputyAcceptance(UserApplication application, string acceptancePerson, string note, bool fromEmail = false)
    {
        // Setting the status first makes the history entry record AkceptacjaPrzelozonego.
        // SetAcceptanceStepProperty then runs on the application in that state.
        application.Status = ApplicationStatus.AkceptacjaPrzelozonego;
        application.DeputyAccepted = true;
        application.Acceptances.Add(new AcceptanceHistory()
        {
            DateTime = DateTime.Now, UserId = acceptancePerson, Status = application.Status, Note = note,
            FromEmail = fromEmail
        });

        await SetAcceptanceStepProperty(application);
    }

    /// <summary>
    /// Rejects an application by updating status to Rejected, removing deputy and cancelable attachments,
    /// and clearing acceptance queues. Also rejects associated HR items.
    /// </summary>
    public async Task Reject(UserApplication application, string acceptancePerson, string note, bool fromEmail = false)
    {
        // The status changes before RemoveDeputy runs, so that call sees the application as
        // already Odrzucony.
        application.Status = ApplicationStatus.Odrzucony;

        await RemoveDeputy(application);
        // Same ERP handling as in Cancel: pending sending or pending removal both become Skipped.
        if (application.ErpStatus == ErpStatus.OczekiwanieNaWysylke)
            application.ErpStatus = ErpStatus.Skipped;

        if (application.ErpStatus == ErpStatus.OczekiwanieNaWysylke)
            application.ErpStatus = ErpStatus.OczekiwanieNaWysylke;

        if (application.ErpStatus == ErpStatus.OczekiwanieNaUsuniecie)
            application.ErpStatus = ErpStatus.Skipped;

        application.Acceptances.Add(new AcceptanceHistory()
        {
            DateTime = DateTime.Now, UserId = acceptancePerson, Status = ApplicationStatus.Odrzucony, Note = note,
            FromEmail = fromEmail
        });

        var attachments = application.Attachments.Where(c => c.Attachment.DefinitionId != null && c.Attachment.Definition.Removable);
        _context.RemoveRange(attachments);
        application.ClearAcceptance();

        await RejectHrItems(application.Id, acceptancePerson);

        application.AddDomainEvent(new UserApplicationRejectedEvent(application));
    }

    /// <summary>
    /// Marks settlements as ready to export by updating their ERP status.
    /// </summary>
    public async Task SettlementsReadyToExport(ICollection<int> settlementIds)
    {
        // Only Zaakceptowany settlements whose ERP status is waiting for sending or a send error
        // are affected. Ids that do not match are skipped silently.
        var settlements = await _context.Settlements.Where(c => settlementIds.Contains(c.Id))
            .Where(c => c.ErpStatus == ErpStatus.OczekiwanieNaWysylke || c.ErpStatus == ErpStatus.BladWyslania)
            .Where(c => c.Status == ApplicationStatus.Zaakceptowany).ToListAsync();

        // A settlement in a send error goes back to waiting for sending. One already waiting keeps
        // the same value.
        settlements.ForEach(settlement => { settlement.ErpStatus = ErpStatus.OczekiwanieNaWysylke; });
    }

    /// <summary>
    /// Rejects settlements based on user role permissions.
    /// </summary>
    public async Task RejectSettlements(ICollection<int> settlementIds, string acceptancePerson, ICollection<int> userRoleIds)
    {
        // The role path and the parent application's settlements are loaded eagerly so the
        // per-settlement helpers can use them without more queries. AsSplitQuery fetches each
        // included collection with a separate SQL query.
        var settlements = await _context.Settlements
            .Include(c => c.Application.Application).ThenInclude(c => c.AcceptanceRolePath)
            .Include(c => c.Application).ThenInclude(c => c.Settlements)
            .AsSplitQuery()
            .Where(settlement => settlementIds.Contains(settlement.Id))
            .Where(settlement => settlement.Status == ApplicationStatus.Nowy || settlement.Status == ApplicationStatus.AkceptacjaPrzelozonego)
            .ToListAsync();


        // A settlement the user may not act on throws and ends the loop. Settlements handled
        // before it stay changed in the context.
        foreach (var settlement in settlements)
        {
            RejectSettlementByRole(settlement, userRoleIds, acceptancePerson);
        }
    }

    /// <summary>
    /// Approves settlements based on user role permissions and routes them to the next approval level.
    /// </summary>
    public async Task AcceptanceSettlements(ICollection<int> settlementIds, string acceptancePerson, ICollection<int> userRoleIds)
    {
        var settlements = await _context.Settlements
            .Include(c => c.Application.Application).ThenInclude(c => c.AcceptanceRolePath)
            .Include(c => c.Application).ThenInclude(c => c.Settlements)
            .AsSplitQuery()
            .Where(settlement => settlementIds.Contains(settlement.Id))
            .Where(settlement => settlement.Status == ApplicationStatus.Nowy || settlement.Status == ApplicationStatus.AkceptacjaPrzelozonego)
            .ToListAsync();

        // Each settlement is routed separately, so settlements in one call can end at different
        // roles or statuses.
        foreach (var settlement in settlements)
        {
           AcceptanceSettlementByRole(settlement, userRoleIds, acceptancePerson);
        }
    }

    /// <summary>
    /// Calculates the next role ID in the acceptance path based on current role and user's available roles.
    /// Returns null if the end of the path is reached, otherwise returns the next role ID to process.
    /// </summary>
    public static int? GetNextRoleId(List<ApplicationAcceptanceRolePathOptions> rolePaths, int currentAcceptanceRoleId, ICollection<int> userRoleIds, out int highestUserRoleId)
    {
        // If no step follows, the current role counts as the highest role the user holds.
        highestUserRoleId = currentAcceptanceRoleId;
        var currentRole = rolePaths.FirstOrDefault(c => c.RoleId == currentAcceptanceRoleId);
        // An unknown current role gives null, which callers read as "fully accepted".
        if (currentRole == null)
            return null;

        // Only steps after the current one are scanned, from the highest Order downwards, so the
        // highest role the user holds wins. Example: orders A=1, B=2, C=3, D=4 with current A give
        // nextPath [D, C, B].
        var nextPath = rolePaths.Where(c => c.Order > currentRole.Order).OrderByDescending(c => c.Order).ToList();
        if (nextPath.Count == 0)
        {
            return null;
        }

        var last = nextPath.First();
        for (var i = 0; i < nextPath.Count; i++)
        {
            var item = nextPath[i];
            var isUser = userRoleIds.Contains(item.RoleId);

            // Holding the top step finishes the path. In the example, holding D returns null and
            // sets the highest role to D, even if B or C are also held.
            if (isUser && item.Equals(last))
            {
                highestUserRoleId = last.RoleId;
                return null;
            }

            // Holding an intermediate role returns the entry before it in this descending list.
            // With C held, C becomes the highest role and D is returned.
            if (isUser && !item.Equals(last))
            {
                highestUserRoleId = item.RoleId;
                if (i - 1 >= 0)
                {
                    return nextPath[i - 1].RoleId;
                }
            }
        }

        // The user holds no later role, so the step right after the current one is next. In the
        // example that is B.
        return nextPath.Last().RoleId;
    }

    /// <summary>
    /// Rejects a settlement by the current acceptance role, updates status and history, and checks application status.
    /// </summary>
    private void RejectSettlementByRole(Domain.Settlement settlement, ICollection<int> userRoleIds, string acceptancePerson)
    {
        // The settlement's stored role is replaced by the first step of the path if it is unset or
        // no longer on the path. First throws if the path is empty.
        var rolePath = settlement.Application.Application.GetAcceptanceRolePath().ToList();
        if (
            (settlement.AcceptanceRoleId == null || rolePath.All(c => c.RoleId != settlement.AcceptanceRoleId.Value)))
        {
            settlement.AcceptanceRoleId = rolePath.Select(c => c.RoleId).First();
        }

        // Only a user holding the settlement's current role may reject it. Any other user gets a
        // plain Exception.
        if (!userRoleIds.Contains(settlement.AcceptanceRoleId.Value))
            throw new Exception("User doesn't have access;");

        settlement.Status = ApplicationStatus.Odrzucony;

        // The history records the role that was due to act. This is the last point where
        // AcceptanceRoleId still holds it.
        settlement.AcceptanceHistories.Add(new SettlementAcceptanceHistory()
        {
            DateTime = DateTime.Now,
            Status = settlement.Status,
            UserId = acceptancePerson,
            RoleId = settlement.AcceptanceRoleId.Value
        });

        // The role is passed explicitly, because AcceptanceRoleId is set to null right after this
        // call.
        settlement.CheckApplicationStatus(acceptancePerson, settlement.AcceptanceRoleId.Value);
        settlement.AcceptanceRoleId = null;
    }

    /// <summary>
    /// Approves a settlement by the current acceptance role, routes it to the next role, and checks application status.
    /// </summary>
    private void AcceptanceSettlementByRole(Domain.Settlement settlement, ICollection<int> userRoleIds, string acceptancePerson)
    {
        // Same repair as in rejection: a missing or stale role falls back to the first step of the
        // path.
        var rolePath = settlement.Application.Application.GetAcceptanceRolePath().ToList();
        if (settlement.AcceptanceRoleId == null || rolePath.All(c => c.RoleId != settlement.AcceptanceRoleId.Value))
        {
            settlement.AcceptanceRoleId = rolePath.Select(c => c.RoleId).First();
        }

        // The user must hold the role that is due now. Holding only later roles does not let them
        // act early.
        if (!userRoleIds.Contains(settlement.AcceptanceRoleId.Value))
            throw new Exception("User doesn't have access;");

        // The path is copied into option objects holding only Order and RoleId, the only data
        // GetNextRoleId uses.
        var nextRoleId = GetNextRoleId(rolePath
            .Select(c => new ApplicationAcceptanceRolePathOptions() { Order = c.Order, RoleId = c.RoleId })
            .ToList(), settlement.AcceptanceRoleId.Value, userRoleIds, out var highestUserRoleId);

        // Example: path A, B, C with current A. A user holding A and C gets null back, so the
        // settlement becomes Zaakceptowany. A user holding only A gets B, so it becomes
        // AkceptacjaPrzelozonego.
        settlement.Status = nextRoleId == null ? ApplicationStatus.Zaakceptowany : ApplicationStatus.AkceptacjaPrzelozonego;

        // The history stores the highest role the user holds on the path, not the role that was
        // due. One approval can cover several steps.
        settlement.AcceptanceHistories.Add(new SettlementAcceptanceHistory()
        {
            DateTime = DateTime.Now, Status = settlement.Status, UserId = acceptancePerson, RoleId = highestUserRoleId
        });

        // A null next role marks the end of the path. Otherwise the settlement now waits for that
        // role.
        settlement.AcceptanceRoleId = nextRoleId;
        settlement.CheckApplicationStatus(acceptancePerson, highestUserRoleId);
    }
}
