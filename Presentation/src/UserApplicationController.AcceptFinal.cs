/*
 * Accepts one leave or time application, or every application in its period, at the final
 * acceptance stage. For each application it checks that the application is not already in an
 * accepted state, checks the caller's rights, and checks the owner's remaining vacation balance.
 * It then records the acceptance and commits, updates balances and caches, sends emails, and
 * imports overtime. Child applications are then brought to the same status. Each application is
 * committed on its own, so a Forbid or BadRequest partway through a batch leaves the applications
 * handled before it already accepted.
 */
using Application;
using Application.CaApplication.UserApplications.Commands.UserApplicationUpdateBalance;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Data.Helpers;
using Domain;
using Domain.Abstractions;
using Domain.Enums;
using Domain.Helpers;
using Hangfire;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Application.Core.Models;
using Domain.UserApplications;
using Application.Core.Repositories;
using Application.Applications;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Internal;
using Domain.Common;
using Microsoft.Extensions.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using Application.Extensions;
using System.Linq;
using Hangfire.States;
using Application.Controllers.ViewModels;
using Microsoft.Extensions.Logging;

namespace Presentation.Controllers
{
    [Authorize]
    public partial class UserApplicationController : CoreController
    {
        /// <summary>
        /// The route carries id and ignoreSignalR, and model and fromEmail come from the request.
        /// ignoreSignalR is negated when passed to the cache reloads, so true suppresses the
        /// SignalR notifications.
        /// </summary>
        [HttpPost("AcceptApplication/{id}/{ignoreSignalR}")]
        public async Task<IActionResult> AcceptApplicationFinal(int id, bool ignoreSignalR, ApplicationChangeStatusViewModel model, bool fromEmail)
        {
            // The company id is read once here and reused for every application in the loop.
            var guidCompanyId = GuidCompanyId;
            // Only the requested application is checked for existence; applications loaded for its
            // period are used as returned.
            var requestedApplication = await _repository.UserApplication.Find(id);
            if (requestedApplication == null)
                return NotFound();
            // When AllowPeriodicActions accepts the application's PeriodId, PeriodId.Value is used
            // to load every application in that period; otherwise the batch holds only the
            // requested one.
            var applicationsToAccept = model.AllowPeriodicActions(requestedApplication.PeriodId) ? await _repository.UserApplication.FindAllByPeriod(requestedApplication.PeriodId.Value) : [requestedApplication];

            foreach (var application in applicationsToAccept)
            {
                // Applications already in one of these statuses are skipped, not rejected, so a
                // repeated request still returns Ok.
                if (application.Status == ApplicationStatus.Zaakceptowany || application.Status == ApplicationStatus.AkceptacjaPrzelozonego || application.Status == ApplicationStatus.Zaakceptowany)
                    continue;
                // First throws if the cached definitions hold no entry for this ApplicationId.
                var appBase = _applicationCache.GetCache().First(a => a.Id == application.ApplicationId);

                // Check rights for acceptation
                if(!UserApplicationAcceptanceAccessHelper.FinalAcceptApplicationAccess(application, appBase, GetAcceptationApplicationDefinition(application, appBase), UserId, CanApplicationAccept(), CanApplicationAcceptForceAdmin(), CanApplicationAcceptForce(), guidCompanyId, _cache, _repository))
                    return Forbid();

                // The balance check applies only to application types tied to a vacation balance.
                if (appBase.VacationBalanceId != null)
                {
                    // The owner's balance value for the application's start date must be readable
                    // as a double; otherwise the request fails with BadRequest.
                    if (!_repository.User.FindFromCache(application.OwnerId).GetElementValue(guidCompanyId, application.StartDate, appBase.VacationBalanceId, appBase.VacationBalanceParentId, out var _, out var _).TryGetDouble(out var remainingTime))
                        return BadRequest();

                    // With TimeRequired, PlannedWorkDays and the remaining balance are both
                    // treated as hours and rounded the same way before they are compared.
                    if (appBase.TimeRequired)
                    {
                        if (!application.PlannedWorkDays.HasValue)
                            return BadRequest();

                        TimeSpan plannedTime = TimeSpan.FromHours(application.PlannedWorkDays.Value).RoundToNearestMinute(true);
                        TimeSpan remainingTimeSpan = TimeSpan.FromHours(remainingTime).RoundToNearestMinute(true);

                        // A request larger than the balance is refused unless the type adds to the
                        // balance instead of drawing from it.
                        if (plannedTime > remainingTimeSpan && !appBase.AddToVacationBalance)
                        {
                            return BadRequest();
                        }
                    }
                    else
                    {
                        // By operator precedence this reads as missing value OR (value > remaining
                        // AND not AddToVacationBalance). Example: planned 3, remaining 2 and
                        // AddToVacationBalance false gives BadRequest; with AddToVacationBalance
                        // true it proceeds.
                        if (!application.PlannedWorkDays.HasValue || application.PlannedWorkDays.Value > remainingTime && !appBase.AddToVacationBalance)
                        {
                            return BadRequest();
                        }
                    }
                }

                // AcceptDeputy runs before the company check below, using the same model and
                // fromEmail flag.
                await AcceptDeputy(application, appBase, model, fromEmail);

                // The definition's category must belong to the caller's current company.
                if (appBase.Category.CompanyId != guidCompanyId)
                    return Forbid();
                // The caller's role ids within the current company are passed to Acceptance.
                var roleIds = _cache.Find(UserId).GetUserRoleIds(guidCompanyId).ToList();

                // 1. Accepting...
                var acceptType = await _repository.UserApplication.Acceptance(application, appBase, UserId, model.Note, roleIds, true, false, false, fromEmail);
                // Persists the acceptance before the overtime configuration is read and the
                // balance command is sent.
                await _repository.Commit();

                // The overtime configuration is fetched here and passed later to
                // UpdateOvertimeSignalR.
                var overTimeConfigDTO = await _overtimeManager.TryGetOvertimeConfig(guidCompanyId);
                await _repository.Commit();

                // 3. Update balance after acceptation...
                await Mediator.Send(new UserApplicationUpdateBalanceCommand(application.Id));

                // The status is read after Acceptance, which may have changed it. Delegation
                // caches are reloaded and listeners notified only when the application is now
                // fully accepted.
                if (application.Status == ApplicationStatus.Zaakceptowany)
                {
                    if (application.DelegationId != null)
                    {
                        await _delegationCacheService.LoadDelegationById(_context, application.DelegationId.Value);
                        await _delegationCacheService.DelegationNotifyListeners(GuidCompanyId);

                    }
                }

                // 4. Refresh application cache...
                await _userApplicationCache.LoadByCondition(a => a.Id == application.Id, _context, !ignoreSignalR);


                // Complex and Structure acceptances send Accept and Progress emails. Vacation
                // sends ReplacementPersonAccept and Progress. Any other type sends no email.
                switch (acceptType)
                {
                    case ApplicationAcceptanceType.Complex:
                    case ApplicationAcceptanceType.Structure:
                        _repository.UserApplication.SendEmails(application, appBase, model.Note, model.AllowPeriodicActions(requestedApplication.PeriodId), UserApplicationEmailType.Accept, UserApplicationEmailType.Progress);
                        break;
                    case ApplicationAcceptanceType.Vacation:
                        _repository.UserApplication.SendEmails(application, appBase, model.Note, model.AllowPeriodicActions(requestedApplication.PeriodId), UserApplicationEmailType.ReplacementPersonAccept, UserApplicationEmailType.Progress);
                        break;
                }

                // Commits whatever the email step queued on the repository.
                await _repository.Commit();

                await _repository.UserApplication.CreateUserLocation(application, guidCompanyId);

                // The cached copies of the owner, deputy and acceptor are refreshed so the cache
                // reflects the saved application. The deputy and acceptor are refreshed only when
                // their ids are non-blank.
                var owner = await _applicationUserRepository.FindByIdAsync(application.OwnerId);
                _cache.UpdateOrCreateUser(owner);

                if (!string.IsNullOrWhiteSpace(application.DeputyId))
                {
                    var deputy = await _applicationUserRepository.FindByIdAsync(application.DeputyId);
                    _cache.UpdateOrCreateUser(deputy);
                }

                if (!string.IsNullOrWhiteSpace(application.AcceptanceUserId))
                {
                    var acceptor = await _applicationUserRepository.FindByIdAsync(application.AcceptanceUserId);
                    _cache.UpdateOrCreateUser(acceptor);
                }

                // 5. Add overtime...
                await ImportOvertime(application, guidCompanyId);

                //signalR update overtimes
                await UpdateOvertimeSignalR(guidCompanyId, application, overTimeConfigDTO);


                // 6. Check child applications...
                foreach (var child in application.Children)
                {
                    // Children are loaded by id, and a child that no longer exists is skipped.
                    var childApplication = await _repository.UserApplication.Find(child.ChildId);
                    if (childApplication == null)
                        continue;
                    var childAppBase = _applicationCache.GetCache().First(a => a.Id == childApplication.ApplicationId);

                    // Child steps use the company of the child's own category, not the caller's
                    // current company.
                    var companyId = childAppBase.Category.CompanyId;
                    //kopiuj ostatni¹ notatkê, je¿eli jest
                    var last = application.Acceptances.LastOrDefault();
                    // Only the parent's most recent acceptance entry is copied, field by field, as
                    // a new history entry on the child.
                    if (last != null)
                    {
                        childApplication.Acceptances.Add(new AcceptanceHistory
                        {
                            Note = last.Note,
                            Role = last.Role,
                            Status = last.Status,
                            UserId = last.UserId,
                            RoleId = last.RoleId,
                            DateTime = last.DateTime,
                            User = last.User,
                        });
                    }

                    //kopiuj informacjê o zastêpstwie
                    childApplication.DeputyAccepted = application.DeputyAccepted;
                    // The child takes the parent's status as it stands after acceptance, whatever
                    // that status is.
                    childApplication.Status = application.Status;

                    if (childAppBase.HrEventDefinitionId != null)
                    {
                        // Children whose definition has an HR event are marked as waiting to be
                        // sent to the ERP.
                        childApplication.ErpStatus = ErpStatus.OczekiwanieNaWysylke;
                    }

                    //zapisz zmiany
                    await _repository.Commit();
                    // The child goes through the same balance, location, cache and overtime steps
                    // as the parent, using the child's company id.
                    await Mediator.Send(new UserApplicationUpdateBalanceCommand(childApplication.Id));
                    await _repository.UserApplication.CreateUserLocation(childApplication, companyId);
                    await _userApplicationCache.LoadByCondition(a => a.Id == childApplication.Id, _context, !ignoreSignalR);
                    await ImportOvertime(childApplication, companyId);

                    // Child emails are always of type Accept and Progress, whatever acceptance
                    // type the parent had.
                    _repository.UserApplication.SendEmails(childApplication, childAppBase, model.Note, model.AllowPeriodicActions(requestedApplication.PeriodId), UserApplicationEmailType.Accept, UserApplicationEmailType.Progress);
                    await _repository.Commit();

                    // As for the parent, the cached copies of the child's owner, deputy and
                    // acceptor are refreshed.
                    var ownerChild = await _applicationUserRepository.FindByIdAsync(childApplication.OwnerId);
                    _cache.UpdateOrCreateUser(ownerChild);

                    if (!string.IsNullOrWhiteSpace(childApplication.DeputyId))
                    {
                        var deputyChild = await _applicationUserRepository.FindByIdAsync(childApplication.DeputyId);
                        _cache.UpdateOrCreateUser(deputyChild);
                    }

                    if (!string.IsNullOrWhiteSpace(childApplication.AcceptanceUserId))
                    {
                        var acceptorChild = await _applicationUserRepository.FindByIdAsync(childApplication.AcceptanceUserId);
                        _cache.UpdateOrCreateUser(acceptorChild);
                    }

                }
            }

            // Ok is returned only after every application in the batch, and all its children, has
            // been processed or skipped.
            return Ok();
        }
    }
}
