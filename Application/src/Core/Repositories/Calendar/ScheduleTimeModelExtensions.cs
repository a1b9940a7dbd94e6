/*
 * Derives span and work time from schedule time models. GetDiff gives the span,
 * TryGetWorkTimeTicks caps the stored work time at that span, and the other two methods either
 * format the result or require it to be present.
 */
using System.Data;
using Domain.Abstractions;
using Domain.Helpers;

namespace Application.Core.Repositories.Calendar;

public static class ScheduleTimeModelExtensions
{
	public static string GetWorkTimeStr(this IScheduleTimeModel t)
	{
		var ticks = t.TryGetWorkTimeTicks();
		if (ticks is null)
		{
			return null;
		}

		var workTime = TimeSpan.FromTicks(ticks.Value);

		return workTime.ToShortTime();
	}

	public static long GetWorkTimeTicks(this IScheduleTimeModel t)
	{
		var ticks = t.TryGetWorkTimeTicks();
		if (ticks is null)
		{
			throw new NoNullAllowedException("ticks is null");
		}

		return ticks.Value;
	}

	public static long? TryGetWorkTimeTicks(this IScheduleTimeModel t)
	{
		var ticksN = t.WorkTimeTicks;
		if (ticksN is null)
		{
			return null;
		}

		var tDiff = t.GetDiff();
		var ticks = tDiff.Ticks;

		var workTicks = ticksN.Value;
		// Work time longer than the span is cut down, so 10 hours stored on a range from 22:00 to
		// 06:00 yields 8 hours.
		if (workTicks > ticks)
		{
			workTicks = ticks;
		}

		return workTicks;
	}

	public static TimeSpan GetDiff(this IScheduleTimeModel t)
	{
		var start = t.StartTime;
		var end = t.EndTime;

		// An end at or before the start counts as the next day, so equal start and end times give
		// a full 24 hours.
		if (end <= start)
		{
			end = end.Add(TimeSpan.FromDays(1));
		}

		return end - start;
	}
}
