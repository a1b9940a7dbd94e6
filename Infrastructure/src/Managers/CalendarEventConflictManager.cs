/*
 * Decides whether a calendar event, either a work time or an application, can be created for a
 * user without clashing with that user's existing work times or conflicting applications, reading
 * everything from caches. Work times are checked first, then applications whose definition is
 * flagged as conflicting with work time. The first clash found stops the check and returns false.
 * When an event is being edited, the event itself and records tied to it are excluded, so it
 * cannot clash with itself.
 */
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Domain;
using Domain.Abstractions;
using Domain.Helpers;

namespace Infrastructure.Managers;

internal sealed class CalendarEventConflictManager : ICalendarEventConflictManager
{
	private ICacheService<WorkTime, WorkTimeCacheModel> _workTimeCache;
	private ICacheService<Domain.Application, ApplicationBase> _applicationCache;
	private ICacheService<UserApplication, UserApplicationCacheModel> _userApplicationCache;
	public CalendarEventConflictManager(ICacheService<Domain.WorkTime, WorkTimeCacheModel> workTimeCache,
		ICacheService<Domain.Application, ApplicationBase> applicationCache,
		ICacheService<UserApplication, UserApplicationCacheModel> userApplicationCache)
	{
		this._workTimeCache = workTimeCache;
		this._applicationCache = applicationCache;
		this._userApplicationCache = userApplicationCache;
	}

	public bool CanCreateEvent(Guid companyId, CalendarEventConflictModel model, out string message)
	{
		return this._CanCreateEvent(companyId, model, out message);
	}
	/// <summary>
	/// Runs the same check but discards the clash description.
	/// </summary>
	public bool CanCreateEvent(Guid companyId, CalendarEventConflictModel model)
	{
		string message;
		return this._CanCreateEvent(companyId, model, out message);
	}
	private bool _CanCreateEvent(Guid companyId, CalendarEventConflictModel model, out string message)
	{
		// Stays null when the event is allowed.
		message = null;
		var isWorkTime = model.IsWorkTime();
		var isApplication = model.IsApplication();

		// Keeps work times for the same company and user, skipping the work time being edited and
		// any work time linked to the application being edited; the day matches only when
		// model.EventStart equals the midnight of c.Date.
		var workTimes = this._workTimeCache.Where(c =>
			c.CompanyId == companyId
			&& c.UserId == model.UserId
			&& !(isWorkTime && model.EventId == c.Id)
			&& (!isApplication || c.Applications.All(a => a.ApplicationId != model.EventId))
			&& c.Date.Date == model.EventStart).ToList();

		// An open work time, one with no Exit, blocks any event that has no EndTime.
		var workTime = workTimes.FirstOrDefault(c => !c.Exit.HasValue);
		if (!model.EndTime.HasValue && workTime != null)
		{
			message = workTime.GetEventDescription();
			return false;
		}

		// Example: an existing 08:00–12:00 work time blocks a new 09:00–11:00 event because it
		// lies strictly inside, and blocks a new 08:00–10:00 event because the entrance is the
		// same.
		workTime = workTimes.FirstOrDefault(c =>
			(c.Entrance == model.StartTime && c.Exit == model.EndTime)
			|| c.BetweenNoEquals(model.StartTime, model.EndTime)
			|| c.Entrance == model.StartTime
			|| c.Exit == model.EndTime
			|| (model.StartTime > c.Entrance && model.EndTime < c.Exit));
		if (workTime != null)
		{
			message = workTime.GetEventDescription();
			return false;
		}

		// Only this company's application definitions flagged WorkTimeConflict can clash; when
		// there are none, the event is allowed.
		List<int> definitionIds = this._applicationCache
			.Where(c => c.WorkTimeConflict && c.Category.CompanyId == companyId)
			.Select(c => c.Id)
			.ToList();
		if (definitionIds.Count == 0)
		{
			return true;
		}

		// Keeps the user's applications of those definitions within EventStart–EventEnd, excluding
		// the application being edited and any application tied to the work time being edited.
		var applications = this._userApplicationCache
			.Where(application =>
				application.OwnerId == model.UserId
				&& definitionIds.Contains(application.ApplicationId)
				&& !(isApplication && model.EventId == application.Id)
				&& (!isWorkTime || model.EventId != application.WorkTimeId))
			.RemoveRejected()
			.GetBetweenDates<UserApplicationCacheModel>(model.EventStart, model.EventEnd)
			.Select(application => new
			{
				application.StartDate,
				application.EndDate,
				StartTime = application.GetStartTime(),
				EndTime = application.GetEndTime(),
				application.ApplicationId,
				application.DecreaseTimeBalance
			})
			.ToList();

		foreach (var application in applications)
		{
			// If no definition is found, definition is null, so the checks below still run and the
			// description has an empty name.
			var definition = this._applicationCache.GetCache()
				.Select(c => new { c.Id, c.Name, c.DontIncludeOvertime })
				.FirstOrDefault(c => c.Id == application.ApplicationId);
			string description = $"{definition?.Name} - {application.StartDate:yyyy-MM-dd}/{application.EndDate:yyyy-MM-dd}";
			// Definitions with DontIncludeOvertime set never block.
			if (definition?.DontIncludeOvertime != true)
			{
				// Timed applications that decrease the time balance never block.
				if (application.StartTime.HasValue && application.EndTime.HasValue && application.DecreaseTimeBalance)
				{
					continue;
				}
				// An application without both a start and an end time blocks the whole day.
				if (!application.StartTime.HasValue || !application.EndTime.HasValue)
				{
					message = description;
					return false;
				}
				// Timed overlap is checked only on the application's start date and uses strict
				// bounds: an application 10:00–12:00 and an event 12:00–13:00 do not clash,
				// because 12:00 > 12:00 is false.
				if (model.StartTime.HasValue
					&& model.EndTime.HasValue
					&& model.EventStart.Date == application.StartDate
					&& application.StartTime.Value < model.EndTime.Value
					&& application.EndTime.Value > model.StartTime.Value)
				{
					message = description;
					return false;
				}
			}
		}
		return true;
	}
}
