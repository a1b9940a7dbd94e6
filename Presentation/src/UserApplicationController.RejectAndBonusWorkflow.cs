/*
 * Rejects user applications and guards the creation, acceptance and bonus-workflow actions around
 * them. A rejection takes either one application or, when the model allows periodic actions, every
 * application in its period. It checks open billing periods for overtime-collect applications,
 * then checks reject access per item. It writes the rejection, sends emails, cancels linked
 * delegations, commits, refreshes the caches and copies the outcome onto child applications.
 * AcceptApplicationAccess is a static predicate that picks a rule from the acceptance type in the
 * queue. Each bonus-workflow endpoint checks BonusWorkflowAccess first, then hands the work to a
 * Mediator request and turns a failed result into its status code.
 */
using Application;
using Application.Abstractions;
using Application.Applications;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Models;
using Application.Core.Repositories;
using Application.Core.Repositories.Delegation;
using Application.Core.Solid.Cache;
using Application.CaApplication.UserApplications.Commands;
using Application.CaApplication.UserApplications.Commands.BonusWorkflow;
using Application.CaApplication.UserApplications.Queries;
using Application.CaApplication.UserApplications.Queries.BonusWorkflow;
using Domain;
using Domain.Abstractions;
using Domain.ApplicationModel;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.UserApplications;
using Infrastructure;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Presentation.SignalR;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Presentation.Controllers
{
    public partial class UserApplicationController : CoreController
    {


        /// <summary>
        /// Each application is committed in its own pass, so any that were rejected before a later
        /// Forbid stay rejected. fromEmail is passed through to the repository's Reject.
        /// ignoreSignalR is inverted into the notify flag given to every cache reload.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpPut("reject/{id}")]
        public async Task<IActionResult> RejectApplication(int id, [FromBody] ApplicationChangeStatusViewModel model, bool ignoreSignalR = false, bool fromEmail = false)
        {
            // Read once, so every billing-period check in the request uses the same day.
            DateTime today = DateTime.Today;
            var application = await _repository.UserApplication.Find(id, true);

            if (application is null)
            {
                return NotFound();
            }
            UserApplication[] applications;
            // The cast to Guid relies on PeriodId having a value whenever AllowPeriodicActions
            // returns true for it; otherwise only the requested application is handled.
            if (model.AllowPeriodicActions(application.PeriodId))
            {
                applications = await _repository.UserApplication.FindAllByPeriod((Guid)application.PeriodId, true);
            }
            else
            {
                applications = [application];
            }

            // This check runs over the whole batch before anything is rejected, so one closed
            // billing period returns 400 and leaves every application untouched.
            var overtimeCollectApplications = applications.Where(x => x.UserApplicationOvertimeCollects.Count > 0);
            foreach (var item in overtimeCollectApplications)
            {
                var datesRange = _applicationUserRepository.CalculateBillingPeriodDates(GuidCompanyId, item.OwnerId, today.ToDateOnly());
                if (datesRange is not null)
                {
                    var (Start, End) = datesRange.Value;
                    // The range is Start inclusive to End exclusive. An item starting on Start
                    // passes and one starting on End fails. A null range skips the check for that
                    // owner.
                    if (!(Start <= item.StartDate.ToDateOnly() && End > item.StartDate.ToDateOnly()))
                    {
                        return BadRequest("Can't cancel overtime collect if billing period is closed");
                    }
                }
            }

            foreach (var item in applications)
            {
                // Applications already in Zaakceptowany, Odrzucony or Anulowany are skipped
                // silently, so a repeated reject still ends in Ok.
                if (item.Status is ApplicationStatus.Zaakceptowany or ApplicationStatus.Odrzucony or ApplicationStatus.Anulowany)
                {
                    continue;
                }

                // First throws when the cache holds no definition for the application.
                var definition = _applicationCache.GetCache().First(c => c.Id == item.ApplicationId);
                // For a cancellation application, access is judged by the definition of the
                // application it cancels, not by its own.
                var acceptationDefinition = GetAcceptationApplicationDefinition(item, definition);
                if (!UserApplicationAcceptanceAccessHelper.Reject(item, acceptationDefinition, acceptationDefinition, UserId, CanApplicationAccept(), CanApplicationAcceptForceAdmin(), CanApplicationAcceptForce(), GuidCompanyId, _cache, _repository))
                {
                    return Forbid();
                }

                await _repository.UserApplication.Reject(item, UserId, model.Note, fromEmail);

                _repository.UserApplication.SendEmails(item, definition, model.Note, model.AllowPeriodicActions(application.PeriodId), UserApplicationEmailType.Delegates);

                // The ids are collected before the commit so the work-time cache can be purged
                // after the database change is saved.
                List<int> removedWorkTimeIds = new();

                if (item.DelegationId is not null)
                {
                    // The delegation is a tracked entity, so the status set here is saved by the
                    // Commit below together with the rejection.
                    var delegation = await _context.Delegations.FirstAsync(c => c.Id == item.DelegationId.Value);
                    delegation.Status = DelegationStatus.Canceled;
                    var removed = await _delegationRepository.RemoveWorkTimes(delegation.Id);
                    if (removed.Count > 0)
                    {
                        removedWorkTimeIds.AddRange(removed);
                    }
                }
                // The commit comes before the cache reload, so LoadByCondition reads the rejected
                // state from the context.
                await _repository.Commit();
                await _userApplicationCache.LoadByCondition(a => a.Id == item.Id, _context, !ignoreSignalR);

                if (item.DelegationId is not null)
                {
                    // The in-memory delegation is updated by hand instead of being reloaded. First
                    // throws if the cache lacks it.
                    _delegationCacheService.Delegations.First(c => c.Id == item.DelegationId.Value).Status = DelegationStatus.Canceled;
                    if (removedWorkTimeIds.Count > 0)
                    {
                        await _workTimeCache.RemoveFromCacheRange(removedWorkTimeIds, true);
                    }
                    await _delegationCacheService.DelegationNotifyListeners(GuidCompanyId);
                }

                // The owner is always refreshed in the user cache. The deputy and the acceptance
                // user are refreshed only when their ids are set.
                var user = await _applicationUserRepository.FindByIdAsync(item.OwnerId, true);
                _cache.UpdateOrCreateUser(user);
                if (!string.IsNullOrWhiteSpace(item.DeputyId))
                {
                    user = await _applicationUserRepository.FindByIdAsync(item.DeputyId, true);
                    _cache.UpdateOrCreateUser(user);
                }
                if (!string.IsNullOrWhiteSpace(item.AcceptanceUserId))
                {
                    user = await _applicationUserRepository.FindByIdAsync(item.AcceptanceUserId, true);
                    _cache.UpdateOrCreateUser(user);
                }

                await ImportOvertime(item, GuidCompanyId);

                // Each child is loaded fresh. A child that no longer exists is skipped and does
                // not stop the loop.
                foreach (var child in item.Children)
                {
                    var childApplication = await _repository.UserApplication.Find(child.ChildId, true);

                    if (childApplication is null)
                    {
                        continue;
                    }

                    // definition is reused for the child. The child's company comes from its
                    // definition's category and is used for its delegation notices and overtime
                    // import, where the parent uses GuidCompanyId.
                    definition = _applicationCache.GetCache().First(c => c.Id == childApplication.ApplicationId);
                    Guid childCompanyId = definition.Category.CompanyId;
                    // The parent's latest acceptance entry is copied as a new AcceptanceHistory,
                    // so the child shows the same decision. Nothing is added when the parent has
                    // no entries.
                    var acceptanceHistory = item.Acceptances.LastOrDefault();
                    if (acceptanceHistory is not null)
                    {
                        childApplication.Acceptances.Add(new AcceptanceHistory()
                        {
                            Note = acceptanceHistory.Note,
                            Role = acceptanceHistory.Role,
                            Status = acceptanceHistory.Status,
                            UserId = acceptanceHistory.UserId,
                            RoleId = acceptanceHistory.RoleId,
                            DateTime = acceptanceHistory.DateTime,
                            User = acceptanceHistory.User
                        });
                    }
                    childApplication.DeputyAccepted = item.DeputyAccepted;
                    // The child takes the parent's status as set by Reject. An ErpStatus of
                    // ForInactivation becomes UsunieteZErp, and any other value becomes Brak.
                    childApplication.Status = item.Status;
                    if (childApplication.ErpStatus is ErpStatus.ForInactivation)
                    {
                        childApplication.ErpStatus = ErpStatus.UsunieteZErp;
                    }
                    else
                    {
                        childApplication.ErpStatus = ErpStatus.Brak;
                    }
                    // For a child only the delegation status changes. Its work times are left as
                    // they are.
                    if (childApplication.DelegationId is not null)
                    {
                        var delegation = await _context.Delegations.FirstAsync(c => c.Id == childApplication.DelegationId.Value);
                        delegation.Status = DelegationStatus.Canceled;
                    }
                    await _repository.Commit();
                    if (childApplication.DelegationId is not null)
                    {
                        _delegationCacheService.Delegations.First(c => c.Id == childApplication.DelegationId.Value).Status = DelegationStatus.Canceled;
                        await _delegationCacheService.DelegationNotifyListeners(childCompanyId);
                    }

                    await _userApplicationCache.LoadByCondition(a => a.Id == childApplication.Id, _context, !ignoreSignalR);
                    _repository.UserApplication.SendEmails(childApplication, definition, model.Note, model.AllowPeriodicActions(application.PeriodId), UserApplicationEmailType.Delegates);
                    await _repository.Commit();

                    user = await _applicationUserRepository.FindByIdAsync(childApplication.OwnerId, true);
                    _cache.UpdateOrCreateUser(user);
                    if (!string.IsNullOrWhiteSpace(childApplication.DeputyId))
                    {
                        user = await _applicationUserRepository.FindByIdAsync(childApplication.DeputyId, true);
                        _cache.UpdateOrCreateUser(user);
                    }
                    if (!string.IsNullOrWhiteSpace(childApplication.AcceptanceUserId))
                    {
                        user = await _applicationUserRepository.FindByIdAsync(childApplication.AcceptanceUserId, true);
                        _cache.UpdateOrCreateUser(user);
                    }

                    await ImportOvertime(childApplication, childCompanyId);
                }
            }

            return Ok();
        }

        /// <summary>
        /// Returns the given definition unless the application points to one it cancels. In that
        /// case the cancelled application is taken from the user-application cache and its
        /// definition is looked up.
        /// </summary>
        private ApplicationBase GetAcceptationApplicationDefinition(UserApplication application, ApplicationBase definition)
        {
            if (!application.UserApplicationToCancelId.HasValue)
            {
                return definition;
            }

            return _applicationCache.Find(_userApplicationCache.Find(application.UserApplicationToCancelId.Value).ApplicationId);
        }

        /// <summary>
        /// Checks run in a fixed order, and each failing one returns false at once. Callers may
        /// pass ids, the user ids this user may accept for. When it is null, the set is built from
        /// the user's structure. Because a new collection is then assigned to ids, a caller's
        /// collection is never extended.
        /// </summary>
        public static bool AcceptApplicationAccess(
            UserApplication application,
            ApplicationBase definition,
            string userId, bool canApplicationAcceptPerm,
            Guid companyId,
            Application.Core.Container.ICache cache,
            IRepositoryWrapper repository,
            ICollection<string> ids = null
            )
        {

            // Definitions that use settlements are never accepted through this predicate.
            if (definition.UseSettlements)
            {
                return false;
            }

            if (!canApplicationAcceptPerm)
            {
                return false;
            }

            // A required deputy blocks acceptance only when a deputy is set and has not yet
            // accepted.
            if (definition.DeputyAcceptanceRequired && !string.IsNullOrEmpty(application.DeputyId) && !application.DeputyAccepted)
            {
                return false;
            }

            // Only AkceptacjaPrzelozonego, Nowy and Zaakceptowany can pass.
            if (!(application.Status is ApplicationStatus.AkceptacjaPrzelozonego or ApplicationStatus.Nowy or ApplicationStatus.Zaakceptowany))
            {
                return false;
            }

            var acceptanceType = application.AcceptanceQueue.GetAcceptanceType().Type;

            switch (acceptanceType)
            {
                // The Superuser type is refused here whatever the user's rights.
                case ApplicationAcceptanceType.Superuser:
                    return false;
                case ApplicationAcceptanceType.Structure:
                    {
                        // The named acceptance user passes before the owner check, so an owner who
                        // is also the acceptance user is allowed.
                        if (application.AcceptanceUserId == userId)
                        {
                            return true;
                        }

                        if (definition.CrossAllowedGroups.Count > 0)
                        {
                            var groupIds = definition.CrossAllowedGroups.Select(x => x.GroupId);
                            // With structure skipped, a group grants access when the owner is a
                            // worker in it, the caller is a manager in it, and the caller is not
                            // the owner. For example, a caller managing group 5 where the owner
                            // works is allowed.
                            if (definition.CrossAllowedGroupsSkipStructure)
                            {
                                foreach (var groupId in groupIds)
                                {
                                    bool isOwnerInGroup = repository.User.IsWorkerInGroup(companyId, groupId, application.OwnerId);
                                    bool isUserManagerInGroup = repository.User.IsManagerInGroup(companyId, groupId, userId);
                                    bool isOwner = userId == application.OwnerId;
                                    if (isOwnerInGroup && isUserManagerInGroup && !isOwner)
                                    {
                                        return true;
                                    }
                                }
                            }
                            else
                            {
                                // Without skipping, the company structure tree is built and
                                // searched for cross-allowed managers. This branch has no owner
                                // exclusion because the owner check follows it.
                                var users = cache.GetStructureUsers(companyId, false);
                                var nodes = repository.User.BuildStructure(users);
                                var isCrossAllowedManager = repository.User.GetCrossAllowedManagerIdsByGroups(nodes, userId, groupIds).Contains(userId);
                                if (isCrossAllowedManager)
                                {
                                    return true;
                                }
                            }
                        }

                        // Apart from the cases above, owners cannot accept their own application.
                        if (application.OwnerId == userId)
                        {
                            return false;
                        }

                        if (ids is null)
                        {
                            var user = cache.FindUser(userId);
                            var userStructure = repository.User.BuildUserStructure(companyId, user);
                            // The user's structure ids are extended with the users this user is
                            // deputy for, so a deputy can accept on their behalf.
                            ids = userStructure.GetUserIds(true, true);
                            foreach (var item in userStructure.UserIdsWhereIamDeputy)
                            {
                                ids.Add(item);
                            }
                        }

                        if (ids.Contains(application.AcceptanceUserId))
                        {
                            return true;
                        }

                        break;
                    }
                // An owner with no manager and no structure users is refused even when holding the
                // role. Otherwise any of the user's roles matching AcceptanceRoleId grants access.
                case ApplicationAcceptanceType.Role:
                    {
                        if (application.AcceptanceRoleId != null)
                        {
                            var user = cache.FindUser(userId);
                            var userStructure = repository.User.BuildUserStructure(companyId, user);
                            var userRoleIds = userStructure.GetRoleIds();
                            if (application.OwnerId == userId)
                            {
                                var manager = repository.User.GetUserManager(userId, definition.Category.CompanyId);
                                var structureUserIds = userStructure.GetUserIds(true, true);
                                if (manager is null && structureUserIds.Count == 0)
                                {
                                    return false;
                                }
                            }
                            if (userRoleIds.Contains(application.AcceptanceRoleId.Value))
                            {
                                return true;
                            }
                        }
                        break;
                    }
            }

            // Reached when a Structure or Role rule found no match, or when the type is none of
            // the handled ones.
            return false;
        }

        [Authorize(Policy = AuthRoles.CanApplicationCreate)]
        [HttpGet("ensureCanCreate/{definitionId}/{userId}/{date}")]
        public IActionResult EnsurerCanCreateUserApplication(int definitionId, string userId, UnixTimestamp date)
        {
            // The Unix timestamp is turned into a DateTime before validation, and only the first
            // error is returned with 400.
            Result result = _userApplicationRepository.ApplicationOfChildcareValidationResult(definitionId, userId, date.ToDateTime());
            if (!result.Succeeded)
            {
                return BadRequest(result.FirstError);
            }

            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanApplicationCreate)]
        [HttpPost("multi-validation")]
        public async Task<IActionResult> ValidateForListOfUsers([FromBody] CreateMultiApplicationResource parameters)
        {
            // The query result is returned as it is, whatever it holds.
            var model = await Mediator.Send(new EnsureCanCreateUserApplicationQuery(parameters));

            return Ok(model);
        }

        [Authorize(Policy = AuthRoles.CanApplicationCreate)]
        [RequestFormLimits(ValueCountLimit = 4096)]
        [HttpPost]
        public async Task<IActionResult> CreateUserApplication([FromForm] CreateUserApplicationResource model)
        {
            // Model-state errors give a fixed message, not the per-field details.
            if (!ModelState.IsValid)
            {
                return BadRequest("Niepoprawna walidacja");
            }

            var result = await Mediator.Send(new CreateUserApplicationCommand(model));

            if (!result.Succeeded)
            {
                return StatusCode(result.StatusCode, result.FirstError);
            }

            // The response shape depends on how many applications were created: one returns its
            // bare Id, two or more return the whole list, and zero returns an empty array.
            return result.Value.Count switch
            {
                1 => Ok(result.Value[0].Id),
                > 1 => Ok(result.Value),
                _ => Ok(Array.Empty<AfterCreateUserApplication>())
            };
        }

        [Authorize]
        [HttpPost("{id}/bonus-workflow/accept")]
        public async Task<IActionResult> AcceptBonusWorkflow(int id, [FromBody] AcceptBonusWorkflowResource? model)
        {
            // Access is checked before any command runs. A null body is replaced by an empty
            // resource, so commands never receive null.
            if (!await _userApplicationRepository.BonusWorkflowAccess(UserId, GuidCompanyId, id))
                return Forbid();
            var result = await Mediator.Send(new AcceptBonusWorkflowCommand(id, model ?? new AcceptBonusWorkflowResource()));
            if (!result.Succeeded)
            {
                return StatusCode(result.StatusCode, result.FirstError);
            }

            return Ok();
        }

        [Authorize]
        [HttpPost("{id}/bonus-workflow/return")]
        public async Task<IActionResult> ReturnBonusWorkflow(int id, [FromBody] ReturnBonusWorkflowResource? model)
        {
            if (!await _userApplicationRepository.BonusWorkflowAccess(UserId, GuidCompanyId, id))
                return Forbid();
            var result = await Mediator.Send(new ReturnBonusWorkflowCommand(id, model ?? new ReturnBonusWorkflowResource()));
            if (!result.Succeeded)
            {
                return StatusCode(result.StatusCode, result.FirstError);
            }

            return Ok();
        }

        [Authorize]
        [HttpPost("{id}/bonus-workflow/finalize")]
        public async Task<IActionResult> FinalizeBonusWorkflow(int id, [FromBody] FinalizeBonusWorkflowResource? model)
        {
            if (!await _userApplicationRepository.BonusWorkflowAccess(UserId, GuidCompanyId, id))
                return Forbid();
            var result = await Mediator.Send(new FinalizeBonusWorkflowCommand(id, model ?? new FinalizeBonusWorkflowResource()));
            if (!result.Succeeded)
            {
                return StatusCode(result.StatusCode, result.FirstError);
            }

            return Ok();
        }

        [Authorize]
        [HttpGet("{id}/bonus-workflow")]
        public async Task<IActionResult> GetBonusWorkflow(int id)
        {
            if (!await _userApplicationRepository.BonusWorkflowAccess(UserId, GuidCompanyId, id))
                return Forbid();
            var result = await Mediator.Send(new GetBonusWorkflowQuery(id));
            if (!result.Succeeded)
            {
                return StatusCode(result.StatusCode, result.FirstError);
            }

            return Ok(result.Value);
        }

        [Authorize]
        [HttpPut("{id}/bonus-workflow/lines/{lineId}/full-justification")]
        public async Task<IActionResult> UpdateBonusWorkflowLineFullJustification(int id, int lineId, [FromBody] UpdateBonusWorkflowLineFullJustificationResource? model)
        {
            if (!await _userApplicationRepository.BonusWorkflowAccess(UserId, GuidCompanyId, id))
                return Forbid();
            var result = await Mediator.Send(new UpdateBonusWorkflowLineFullJustificationCommand(id, lineId, model ?? new UpdateBonusWorkflowLineFullJustificationResource()));
            if (!result.Succeeded)
            {
                return StatusCode(result.StatusCode, result.FirstError);
            }

            return Ok();
        }

        [Authorize]
        [HttpPost("{id}/bonus-workflow/lines/{lineId}/attachment")]
        public async Task<IActionResult> AddBonusWorkflowLineAttachment(
            int id,
            int lineId,
            [FromForm] IFormFile file)
        {
            if (!await _userApplicationRepository.BonusWorkflowAccess(UserId, GuidCompanyId, id))
                return Forbid();
            var result = await Mediator.Send(new AddBonusWorkflowLineAttachmentCommand(id, lineId, file));
            if (!result.Succeeded)
            {
                return StatusCode(result.StatusCode, result.FirstError);
            }

            // The new attachment id is wrapped in an object with an Id property.
            return Ok(new { Id = result.Value });
        }

        [Authorize]
        [HttpDelete("{id}/bonus-workflow/attachment/{attachmentId}")]
        public async Task<IActionResult> RemoveBonusWorkflowLineAttachment(int id, int attachmentId)
        {
            if (!await _userApplicationRepository.BonusWorkflowAccess(UserId, GuidCompanyId, id))
                return Forbid();
            // id serves only the access check; the command receives nothing but attachmentId.
            var result = await Mediator.Send(new RemoveBonusWorkflowLineAttachmentCommand(attachmentId));
            if (!result.Succeeded)
            {
                return StatusCode(result.StatusCode, result.FirstError);
            }

            return Ok();
        }

        [Authorize]
        [HttpGet("{id}/bonus-workflow/attachment/{attachmentId}/download")]
        public async Task<IActionResult> DownloadBonusWorkflowLineAttachment(int id, int attachmentId)
        {
            if (!await _userApplicationRepository.BonusWorkflowAccess(UserId, GuidCompanyId, id))
                return Forbid();
            var result = await Mediator.Send(new DownloadBonusWorkflowLineAttachmentQuery(id, attachmentId));
            if (!result.Succeeded)
            {
                return StatusCode(result.StatusCode, result.FirstError);
            }

            // When no content type is stored, the file is sent as application/octet-stream under
            // its saved name.
            return File(result.Value.File, string.IsNullOrWhiteSpace(result.Value.ContentType) ? "application/octet-stream" : result.Value.ContentType, result.Value.FileName);
        }
    }
}
