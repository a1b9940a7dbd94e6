/*
 * Cancels a user application and, when the request model allows periodic actions for its period,
 * every application in that period. Two guards come first and reject the whole request before
 * anything changes: overtime balances that are already collected, partly paid or received, and
 * overtime collects outside the current billing period. Each remaining application is checked for
 * company and cancel rights. It is then either routed to a cancellation request, which ends the
 * method at once, or cancelled directly along with its delegation. After a commit come the balance
 * update, cache refreshes, notifications and overtime import, and the new status is then copied to
 * its child applications.
 */
using System.Linq.Expressions;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.CaApplication.UserApplications.Commands;
using Application.CaApplication.UserApplications.Commands.UserApplicationUpdateBalance;
using Application.Core;
using Domain.Helpers;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json;
using Application.Core.Exceptions;
using Application.Core.Helpers;
using Application.Core.Models;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Services;
using Application.Core.Solid.Cache;
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.UserApplications;
using Hangfire;
using Microsoft.EntityFrameworkCore;

namespace Presentation.Controllers;

[Authorize]
public partial class UserApplicationController : CoreController
{
    /// <summary>
    /// Not exposed as a routed action, so it runs only when other controller code calls it with an
    /// id and a model it has already bound.
    /// </summary>
    [NonAction]
    public async Task<IActionResult> CancelUserApplication(int id, CreateCancellationUserApplicationResource model, [FromQuery] bool ignoreSignalR = false, bool fromEmail = false)
    {
        // The company id scopes the toasts, the billing-period lookup, the
        // cancellation-application lookup and the overtime import. Today's date picks the billing
        // period to test against.
        var companyId = GuidCompanyId;
        var date = DateTime.Today;

        var userApplication = await _repository.UserApplication.Find(id, true);
        if (userApplication == null)
            return NotFound();

        // With periodic actions the whole period is loaded, so a failing guard below blocks every
        // application in it, not just the requested one.
        var userApplications = model.AllowPeriodicActions(userApplication.PeriodId) ? await _repository.UserApplication.FindAllByPeriod(userApplication.PeriodId!.Value, true) : [userApplication];

        // If any application in the set has a collected, partly paid or received overtime balance,
        // nothing is cancelled. The caller gets an error toast and a 400.
        if (userApplications.Any(x => x.ApplicationOvertimeBalance != null && (x.ApplicationOvertimeBalance.Collected() || x.ApplicationOvertimeBalance.PartiallyPayed() || x.ApplicationOvertimeBalance.Received())))
        {
            await _appHub.SendToastAsync(new ToastNotificationTargeted { CompanyId = companyId, Recipients = [UserId], TranslationKey = StaticTranslations.ToastKeys.ApplicationCancelBlockedByOvertime, Type = ToastNotificationType.Error });
            
            return BadRequest("Can't cancel overtime user application that already collect time or payed");
        }
        
        // Only applications that have overtime collects are checked here. A missing billing period
        // lets the application through.
        foreach (var application in userApplications.Where(x => x.UserApplicationOvertimeCollects.Count > 0))
        {
            var billingPeriod = _applicationUserRepository.CalculateBillingPeriodDates(companyId, application.OwnerId, date.ToDateOnly());
            if (!billingPeriod.HasValue)
            {
                continue;
            }
            (DateOnly start, DateOnly end) = billingPeriod.Value;

            // The start date must fall in the half-open range start <= date < end. With a period
            // from 1 March to 1 April, a start on 15 March passes, while a start on 1 April or in
            // February gets the 400 below.
            if (start <= application.StartDate.ToDateOnly() && end > application.StartDate.ToDateOnly())
            {
                continue;
            }
            
            await _appHub.SendToastAsync(new ToastNotificationTargeted { CompanyId = companyId, Recipients = [UserId], TranslationKey = StaticTranslations.ToastKeys.ApplicationCancelBlockedByCompletedPayroll, Type = ToastNotificationType.Error });
    
            return BadRequest("Can't cancel overtime collect if billing period is closed");
        }

        foreach (var application in userApplications)
        {
            // Applications in the Zaakceptowany status are left untouched and the loop moves on.
            if (application.Status is ApplicationStatus.Zaakceptowany or ApplicationStatus.Zaakceptowany)
            {
                continue;
            }

            // First throws if the category is not in the application cache, so every application's
            // category must be cached before this runs.
            var category = _applicationCache.GetCache().First(x => x.Id == application.CategoryId);

            if (category.Category.CompanyId != companyId)
            {
                return Forbid();
            }

            var delegationIsWaitingForAccept = false;
            if (application.DelegationId != null)
            {
                // A delegation in either of these states counts as waiting for acceptance, and
                // that flag feeds the permission check below.
                List<DelegationStatus> statuses = [DelegationStatus.ErpDeliveredSuccessfully, DelegationStatus.Accepted];
                delegationIsWaitingForAccept = await _context.Delegations.AnyAsync(c => c.Id == application.DelegationId.Value && statuses.Contains(c.Status));
            }

            if (!CancelAccess(application, category, UserId, CanApplicationCancelAccepted(), IsAdmin(),
                    CanApplicationCancelAcceptedAll(), delegationIsWaitingForAccept))
            {
                return Forbid();
            }

            // For categories that need a cancellation request, the method returns inside the loop.
            // Applications later in the period are not handled in this call.
            if (category.RequireCancellationApplication)
            {
                var result = await _applicationRepository.GetOrCreateCancellationApplicationAsync(companyId);
                if (result.Failed)
                {
                    return BadRequest("Cancellation application not found");
                }

                // If no cancellation request for this request is in the user-application cache, a
                // new one is created. If one is found, the response points at it and nothing is
                // created.
                var cacheModel = _userApplicationCache.GetCache().FirstOrDefault(x => x.UserApplicationToCancelId == application.Id);
                if (cacheModel == null)
                {
                    // The new cancellation request links back to the cancelled application through
                    // MainUserApplicationId. Its start and end are both today's Unix timestamp.
                    var resource = new CreateCancellationUserApplicationResource
                    {
                        ApplicationId = result.Value,
                        OwnerId = application.OwnerId,
                        MainUserApplicationId = application.Id,
                        AllForPeriod = model.AllForPeriod,
                        StartDate = DateTime.Today.ToUnixTimestamp(),
                        EndDate = DateTime.Today.ToUnixTimestamp()
                    };

                    var createResult = await Mediator.Send(new CreateUserApplicationCommand(resource));
                    // A failed command or a first result without an id is reported with the
                    // command's first error, or else with the first result's own error.
                    if (createResult.Failed || createResult.Value[0].Id == null)
                    {
                        return BadRequest(new { Error = createResult.FirstError ?? createResult.Value[0].Error });
                    }

                    return CreatedAtAction("GetUserApplicationById", "userApplication", new { id = createResult.Value[0].Id.Value }, null);
                }

                return CreatedAtAction("GetUserApplicationById", "userApplication", new { id = cacheModel.Id }, null);
            }

            // The returned flag decides later whether balances are recalculated, both for this
            // application and for each child.
            var canCancel =
                await _repository.UserApplication.Cancel(application, UserId, model.Note, fromEmail);

            _repository.UserApplication.SendEmails(application, category, model.Note, model.AllowPeriodicActions(userApplication.PeriodId), UserApplicationEmailType.Delegates);

            var overtimeConfig = await _overtimeManager.TryGetOvertimeConfig(companyId);

            // Ids of removed delegation work times are kept so they can be dropped from the
            // work-time cache once the commit has succeeded.
            var delegationWorkTimes = new List<int>();
            if (application.DelegationId != null)
            {
                var delegation = await _context.Delegations.FirstAsync(c => c.Id == application.DelegationId.Value);
                delegation.Status = DelegationStatus.Canceled;
                var workTimes = await _delegationRepository.RemoveWorkTimes(delegation.Id);
                if (workTimes.Count > 0)
                {
                    delegationWorkTimes.AddRange(workTimes);
                }
            }

            // Saving first means the delegation status, the removed work times and the
            // cancellation are stored before the balance command and the cache reload run.
            await _repository.Commit();

            if(canCancel)
                await Mediator.Send(new UserApplicationUpdateBalanceCommand(application.Id));

            // The third argument is the inverse of ignoreSignalR, so callers that set it reload
            // the cache entry without that flag.
            await _userApplicationCache.LoadByCondition(a => a.Id == application.Id, _context, !ignoreSignalR);
            
            if (application.DelegationId != null)
            {
                // First throws if the delegation is missing from the delegation cache. The cached
                // copy is updated by hand to match the stored status before listeners are
                // notified.
                _delegationCacheService.Delegations.First(c => c.Id == application.DelegationId.Value).Status = DelegationStatus.Canceled;
                if (delegationWorkTimes.Count > 0)
                {
                    await _workTimeCache.RemoveFromCacheRange(delegationWorkTimes, true);
                }

                await _delegationCacheService.DelegationNotifyListeners(companyId);
            }

            // The owner, the deputy and the acceptance user are re-read and written back into the
            // user cache. Deputy and acceptance user are skipped when their ids are blank.
            var user = await _applicationUserRepository.FindByIdAsync(application.OwnerId);
            _cache.UpdateOrCreateUser(user!);
            
            if (!string.IsNullOrWhiteSpace(application.DeputyId))
            {
                user = await _applicationUserRepository.FindByIdAsync(application.DeputyId);
                _cache.UpdateOrCreateUser(user!);
            }

            if (!string.IsNullOrWhiteSpace(application.AcceptanceUserId))
            {
                user = await _applicationUserRepository.FindByIdAsync(application.AcceptanceUserId);
                _cache.UpdateOrCreateUser(user!);
            }
            
            await ImportOvertime(application, companyId);
            
            // The overtime config is read before the commit and passed here so the SignalR
            // overtime update uses that config.
            await UpdateOvertimeSignalR(companyId, application, overtimeConfig);

            // Children that can no longer be found are skipped. Each found child takes the
            // parent's last acceptance entry, its deputy-accepted flag and its status.
            foreach (var child in application.Children)
            {
                var childApplication = await _repository.UserApplication.Find(child.ChildId, true);
                if (childApplication == null)
                {
                    continue;
                }

                var appCategory = _applicationCache.GetCache().First(x => x.Id == childApplication.CategoryId);
                
                // The child category's company id, used to scope notifications and the overtime
                // import.
                var childCompanyId = appCategory.Category.CompanyId;

                var lastAcceptance = application.Acceptances.LastOrDefault();
                if (lastAcceptance != null)
                {
                    childApplication.Acceptances.Add(
                        new AcceptanceHistory
                        {
                            Note = lastAcceptance.Note,
                            Role = lastAcceptance.Role,
                            Status = lastAcceptance.Status,
                            UserId = lastAcceptance.UserId,
                            RoleId = lastAcceptance.RoleId,
                            DateTime = lastAcceptance.DateTime,
                            User = lastAcceptance.User
                        });
                }

                childApplication.DeputyAccepted = application.DeputyAccepted;
                childApplication.Status = application.Status;
                // A child waiting to be sent (OczekiwanieNaWysylke) keeps that ERP status. Any
                // other status becomes dependent_on_parent.
                childApplication.ErpStatus = childApplication.ErpStatus == ErpStatus.OczekiwanieNaWysylke
                    ? ErpStatus.OczekiwanieNaWysylke : ErpStatus.dependent_on_parent;

                if (childApplication.DelegationId != null)
                {
                    var delegation = await _context.Delegations.FirstAsync(c => c.Id == childApplication.DelegationId.Value);
                    delegation.Status = DelegationStatus.Canceled;
                }

                // The child is committed before its balance update and cache reload, the same
                // order as for the parent.
                await _repository.Commit();

                if(canCancel)
                    await Mediator.Send(new UserApplicationUpdateBalanceCommand(childApplication.Id));

                var delegationId = childApplication.DelegationId;
                if (delegationId != null)
                {
                    _delegationCacheService.Delegations.First(c => c.Id == delegationId.Value).Status = DelegationStatus.Canceled;
                    // Notifications for the child delegation use the child category's company,
                    // which can differ from the company id used for the parent.
                    await _delegationCacheService.DelegationNotifyListeners(childCompanyId);
                }

                await _userApplicationCache.LoadByCondition(a => a.Id == childApplication.Id, _context, !ignoreSignalR);
                _repository.UserApplication.SendEmails(childApplication, appCategory, model.Note, model.AllowPeriodicActions(userApplication.PeriodId), UserApplicationEmailType.Delegates);

                // A second commit follows the child's cache reload and emails, before its users
                // are refreshed.
                await _repository.Commit();

                user = await _applicationUserRepository.FindByIdAsync(childApplication.OwnerId);
                _cache.UpdateOrCreateUser(user!);
                
                if (!string.IsNullOrWhiteSpace(childApplication.DeputyId))
                {
                    user = await _applicationUserRepository.FindByIdAsync(childApplication.DeputyId);
                    _cache.UpdateOrCreateUser(user!);
                }

                if (!string.IsNullOrWhiteSpace(childApplication.AcceptanceUserId))
                {
                    user = await _applicationUserRepository.FindByIdAsync(childApplication.AcceptanceUserId);
                    _cache.UpdateOrCreateUser(user!);
                }
                
                await ImportOvertime(childApplication, childCompanyId);
            }
        }

        // Reached only after every application in the set has been skipped or cancelled, with none
        // routed to a cancellation request.
        return Ok();
    }
}
