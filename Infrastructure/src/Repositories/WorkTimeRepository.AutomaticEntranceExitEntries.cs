/*
 * For each company whose early-exit application is switched on and configured, this groups cached
 * work-time entries by user and day and adds up the time worked plus approved applications. It
 * compares that sum with the calendar schedule for the day. Where at least five minutes are
 * missing, it creates an early-exit application that starts at the last recorded exit and covers
 * the shortfall. All new applications and rejections are saved together, and the user-application
 * cache is then completed through the unit of work.
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Repositories.Calendar;
using Application.DomainExtensions;
using Domain;
using Domain.Abstractions;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;
using Persistence;

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
	public async Task GenerateAutomaticEntranceExitEntries()
	{
		var workTimeConfiguration = await _context.WorkTimeConfigurations
			.Where(c => c.EarlyExitApplicationSwitch && c.EarlyExitApplicationId.HasValue)
			.Select(c => new
			{
				c.EarlyExitApplicationId,
				c.EarlyExitApplicationGenerateImmediatelySwitch,
				c.EarlyExitApplicationSwitch,
				c.CompanyId
			})
			.ToListAsync();

		var now = DateTime.Now;
		// Entries dated before this lower bound, derived from the month before today, are ignored.
		var minDate = DateTime.Today.AddMonths(-1).GetFirstDayOfMonth();
		var yesterday = DateTime.Today.AddDays(-1);

		var newApplications = new List<UserApplication>();
		var fileModified = false;
		foreach (var configuration in workTimeConfiguration)
		{
			if (!configuration.EarlyExitApplicationId.HasValue ||
				!configuration.EarlyExitApplicationSwitch)
				continue;

			// Active definitions of the same company, other than the early-exit one, that are
			// flagged as conflicting with work time.
			var conflictedDefinitionIds = _applicationCache.GetCache()
				.Where(c => c.Category.CompanyId == configuration.CompanyId && c.Active)
				.Where(c => c.Id != configuration.EarlyExitApplicationId)
				.Where(c => c.WorkTimeConflict)
				.Select(c => c.Id)
				.ToList();

			var workTimes = _workTimeCache.GetCache()
				.Where(c => c.CompanyId == configuration.CompanyId)
				.Where(c => c.Entrance.HasValue && c.Exit.HasValue)
				.Where(c => c.Date >= minDate)
				.Where(c => configuration.EarlyExitApplicationGenerateImmediatelySwitch || c.Date <= yesterday)
				.Select(c => new
				{
					c.Id,
					c.UserId,
					Entrance = c.Entrance!.Value,
					Exit = c.Exit!.Value,
					c.Date.Date
				})
				.ToList();

			var dates = workTimes
				.Select(c => c.Date)
				.Distinct()
				.ToList();

			var users = workTimes
				.Select(c => c.UserId)
				.Distinct()
				.ToList();

			foreach (var userId in users)
			{
				foreach (var day in dates)
				{
					var createdBefore = _userApplicationCache.GetCache()
						.Where(c => c.UserId == userId && conflictedDefinitionIds.Contains(c.ApplicationId))
						.Where(c => c.StartDate == day)
						.RemoveRejected()
						.FirstOrDefault(c => c.ApplicationId == configuration.EarlyExitApplicationId);

					var targetTimes = workTimes
						.Where(c => c.UserId == userId)
						.Where(c => c.Date == day)
						.OrderBy(c => c.Entrance)
						.ToList();

					if (targetTimes.Count == 0)
						continue;

					var calendarDay = await _calendarDayService.Get(day, userId, configuration.CompanyId);
					// Days without a scheduled total, start or end cannot be measured against a
					// schedule and are skipped.
					if (calendarDay?.ScheduleTotalHoursTicks is null)
						continue;

					if (calendarDay.ScheduleStart is null || calendarDay.ScheduleEnd is null)
						continue;

					var timeAtWork = new TimeSpan();
					foreach (var time in targetTimes)
						timeAtWork += time.Exit - time.Entrance;

					var aprovedUserApplication = _userApplicationCache.GetCache()
						.RemoveRejected()
						.Where(c => c.UserId == userId && c.StartDate <= day && c.EndDate >= day)
						.ToList();

					// An application without a time range counts as a whole scheduled day, while a
					// timed one adds only its work time, or zero if that is null.
					foreach (var approvedApplication in aprovedUserApplication)
						if (!approvedApplication.HasTime())
							timeAtWork += TimeSpan.FromTicks(calendarDay.ScheduleTotalHoursTicks);
						else
							timeAtWork += approvedApplication.GetWorkTime() ?? TimeSpan.Zero;

					// Example: an 8h schedule with 7h30 worked and no applications gives 30
					// minutes, so an application from the last exit to 30 minutes later is
					// created. A 4-minute gap creates nothing.
					var specificWorkTime = TimeSpan.FromTicks(calendarDay.ScheduleTotalHoursTicks) - timeAtWork;
					if (timeAtWork.Ticks < calendarDay.ScheduleTotalHoursTicks && specificWorkTime.TotalMinutes >= 5)
					{
						// The entries are ordered by entrance, so this is the day's last-entered
						// stay.
						var lastFixingTrip = targetTimes.Last();
						var exitTime = lastFixingTrip.Exit;

						var userApplication = await _userApplicationRepository.Create(
							configuration.CompanyId,
							userId,
							configuration.EarlyExitApplicationId.Value,
							day,
							day,
							exitTime,
							exitTime.Add(specificWorkTime),
							0,
							true);

						// If creation returns null, the day is skipped and nothing is rejected.
						if (userApplication is null)
							continue;

						// An existing application is replaced only when its start, end or total
						// hours differ from the new one. In that case the old row is rejected.
						if (createdBefore is not null)
						{
							var changed = createdBefore.GetStartTime() != userApplication.GetStartTime()
								|| createdBefore.GetEndTime() != userApplication.GetEndTime()
								|| createdBefore.TimeTotalHours != userApplication.TimeTotalHours;

							if (!changed)
								continue;

							(await _context.UserApplications.FirstAsync(a => a.Id == createdBefore.Id)).Reject();
							fileModified = true;
						}

						// Links the application to the work-time entry whose exit it starts from.
						userApplication.WorkTimeId = lastFixingTrip.Id;
						newApplications.Add(userApplication);
					}
					else if (createdBefore is not null)
					{
						(await _context.UserApplications.FirstAsync(a => a.Id == createdBefore.Id)).Reject();
						fileModified = true;
					}
				}
			}
		}

		if (newApplications.Count > 0)
		{
			_context.UserApplications.AddRange(newApplications);
			fileModified = true;
		}

		// Skips both the save and the cache completion when nothing was added or rejected.
		if (!fileModified)
			return;

		await _context.SaveChangesAsync();
		// Passes the timestamp captured before processing began.
		await _unitOfWork.CompleteAsync(now, CacheType.UserApplication);
	}
}
