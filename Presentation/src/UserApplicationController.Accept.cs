/*
 * Accepts a user application by id and, when the model allows periodic actions, every application
 * that shares its period. For each pending application it checks the caller's acceptance rights
 * and the owner's balance limit. It then records the acceptance, sends emails, commits, and
 * recalculates the balance. Finally it reloads the application cache, pushes overtime updates and
 * refreshes the cached users involved. An early NotFound, Forbid or BadRequest stops the loop, but
 * applications already handled in earlier iterations stay committed.
 */
using System.Security.Claims;
using Application;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Application.Extensions;
using Application.Helpers;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Domain;
using Domain.Abstractions;
using Domain.Delegations;
using Domain.Enums;
using Domain.Helpers;
using Domain.ToRemove;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using System.Security.Cryptography;
using Application.CaApplication.UserApplications.Commands.UserApplicationUpdateBalance;
using Application.Core.Repositories.Delegation;
using DevExtreme.AspNet.Data;
using FluentValidation;
using Microsoft.AspNetCore.RateLimiting;
using Microsoft.AspNetCore.SignalR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;

namespace Presentation.Controllers;

public partial class UserApplicationController : CoreController
{
	/// <summary>
	/// Akceptacja
	/// </summary>
	/// <param name="id">Id wniosku</param>
	/// <param name="model">Uwagi</param>
	[Authorize]
	[HttpPost]
	[Route("accept/{id}")]
	public async Task<IActionResult> AcceptApplicationPut(int id,
	[Validate] ApplicationChangeStatusViewModel model,
	[FromQuery] bool fromEmail = false,
	[FromQuery] bool ignoreSignalR = false)
	{
		var companyId = GuidCompanyId;
		var application = await _repository.UserApplication.Find(id, true);
		if (application == null) return NotFound();

		// Only the application found by id is processed unless periodic actions are allowed for
		// its period. In that case all applications in the period are loaded with the same
		// tracking flag.
		UserApplication[] applicationsToProcess = model.AllowPeriodicActions(application.PeriodId)
		? await _repository.UserApplication.FindAllByPeriod(application.PeriodId.Value, true)
		: [application];

		foreach (var a in applicationsToProcess)
		{
			// Applications in any of these three statuses are skipped without error, so
			// re-accepting a period only touches the rest.
			if (a.Status is ApplicationStatus.Zaakceptowany or ApplicationStatus.Anulowany or ApplicationStatus.Odrzucony)
			{
				continue;
			}

			// First throws if the application's definition is missing from the cache.
			ApplicationBase applicationDefinition = _applicationCache.GetCache().First(c => c.Id == a.ApplicationId);
			ApplicationBase? definition = GetAcceptationApplicationDefinition(a, applicationDefinition);
			// Access is checked per application, so a Forbid can come after earlier applications
			// were already accepted.
			if (!AcceptApplicationAccess(a, definition, UserId, CanApplicationAccept(), companyId, _cache, _repository))
				return Forbid();

			var user = _cache.Find(UserId);
			var userRoleIds = user.GetUserRoleIds(companyId).ToList();

			if (applicationDefinition.VacationBalanceId != null)
			{
				// The limit is the owner's balance element value at the application's start date.
				// A value that is not numeric rejects the request.
				if (!Application.DomainExtensions.ApplicationUserExtensions.GetElementValue(_repository.User.FindFromCache(a.OwnerId), companyId,
				a.StartDate, applicationDefinition.VacationBalanceId,
				applicationDefinition.VacationBalanceParentId, out _, out _).TryGetDouble(out var limit))
				{
					return BadRequest();
				}

				if (applicationDefinition.TimeRequired)
				{
					if (!a.PlannedWorkDays.HasValue)
					{
						return BadRequest();
					}

					// Both sides are rounded to the minute before comparing. For example, 7.99999
					// h becomes 8:00 and passes an 8 h limit.
					var appTime = TimeSpan.FromHours(a.PlannedWorkDays.Value).RoundToNearestMinute();
					var limitTime = TimeSpan.FromHours(limit).RoundToNearestMinute();
					// A definition with AddToVacationBalance set skips the limit check.
					if (appTime > limitTime && !applicationDefinition.AddToVacationBalance)
					{
						return BadRequest();
					}
				}
				else
				{
					// Day-based definitions compare the raw doubles, and a missing planned value
					// is rejected regardless of AddToVacationBalance.
					if (!a.PlannedWorkDays.HasValue || (a.PlannedWorkDays.Value > limit && !applicationDefinition.AddToVacationBalance))
					{
						return BadRequest();
					}
				}
			}

			await AcceptDeputy(a, definition, model, fromEmail);

			await _repository.UserApplication.Acceptance(a, definition, UserId, model.Note, userRoleIds, false, false, false, fromEmail);
			_repository.UserApplication.SendEmails(a, applicationDefinition, model.Note, model.AllowPeriodicActions(application.PeriodId), UserApplicationEmailType.WaitingAccept);

			// The overtime config is read before the commit and reused for the SignalR update
			// below.
			var config = await _overtimeManager.TryGetOvertimeConfig(companyId);

			// The commit comes before the balance command and cache reload so they see the
			// accepted state.
			await _repository.Commit();
			await Mediator.Send(new UserApplicationUpdateBalanceCommand(a.Id));

			// Passing !ignoreSignalR lets callers suppress the cache's SignalR notification.
			await _userApplicationCache.LoadByCondition(ap => ap.Id == a.Id, _context, !ignoreSignalR);

			await UpdateOvertimeSignalR(companyId, a, config);

			await _repository.UserApplication.CreateUserLocation(a, companyId);

			// The owner, deputy and acceptance user are reloaded so the user cache reflects the
			// changed balances.
			var refreshedUser = await _applicationUserRepository.FindByIdAsync(a.OwnerId);
			_cache.UpdateOrCreateUser(refreshedUser);

			if (!string.IsNullOrWhiteSpace(a.DeputyId))
			{
				refreshedUser = await _applicationUserRepository.FindByIdAsync(a.DeputyId);
				_cache.UpdateOrCreateUser(refreshedUser);
			}

			if (!string.IsNullOrWhiteSpace(a.AcceptanceUserId))
			{
				refreshedUser = await _applicationUserRepository.FindByIdAsync(a.AcceptanceUserId);
				_cache.UpdateOrCreateUser(refreshedUser);
			}
		}
		return Ok();
	}
}
