/*
 * Handles administration of day patterns and period patterns and the assignment of period patterns
 * to users. Together these build the per-user schedules. Writes go through the repository or the
 * unit of work, and after saving they call NotifyDayPatternListeners for the company. Removing
 * user assignments and changing hours also rebuild the affected users' calendar-day schedules
 * through the calendar day service. Queries and several commands are sent through MediatR, and
 * FromResult or FromResultAsync turns their Result into the HTTP response.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Attributes;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Helpers;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.CalendarDayEntities;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using DevExtreme.AspNet.Data;
using Domain;
using Domain.Common;
using Domain.Helpers;
using EntityFramework.Exceptions.Common;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.Extensions.Logging;

namespace Presentation.Controllers;

public partial class CalendarController : CoreController
{
	[Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
	[HttpPost("dayPattern")]
	public async Task<IActionResult> CreateDayPattern([FromBody] CreateDayPatternModel model)
	{
		if (!ModelState.IsValid)
		{
			return BadRequest(ModelState.GetMessage());
		}

		// The repository only stages the new pattern; the Commit below saves it, so pattern.Id is
		// read afterwards.
		PatternDay pattern = await _calendarRepository.AddToDatabaseDayPattern(model, GuidCompanyId);

		// A unique constraint violation on save becomes 409 Conflict. Any other failure is logged
		// and returned as a problem response. Listeners are notified only after a successful save.
		try
		{
			await _repository.Commit();
			await _calendarRepository.NotifyDayPatternListeners(GuidCompanyId);
			return Ok(pattern.Id);
		}
		catch (UniqueConstraintException)
		{
			return Conflict();
		}
		catch (Exception e)
		{
			_logger.LogError(e, e.Message);
			return Problem();
		}
	}

	[Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
	[HttpPut("dayPattern")]
	public async Task<IActionResult> UpdateDayPattern([FromBody] UpdateDayPatternModel model)
	{
		if (!ModelState.IsValid)
		{
			return BadRequest(ModelState.GetMessage());
		}

		// Staged changes are saved by the Commit below, and errors map the same way as on create.
		await _calendarRepository.UpdateDayPattern(model, GuidCompanyId);

		try
		{
			await _repository.Commit();
			await _calendarRepository.NotifyDayPatternListeners(GuidCompanyId);
			return Ok();
		}
		catch (UniqueConstraintException)
		{
			return Conflict();
		}
		catch (Exception e)
		{
			_logger.LogError(e, e.Message);
			return Problem();
		}
	}

	[Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
	[HttpDelete("dayPattern/{id}")]
	public async Task<IActionResult> DeleteDayPattern(int id)
	{
		// The entity is looked up by key first, so an unknown id gives 404. A pattern of another
		// company gives Forbid.
		PatternDay existingPatternDay = await _context.PatternDays.FindAsync(id);

		if (existingPatternDay == null)
		{
			return NotFound();
		}

		if (existingPatternDay.CompanyId != GuidCompanyId)
		{
			return Forbid();
		}

		_context.Remove(existingPatternDay);

		await _repository.Commit();
		await _calendarRepository.NotifyDayPatternListeners(GuidCompanyId);
		return Ok();
	}

	[Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
	[HttpPost("periodPattern")]
	public async Task<IActionResult> CreatePeriodPattern([FromBody] CreatePeriodPatternModel model)
	{
		if (!ModelState.IsValid)
		{
			return BadRequest(ModelState.GetMessage());
		}

		PatternPeriod pattern = await _calendarRepository.AddToDatabasePeriodPattern(model, GuidCompanyId);

		// The first save assigns the id. The pattern is then reloaded with its days, their day
		// patterns and time definitions so the hash covers the whole aggregate. The second save
		// stores that hash.
		await _unitOfWork.CompleteAsync();

		await _calendarRepository.NotifyDayPatternListeners(GuidCompanyId);

		pattern = await _context.PatternPeriods.Include(x => x.Days)//
			.ThenInclude(x => x.PatternDay).ThenInclude(x => x.TimeDefinitions)
			.FirstOrDefaultAsync(x => x.Id == pattern.Id);

		pattern.CalculateHashFromAggregate();

		await _unitOfWork.CompleteAsync();

		return Ok(pattern.Id);
	}

	[Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
	[HttpPut("periodPattern")]
	public async Task<IActionResult> UpdatePeriodPattern([FromBody] UpdatePeriodPatternModel model)
	{
		if (!ModelState.IsValid)
		{
			return BadRequest(ModelState.GetMessage());
		}

		// Same two-step save as on create: the update is saved, reloaded with the full aggregate
		// by the returned id, then the recalculated hash is saved.
		var patternId = await _calendarRepository.UpdatePeriodPattern(model, GuidCompanyId);

		await _repository.Commit();

		await _calendarRepository.NotifyDayPatternListeners(GuidCompanyId);

		var pattern = await _context.PatternPeriods.Include(x => x.Days)//
			.ThenInclude(x => x.PatternDay).ThenInclude(x => x.TimeDefinitions)
			.FirstOrDefaultAsync(x => x.Id == patternId);

		pattern.CalculateHashFromAggregate();

		await _unitOfWork.CompleteAsync();

		return Ok();
	}

	[Authorize(Policy = AuthRoles.CanCalendarScheduleDelete)]
	[HttpDelete("periodPattern/user/{guid}")]
	public async Task<IActionResult> RemovePeriodPatternApplicationUser(Guid guid)
	{
		// Only assignments under the caller's company's period patterns are searched. FirstAsync
		// fails the request when no assignment has this guid.
		PatternPeriodApplicationUser pattern = await _context.PatternPeriods
			.Where(p => p.CompanyId == GuidCompanyId)
			.SelectMany(p => p.Users)
			.FirstAsync(c => c.Guid == guid);


		Company company = await _context.Companies.AsNoTracking().FirstOrDefaultAsync(x => x.Id == GuidCompanyId);

		_context.PatternPeriodApplicationUser.Remove(pattern);

		await _unitOfWork.CompleteAsync();
		await _calendarRepository.NotifyDayPatternListeners(GuidCompanyId);

		(DateOnly startDate, DateOnly endDate) = company.GetScheduleSyncDatePeriod();


		DateTime startDateCons = startDate.ToDateTime(TimeOnly.MinValue);
		DateTime endDateCons = endDate.ToDateTime(TimeOnly.MinValue);

		// The rebuild range is the overlap of the assignment with the company's schedule sync
		// period. An assignment without an end date runs to the end of the sync period. For
		// example, with a sync period of days 1–30 and an assignment from day 10 with no end, days
		// 10–30 are rebuilt.
		DateTime from = startDateCons <= pattern.StartDate.Date ? pattern.StartDate.Date : startDateCons;

		DateTime to = endDateCons <= pattern.EndDate?.Date ? endDateCons : pattern.EndDate?.Date ?? endDateCons;

		// The assignment's dates are still readable after removal because the entity object stays
		// in memory.
		ApplicationUser applicationUser = _cache.Find(pattern.UserId);
		await _calendarDayService.UpdateSchedules(_scheduleRepository, from, to, pattern.UserId,
			applicationUser.DisplayName, GuidCompanyId, true);

		return Ok();
	}

	[Authorize(Policy = AuthRoles.CanCalendarScheduleDelete)]
	[HttpPost("periodPattern/users/delete")]
	public async Task<IActionResult> RemoveMultiplePeriodPatternApplicationUsers([FromBody] Guid[] guids)
	{
		// Guids that match nothing in the company are ignored, so an empty or unknown list removes
		// nothing and rebuilds nothing.
		List<PatternPeriodApplicationUser> pattern = await _context
			.PatternPeriods
			.Where(p => p.CompanyId == GuidCompanyId)
			.SelectMany(p => p.Users)
			.Where(c => guids.Contains(c.Guid))
			.ToListAsync();

		Company company = await _context.Companies
			.FirstOrDefaultAsync(c => c.Id == GuidCompanyId);


		// Collect all affected users and date range
		var affectedUsers = new Dictionary<string, (DateTime start, DateTime end)>();
		
		foreach (PatternPeriodApplicationUser period in pattern)
		{
			(DateOnly startDate, DateOnly endDate) = company.GetScheduleSyncDatePeriod();

			DateTime startDateCons = startDate.ToDateTime(TimeOnly.MinValue);
			DateTime endDateCons = endDate.ToDateTime(TimeOnly.MinValue);

			// Each assignment is clipped to the sync period in the same way as in the
			// single-removal endpoint.
			DateTime patternStart = startDateCons <= period.StartDate.Date ? period.StartDate.Date : startDateCons;
			DateTime patternEnd = endDateCons <= period.EndDate?.Date ? endDateCons : period.EndDate?.Date ?? endDateCons;

			// Several assignments of one user merge into one range from the earliest start to the
			// latest end. For example, days 5–8 and 20–25 give a single rebuild of days 5–25, gaps
			// included.
			if (affectedUsers.ContainsKey(period.UserId))
			{
				// Extend range if user already processed
				var existing = affectedUsers[period.UserId];
				affectedUsers[period.UserId] = (
					patternStart < existing.start ? patternStart : existing.start,
					patternEnd > existing.end ? patternEnd : existing.end
				);
			}
			else
			{
				affectedUsers[period.UserId] = (patternStart, patternEnd);
			}
		}

		// Remove patterns
		_context.PatternPeriodApplicationUser.RemoveRange(pattern);
		// The assignments are removed and saved before the rebuild, so the rebuilt schedules no
		// longer include them.
		await _unitOfWork.CompleteAsync();
		await _calendarRepository.NotifyDayPatternListeners(GuidCompanyId);

		// Single update per employee with min/max dates
		foreach ((string userId, (DateTime start, DateTime end)) in affectedUsers)
		{
			ApplicationUser applicationUser = _cache.Find(userId);
			await _calendarDayService.UpdateSchedules(
				_scheduleRepository,
				start,
				end,
				userId,
				applicationUser.DisplayName,
				GuidCompanyId,
				true);
		}

		return Ok();
	}

	[Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
	[HttpDelete("periodPattern/{id}")]
	public async Task<IActionResult> RemovePeriodPattern(int id)
	{
		PatternPeriod existingPatternPeriod = await _context.PatternPeriods.FindAsync(id);

		if (existingPatternPeriod == null)
		{
			return NotFound();
		}

		if (existingPatternPeriod.CompanyId != GuidCompanyId)
		{
			return Forbid();
		}

		_context.Remove(existingPatternPeriod);

		await _repository.Commit();
		await _calendarRepository.NotifyDayPatternListeners(GuidCompanyId);
		return Ok();
	}

	[Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
	[HttpGet("periodPattern/{id}")]
	public async Task<IActionResult> GetPeriodPatternDetails(int id)
	{
		Result<Application.CaApplication.PatternPeriods.Queries.PeriodPatternDetailsResponse> result = await Mediator
			.Send(new Application.CaApplication.PatternPeriods.Queries.GetPeriodPatternDetailsQuery(id));

		return FromResult(result);
	}

	[Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
	[HttpPost("periodPattern/{id}/user")]
	public async Task<IActionResult> PeriodPatternAddUser(int id, [FromBody] PeriodPatternAddUserModel model)
	{
		// The pattern lookup is limited to the caller's company, so another company's id gives
		// 404.
		var pattern = await _context.PatternPeriods.FirstOrDefaultAsync(c => c.Id == id && c.CompanyId == GuidCompanyId);

		if (pattern == null)
		{
			return NotFound();
		}

		// The status is Wyslany only when the user has a foreign id for this company and the
		// pattern has an ErpId; otherwise it is Brak.
		var hasErpId =
			_cache.FindUser(model.UserId).ForeignIds.Any(foreignId => foreignId.CompanyId == GuidCompanyId);

		// The offset is derived from the requested day of week. Unlike the removal endpoints, this
		// one does not rebuild calendar-day schedules.
		pattern.Users.Add(new PatternPeriodApplicationUser(UserId)
		{
			UserId = model.UserId,
			StartDate = model.StartDate.ToDateTime().Date,
			EndDate = model.EndDate.ToDateTime()?.Date,
			Offset = model.DayOfWeek.MapOffsetFromDayOfWeek(),
			Guid = Guid.NewGuid(),
			Priority = model.Priority,
			ErpStatus = hasErpId && pattern.ErpId.HasValue ? ErpStatus.Wyslany : ErpStatus.Brak,
		});

		await _repository.Commit();
		await _calendarRepository.NotifyDayPatternListeners(GuidCompanyId);

		return Ok();
	}

	[Authorize(Policy = AuthRoles.CanCalendarScheduleCreate)]
	[HttpPost("periodPattern/conflicts")]
	public async Task<List<PatternPeriodConflictResponse>> GetPeriodPatternConflicts(
		[FromBody] PatternPeriodConflictResource model)
	{
		// Users the caller may not edit are skipped without error, so the response holds only
		// conflicts of editable users, concatenated per user.
		ApplicationUserStructureDto current = _cache.GetUser(UserId);

		var conflicts = new List<PatternPeriodConflictResponse>();

		foreach (string userId in model.UserIds)
		{
			ApplicationUserStructureDto user = _cache.GetUser(userId);
			if (!current.CanEdit(user))
			{
				continue;
			}

			List<PatternPeriodConflictResponse> userConflicts = await _scheduleRepository.GetPeriodPatternConflicts(
				model.StartDate, model.EndDate, userId, GuidCompanyId);

			conflicts.AddRange(userConflicts);
		}

		return conflicts;
	}

	/// <summary>
	/// Used when a user has no schedule for a day to be edited. The user is assigned the company's
	/// default period pattern for that single day, from pattern day 0 with priority 1000, through
	/// the same command as the bulk assignment endpoint. The schedule is then read back.
	/// </summary>
	private async Task<UserSchedule> CreateDefaultPattern(DateTime dateTime, string userId, Guid companyId)
	{
		int? defaultPeriodPatternId = await _context.Companies
			.Where(c => c.Id == GuidCompanyId)
			.Select(c => c.DefaultPeriodPatterId)
			.FirstOrDefaultAsync();

		// Without a configured default period pattern no schedule can be created, so a
		// SepException ends the operation.
		if (!defaultPeriodPatternId.HasValue)
		{
			throw new SepException("Domyślny wzorzec nie jest skonfigurowany");
		}

		UnixTimestamp unixTimestamp = dateTime.ToUnixTimestamp();

		await PeriodPatternAddUsers(new PatternPeriodAddUserModel
		{
			FirstPatterDay = 0,
			Priority = 1000,
			PatternId = defaultPeriodPatternId.Value,
			StartDate = unixTimestamp,
			EndDate = unixTimestamp,
			UserIds = [userId],
		});

		UserSchedule? userSchedule = await _scheduleRepository.TryGetUserScheduleFromDb(companyId, dateTime, userId, true);
		return userSchedule ?? throw new Exception("Unexpected error");
	}

	[Authorize(Policy = AuthRoles.CanCalendarScheduleCreate)]
	[HttpPut("calendarDay/changeHours")]
	public async Task<IActionResult> ChangeCalendarDayHours([FromBody] Application.CaApplication.CalendarDays.Commands.ChangeCalendarDayHours.ChangeCalendarDayHoursCommand command)
	{
		// Any exception from the command becomes 400 with its message.
		try
		{
			await Mediator.Send(command);
			return Ok();
		}
		catch (Exception e)
		{
			return BadRequest(new { Message = e.Message });
		}
	}

	[Authorize(Policy = AuthRoles.CanCalendarScheduleCreate)]
	[HttpPost("periodPattern/users/changeTime")]
	public async Task<IActionResult> CreateScheduleForUser([FromBody] PatternPeriodChangeHoursModel model)
	{
		string myId = UserId;

		// An empty user list means the caller's own schedule.
		if (model.UserIds.Count == 0)
		{
			model.UserIds.Add(myId);
		}

		bool isAdministrator = CanApplicationAdminView() || CanCalendarTableAdminView();

		Guid companyId = GuidCompanyId;

		UserStructure myStructure = _repository.User
			.BuildUserStructure(companyId, _cache.FindUser(myId));

		// Administrators may target every structure user of the company; others only users of
		// their own structure. The caller is always allowed, and other ids are dropped silently.
		List<string> structureUsers = isAdministrator
			? _cache.GetStructureUsers(companyId).Select(c => c.Id).ToList()
			: myStructure.GetUserIds().ToList();

		List<string> filteredUserIds = model.UserIds
			.Where(c => myId == c || structureUsers.Contains(c))
			.ToList();

		// Hours are handled per start date. The caller's edit right is checked for each date, and
		// a Forbid stops the loop. Dates handled earlier stay saved, because each date is saved at
		// the end of its iteration.
		foreach (IGrouping<UnixTimestamp, ScheduleHoursModel> data in model.Hours.ToLookup(i => i.StartDate))
		{
			DateTime dateTime = data.Key.ToDateTime();

			if (!await _scheduleRepository.CanEditSchedule(dateTime, UserId, GuidCompanyId))
			{
				return Forbid();
			}

			foreach (string userId in filteredUserIds)
			{
				UserSchedule? schedule =
					await _scheduleRepository.TryGetUserScheduleFromDb(companyId, dateTime, userId, true);

				if (schedule == null)
				{
					schedule = await CreateDefaultPattern(dateTime, userId, companyId);
				}

				// The user's schedule for this day is copied into a new one-day period pattern
				// with the submitted hours.
				PatternPeriod tempSchedule =
					await _scheduleRepository.CopyOneDaySchedule(schedule, companyId, data.ToList());

				List<PatternPeriodConflictResponse> conflicts = await _scheduleRepository
					.GetPeriodPatternConflicts(dateTime.ToUnixTimestamp(), dateTime.ToUnixTimestamp(), userId,
						companyId);

				// The new assignment gets one more than the highest priority in effect that day so
				// it wins. For example, a schedule priority of 1000 with conflicts at 1000 and
				// 1001 gives 1002.
				var priority = schedule.Priority;

				if (conflicts.Count > 0)
				{
					priority = conflicts.OrderByDescending(o => o.Priority).First().Priority;
				}

				var hasErpId =
					_cache.FindUser(userId).ForeignIds.Any(foreignId => foreignId.CompanyId == companyId);

				tempSchedule.Users.Add(new PatternPeriodApplicationUser(UserId)
				{
					Priority = priority + 1,
					UserId = userId,
					StartDate = dateTime,
					EndDate = dateTime,
					ErpStatus = hasErpId && tempSchedule.ErpId.HasValue ? ErpStatus.Wyslany : ErpStatus.Brak,
				});
			}

			// The new assignments are saved before the rebuild so UpdateSchedules sees them; the
			// rebuild covers all filtered users for this one date.
			await _unitOfWork.CompleteAsync();

			await _calendarDayService.UpdateSchedules(
				_scheduleRepository,
				_cache,
				filteredUserIds,
				dateTime,
				dateTime,
				companyId,
				true);
		}

		// One last save and a single listener notification follow after all dates are done.
		await _unitOfWork.CompleteAsync();

		await _calendarRepository.NotifyDayPatternListeners(companyId);

		return Ok();
	}

	[Authorize(Policy = AuthRoles.CanCalendarScheduleCreate)]
	[HttpPost("periodPattern/users/import/changeTime")]
	public Task<IActionResult> CreateScheduleForUsers([FromBody] List<PatternPeriodChangeHoursImportModel> model) =>
		FromResultAsync(Mediator.Send(new
			Application.CaApplication.PatternPeriods.ChangeSchedulesExcelCommand(model)));

	[Authorize(Policy = AuthRoles.CanCalendarScheduleCreate)]
	[HttpPost("periodPattern/users")]
	public Task<IActionResult> PeriodPatternAddUsers([FromBody] PatternPeriodAddUserModel model) =>
		FromResultAsync(Mediator.Send(new Application.CaApplication.PatternPeriods.Commands
			.AddPatternPeriodUsersCommand(model)));

	[Authorize(Policy = AuthRoles.CanCalendarSchedule)]
	[HttpGet("periodPattern/filtered")]
	public async Task<IActionResult> GetFilteredPeriodPatterns([FromQuery] bool includeInactive = false)
	{
		Result<List<Application.CaApplication.PatternPeriods.Queries.FilteredPeriodPatternResponse>> result = await Mediator
			.Send(new
				Application.CaApplication.PatternPeriods.Queries.GetFilteredPeriodPatternsQuery(includeInactive));

		return FromResult(result);
	}

	[Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
	[HttpGet("periodPattern")]
	public async Task<IActionResult> GetPeriodPatterns()

	{
		Result<List<Application.CaApplication.PatternPeriods.Queries.PeriodPatternListItemResponse>> result = await Mediator
			.Send(new
				Application.CaApplication.PatternPeriods.Queries.GetPeriodPatternsQuery());

		return FromResult(result);
	}

	[Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
	[HttpGet("dayPattern")]
	public async Task<IActionResult> GetDayPatterns()
	{
		Result<List<Application.CaApplication.DayPatterns.Queries.DayPatternListItemResponse>> result = await Mediator
			.Send(new Application.CaApplication.DayPatterns.Queries.GetDayPatternsQuery());

		return FromResult(result);
	}
}
