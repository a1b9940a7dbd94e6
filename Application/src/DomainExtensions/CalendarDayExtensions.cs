/*
 * Keeps a calendar day's cached schedule fields in step with a computed schedule, and builds
 * temporary break-hour work entries. UpdateSchedule first asks WillBeTheSameAsBefore whether the
 * stored fields already match. Only when they differ does it clear every schedule field, refill it
 * from the schedule, mark the day for ERP posting on inner changes and fire the day's events with
 * the previous start and end. The break list string from CreateBreakList is written on update and
 * rebuilt during comparison, so both sides use one format. CreateTempBreakHours separately walks
 * each stored break minute by minute and appends BreakHour entries for stretches the user's work
 * times do not cover.
 */
using Application.Controllers.Resources;
using Application.Core.Repositories.Calendar;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Delegations;

namespace Application.DomainExtensions;

public static class CalendarDayExtensions
{
    /// <summary>
    /// Returns true when the day was changed and its events fired. Returns false when the stored
    /// values already matched the schedule and only the shortcut was written. A null schedule
    /// clears the day.
    /// </summary>
    public static bool UpdateSchedule(this CalendarDay calendarDay, UserCacheSchedule schedule, bool innerChange = false)
    {
        // The shortcut is written before the comparison, which does not check it, so it is
        // refreshed even when the method returns false.
        calendarDay.ScheduleShortcut = schedule?.UniqueShortcut ?? "";

        // Returning here leaves LastUpdatedDate and SynchronizationStatus as they were and fires
        // no events.
        if (WillBeTheSameAsBefore(calendarDay, schedule))
        {
            return false;
        }

        // The previous range is captured before the reset below so FireCalendarDayEvents receives
        // the old start and end.
        var originalStartDate = calendarDay.ScheduleStart;
        var originalEndDate = calendarDay.ScheduleEnd;

        calendarDay.LastUpdatedDate = DateTime.Now;

        // Every field is cleared first so nothing from the previous schedule survives when the new
        // one lacks it. A null schedule ends in this cleared state.
        calendarDay.ScheduleIsDayOff = false;
        calendarDay.ScheduleIsHoliday = false;
        calendarDay.ScheduleIsSunday = false;
        calendarDay.ScheduleEnd = null;
        calendarDay.ScheduleStart = null;
        calendarDay.ScheduleWorkHoursTicks = 0;
        calendarDay.ScheduleTotalHoursTicks = 0;
        calendarDay.ScheduleBreakWorkHoursTicks = 0;
        calendarDay.ScheduleBreakTotalHoursTicks = 0;
        calendarDay.ScheduleBackgroundColor = null;
        calendarDay.ScheduleEventName = null;
        calendarDay.ScheduleDayName = null;
        calendarDay.ScheduleFontColorColor = null;
        calendarDay.ScheduleBreakListTicks = null;
        calendarDay.SynchronizationStatus = null;
        calendarDay.SchedulePriority = schedule?.Priority;
        calendarDay.ScheduleHash = schedule?.PatternPeriodHash;

        if (schedule == null)
        {
            calendarDay.FireCalendarDayEvents(originalStartDate, originalEndDate);
            return true;
        }

        // Only inner changes are flagged for posting to the ERP; otherwise the status stays null
        // from the reset above.
        if (innerChange)
        {
            calendarDay.SynchronizationStatus = ErpSynchronizationStatus.NeedToBePostedToErp;
        }

        calendarDay.ScheduleBreakListTicks = CreateBreakList(schedule);
        calendarDay.ScheduleBackgroundColor = schedule.BackgroundColor;
        calendarDay.ScheduleEventName = schedule.EventName;
        calendarDay.ScheduleDayName = schedule.DayName;
        calendarDay.ScheduleShortcut = schedule.UniqueShortcut ?? "";
        calendarDay.ScheduleFontColorColor = schedule.FontColor;
        calendarDay.ScheduleIsHoliday = schedule.Holiday;
        calendarDay.ScheduleIsSunday = schedule.Sunday;
        calendarDay.ScheduleIsDayOff = schedule.DayOff;
        calendarDay.ScheduleShowOnAdditional = schedule.ShowOnAdditional;
        
        // Times are filled only when both ends exist; otherwise they stay null and the tick counts
        // stay zero. Total ticks are end minus start, so 08:00 to 16:00 gives 8 hours,
        // 288000000000 ticks.
        if (schedule.ScheduleStart != null 
            && schedule.ScheduleEnd != null)
        {
            var dates = schedule.GetDatesCompareModel();

            calendarDay.ScheduleStart = dates.StartDate;
            calendarDay.ScheduleEnd = dates.EndDate;
            calendarDay.ScheduleWorkHoursTicks = schedule.SumOfWorkTimeHours?.Ticks ?? 0;
            calendarDay.ScheduleTotalHoursTicks = (calendarDay.ScheduleEnd - calendarDay.ScheduleStart)!.Value.Ticks;

            calendarDay.ScheduleBreakWorkHoursTicks = schedule.BreakWorkHours.Ticks;
            calendarDay.ScheduleBreakTotalHoursTicks = schedule.BreakHours.Ticks;
        }

        // When the day name equals this marker, the concrete name from Holidays.GetHolidayName for
        // the schedule's day replaces it, falling back to the marker itself. The comparison method
        // applies the same substitution.
        if (schedule.DayName == "Święto")
        {
            var holidayName = Holidays.GetHolidayName(schedule.Day) ?? schedule.DayName;
            calendarDay.ScheduleDayName = holidayName;
        }

        // True when any of the underlying schedules is flagged as work time only.
        var onlyWorkTime = schedule.Schedules.Any(t => t.OnlyWorkTime);
        calendarDay.ScheduleOnlyWorkTime = onlyWorkTime;
        
        calendarDay.FireCalendarDayEvents(originalStartDate, originalEndDate);
        
        return true;
    }
    
    /// <summary>
    /// Checks field by field and returns false at the first difference. With a null schedule, the
    /// day matches only if it is already in the cleared state UpdateSchedule would produce. With a
    /// schedule, times and tick counts are derived exactly as UpdateSchedule derives them, so a day
    /// just written from the same schedule compares equal.
    /// </summary>
    private static bool WillBeTheSameAsBefore(this CalendarDay calendarDay, UserCacheSchedule schedule)
    {
        if (schedule == null)
        {
            return calendarDay is { ScheduleIsDayOff: false, ScheduleIsHoliday: false, ScheduleIsSunday: false }
                   && calendarDay.ScheduleEnd == null
                   && calendarDay.ScheduleStart == null
                   && calendarDay.ScheduleWorkHoursTicks == 0
                   && calendarDay.ScheduleTotalHoursTicks == 0
                   && calendarDay.ScheduleBreakWorkHoursTicks == 0
                   && calendarDay.ScheduleBreakTotalHoursTicks == 0
                   && calendarDay.ScheduleBackgroundColor == null
                   && calendarDay.ScheduleEventName == null
                   && calendarDay.ScheduleDayName == null
                   && calendarDay.ScheduleFontColorColor == null
                   && calendarDay.ScheduleBreakListTicks == null
                   && calendarDay.SchedulePriority == null
                   && calendarDay.ScheduleHash == null;
        }

        if (calendarDay.SchedulePriority != schedule.Priority)
        {
            return false;
        }

        if (calendarDay.ScheduleHash != schedule.PatternPeriodHash)
        {
            return false;
        }

        if (calendarDay.ScheduleBackgroundColor != schedule.BackgroundColor)
        {
            return false;
        }

        if (calendarDay.ScheduleEventName != schedule.EventName)
        {
            return false;
        }

        if (calendarDay.ScheduleFontColorColor != schedule.FontColor)
        {
            return false;
        }

        if (calendarDay.ScheduleIsHoliday != schedule.Holiday)
        {
            return false;
        }

        if (calendarDay.ScheduleIsSunday != schedule.Sunday)
        {
            return false;
        }

        if (calendarDay.ScheduleIsDayOff != schedule.DayOff)
        {
            return false;
        }

        if (calendarDay.ScheduleShowOnAdditional != schedule.ShowOnAdditional)
        {
            return false;
        }

        var dayName = schedule.DayName;
        if (schedule.DayName == "Święto")
        {
            dayName = Holidays.GetHolidayName(schedule.Day) ?? schedule.DayName;
        }

        if (calendarDay.ScheduleDayName != dayName)
        {
            return false;
        }

        // Without both schedule ends, the stored times must be null and every tick count zero to
        // match.
        if (schedule.ScheduleStart != null
                && schedule.ScheduleEnd != null)
        {
            var dates = schedule.GetDatesCompareModel();

            if (calendarDay.ScheduleStart != dates.StartDate)
            {
                return false;
            }

            if (calendarDay.ScheduleEnd != dates.EndDate)
            {
                return false;
            }

            if (calendarDay.ScheduleWorkHoursTicks != (schedule.SumOfWorkTimeHours?.Ticks ?? 0))
            {
                return false;
            }

            if (calendarDay.ScheduleTotalHoursTicks != (dates.EndDate - dates.StartDate).Ticks)
            {
                return false;
            }

            if (calendarDay.ScheduleBreakWorkHoursTicks != schedule.BreakWorkHours.Ticks)
            {
                return false;
            }

            if (calendarDay.ScheduleBreakTotalHoursTicks != schedule.BreakHours.Ticks)
            {
                return false;
            }
        }
        else
        {
            if (calendarDay.ScheduleStart != null)
            {
                return false;
            }

            if (calendarDay.ScheduleEnd != null)
            {
                return false;
            }

            if (calendarDay.ScheduleWorkHoursTicks != 0)
            {
                return false;
            }

            if (calendarDay.ScheduleTotalHoursTicks != 0)
            {
                return false;
            }

            if (calendarDay.ScheduleBreakWorkHoursTicks != 0)
            {
                return false;
            }

            if (calendarDay.ScheduleBreakTotalHoursTicks != 0)
            {
                return false;
            }
        }

        // A null Schedules collection counts as no work-time-only flag here.
        var onlyWorkTime = schedule.Schedules?.Any(t => t.OnlyWorkTime) ?? false;
        if (calendarDay.ScheduleOnlyWorkTime != onlyWorkTime)
        {
            return false;
        }
        
        // Compares by rebuilding the serialized string, so the same breaks in a different order
        // count as a change.
        if (calendarDay.ScheduleBreakListTicks != CreateBreakList(schedule))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Serializes breaks as start;end;work ticks, with entries joined by '|', or returns null when
    /// there are none. A single break 12:00 to 12:30 with zero work time gives
    /// 432000000000;450000000000;0.
    /// </summary>
    private static string? CreateBreakList(UserCacheSchedule schedule)
    {
        if (schedule.ListOfBreaks.Count == 0)
        {
            return null;
        }

        var breakList = string.Empty;
        foreach (var breakEntry in schedule.ListOfBreaks)
        {
            if (breakList != string.Empty)
            {
                breakList += "|";
            }

            breakList += $"{breakEntry.StartTime.Ticks}{';'}{breakEntry.EndTime.Ticks}{';'}{breakEntry.WorkTime.Ticks}";
        }

        return breakList;
    }
    
    /// <summary>
    /// Adds BreakHour entries with ExitDuringBreak set for the parts of each stored break that the
    /// user's work times do not cover. Does nothing when there are no work times or no breaks.
    /// Entries are appended to the passed list, which the scan also reads through InTime.
    /// </summary>
    public static void CreateTempBreakHours(
        this CalendarDay calendarDay,
        List<WorkTimeCacheModel> workTimes,
        DateTime day,
        string userId)
    {
        var listOfBreaks = calendarDay.GetListOfBreaks();
        
        if (workTimes.Count == 0)
        {
            return;
        }

        if (listOfBreaks.Count == 0)
        {
            return;
        }

        foreach (var breakEntry in listOfBreaks)
        {
            // A closed row of this user spanning the whole break means the break lies inside one
            // work period, so no entries are needed.
            if (workTimes.Any(wt => wt.UserId == userId
                                    && wt.ClosedRow() 
                                    && wt.GetEntranceTime() <= breakEntry.StartTime
                                    && wt.GetExitTime() >= breakEntry.EndTime))
            {
                continue;
            }
            
            var startTime = breakEntry.StartTime;
            var endTime = breakEntry.EndTime;

            // A break that ends at or before its start crosses midnight, so a break from 23:50 to
            // 00:10 is scanned up to 24:10.
            if (endTime <= startTime)
            {
                endTime = endTime.Add(TimeSpan.FromDays(1));
            }
            
            // entrance and temporaryExit mark the open uncovered stretch; they are equal while no
            // stretch is open.
            var entrance = day.Date.Add(startTime);
            var temporaryExit = day.Date.Add(startTime);
            // Steps one minute at a time, including the end minute. A minute outside the work
            // times extends the stretch. The first covered minute after a stretch closes it into
            // an entry and restarts from that minute. For example, if only minutes 12:11 to 12:19
            // fall outside and entrance was last set at 12:10, one entry from 12:10 to 12:19 is
            // added.
            while (startTime <= endTime)
            {
                var dateTime = day.Add(startTime);

                if (!workTimes.InTime(startTime))
                {
                    temporaryExit = dateTime;
                }
                else if (entrance != temporaryExit)
                {
                    workTimes.Add(new WorkTimeCacheModel
                                  {
                                      Date = day,
                                      Entrance = entrance,
                                      Exit = temporaryExit,
                                      UserId = userId,
                                      TimeType = WorkTimeType.BreakHour,
                                      ExitDuringBreak = true
                                  });
                    entrance = day.Date.Add(startTime);
                    temporaryExit = day.Date.Add(startTime);
                }
                else
                {
                    entrance = dateTime;
                    temporaryExit = dateTime;
                }

                startTime = startTime.Add(TimeSpan.FromMinutes(1));
            }

            // A stretch still open when the break ends is recorded too.
            if (entrance != temporaryExit)
            {
                workTimes.Add(new WorkTimeCacheModel
                              {
                                  Date = day,
                                  Entrance = entrance,
                                  Exit = temporaryExit,
                                  UserId = userId,
                                  TimeType = WorkTimeType.BreakHour,
                                  ExitDuringBreak = true
                              });
            }
        }
    }
}
