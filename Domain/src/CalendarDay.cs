/*
 * Stores one scheduled day per user, company and date with the resolved schedule: start and end,
 * work, total and break durations as ticks, day flags and a serialized break list. GetListOfBreaks
 * parses the break string. GetOverlapHours and HasScheduledBreakGap place those breaks on the
 * ScheduleStart date and compare them with WorkTime sessions. GetInterval and OverlapsWith treat
 * ScheduleStart and ScheduleEnd as an interval. FireCalendarDayEvents raises a domain event when
 * those hours change, and the static CreateTest helpers build simple sample weeks.
 */
using Domain.Abstractions;
using Domain.CalendarDays;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;

namespace Domain
{
    /// <summary>
    /// The unique index allows at most one row per user, company and day, so a second row for the
    /// same combination is rejected by the database.
    /// </summary>
    [Index(nameof(UserId), nameof(CompanyId), nameof(Day), IsUnique = true)]
    public class CalendarDay : BaseEntity, IInterval<DateTime>
    {
        [Required]
        public string UserId { get; set; } = null!;
        public ApplicationUser User { get; set; } = null!;

        public Guid CompanyId { get; set; }
        public Company Company { get; set; } = null!;

        /// <summary>
        /// Date of the day you want to schedule.
        /// </summary>
        public DateTime Day { get; set; }

        /// <summary>
        /// Legacy: Library détected active hours details to be displayed.
        /// Automatically generated, do not use.
        /// </summary>
        [Obsolete("Use CalendarDayExtensions.BuildScheduleDescription() for building schedule descriptions with translation support.")]
        [MaxLength(1024)]
        public string? ScheduleDescription { get; set; }

        /// <summary>
        /// Legacy: EventName of the active schedule.
        /// Only to display data from library.
        /// Automatically generated, do not use.
        /// </summary>
        [MaxLength(256)]
        public string? ScheduleEventName { get; set; }

        /// <summary>
        /// Legacy: ModelName of the day, "Sunday", "Work", etc.
        /// Only to display data from library.
        /// Automatically generated, do not use.
        /// </summary>
        [MaxLength(256)]
        public string? ScheduleDayName { get; set; }

        /// <summary>
        /// Legacy: Background color of currently active schedule.
        /// Automatically generated, do not use.
        /// </summary>
        [MaxLength(128)]
        public string? ScheduleBackgroundColor { get; set; }

        /// <summary>
        /// Legacy: Font color of currently active schedule.
        /// Automatically generated, do not use.
        /// </summary>
        [MaxLength(128)]
        public string? ScheduleFontColorColor { get; set; }

        /// <summary>
        /// Actual work hours for this day.
        /// Automatically generated, do not use.
        /// </summary>
        public DateTime? ScheduleStart { get; set; }

        /// <summary>
        /// End of the worker day.
        /// Automatically generated, do not use.
        /// </summary>
        public DateTime? ScheduleEnd { get; set; }

        /// <summary>
        /// Hash of current WorkTimeBuilderResultDay
        /// </summary>
        public int? ScheduleHash { get; set; }
        
        /// <summary>
        /// Priority of schedule, to know if we can overwrite this.
        /// </summary>
        public int? SchedulePriority { get; set; }

        /// <summary>
        /// Amount of worker hours to work. Makes sense to bind this with ScheduleStart and ScheduleEnd.
        /// Automatically generated, do not use.
        /// </summary>
        public long ScheduleWorkHoursTicks { get; set; }

        /// <summary>
        /// Amount of hours to work plus breaks. This is for calculation breaks.
        /// Automatically generated, do not use.
        /// </summary>
        public long ScheduleTotalHoursTicks { get; set; }

        /// <summary>
        /// Amount of time user should work in the breaks, these are unpaid.
        /// Automatically generated, do not use.
        /// </summary>
        public long ScheduleBreakWorkHoursTicks { get; set; }

        /// <summary>
        /// Amount of regular worker breaks. This is "normal" breaks, these are to calculate final hours. Do not use this for paid work time.
        /// Automatically generated, do not use.
        /// </summary>
        public long ScheduleBreakTotalHoursTicks { get; set; }

        public bool ScheduleIsDayOff { get; set; }
        public bool ScheduleIsHoliday { get; set; }
        public bool ScheduleIsSunday { get; set; }

        /// <summary>
        /// Should this schedule be show on special day.
        /// Automatically generated, do not use.
        /// </summary>
        public bool ScheduleShowOnAdditional { get; set; }

        /// <summary>
        /// Worker breaks in ticks, These are "unpaid".
        /// Automatically generated, do not use.
        /// </summary>
        public string? ScheduleBreakListTicks { get; set; }

        public bool ScheduleOnlyWorkTime { get; set; }

        /// <summary>
        /// Shortcut of the schedule. Will be 
        /// Automatically generated, do not use.
        /// </summary>
        [MaxLength(64)]
        public string ScheduleShortcut { get; set; }

        public DateTime LastUpdatedDate { get; set; }
        public ErpSynchronizationStatus? SynchronizationStatus { get; set; }

        /// <summary>
        /// LastUpdatedDate starts at local construction time. The other constructor chains to this
        /// one, so both paths set it.
        /// </summary>
        public CalendarDay()
        {
            LastUpdatedDate = DateTime.Now;
        }

        /// <summary>
        /// Throws rather than returning a partial interval, so callers must make sure both
        /// ScheduleStart and ScheduleEnd are set first.
        /// </summary>
        public Interval<DateTime> GetInterval()
        {
            if (ScheduleStart.HasValue == false || ScheduleEnd.HasValue == false)
            {
                throw new InvalidOperationException("Interval is not properly defined.");
            }
            return new Interval<DateTime>(ScheduleStart.Value, ScheduleEnd.Value);
        }

        /// <summary>
        /// Returns false when either end of the given range or of this day's schedule is missing,
        /// so a day without hours never overlaps. Otherwise it delegates to the IntervalsOverlap
        /// extension, and this null guard keeps that call from reaching the throwing GetInterval.
        /// </summary>
        public bool OverlapsWith(DateTime? timeStart, DateTime? timeEnd)
        {
            if (timeStart.HasValue == false || timeEnd.HasValue == false || ScheduleStart.HasValue == false || ScheduleEnd.HasValue == false)
            {
                return false;
            }
            var intervalToCheck = new Interval<DateTime>(timeStart.Value, timeEnd.Value);
            return this.IntervalsOverlap(intervalToCheck);
        }

        /// <summary>
        /// A day counts as off when any day flag is set or when no work ticks are scheduled. A
        /// working day with zero hours is therefore treated like a day off.
        /// </summary>
        public bool IsDayOff()
        {
            return ScheduleIsHoliday || ScheduleIsSunday || ScheduleIsHoliday || ScheduleIsDayOff || ScheduleWorkHoursTicks == 0;
        }

        /// <summary>
        /// Builds sample data. Each week lists the working days first and the days off last; with
        /// the defaults that is five 08:00-16:00 days followed by two days without hours. A working
        /// date found in holidays by exact DateTime equality gets no hours. Further weeks are added
        /// recursively from the day after the last one, reusing the same holidays.
        /// </summary>
        public static List<CalendarDay> CreateTestWeek(DateTime firstDay, int countOfDaysOff = 2, int countOfWeeks = 1, List<DateTime> holidays = null)
        {
            if (holidays == null)
            {
                holidays = new List<DateTime>();
            }
            List<CalendarDay> days = new List<CalendarDay>();
            var countOfDaysInWeek = 7;
            for (int i = 0; i < (countOfDaysInWeek - countOfDaysOff); i++)
            {
                days.Add(CreateTestWithDefaultHours(firstDay, holidays.Contains(firstDay)));
                firstDay = firstDay.AddDays(1);
            }
            for (int i = 0; i < countOfDaysOff; i++)
            {
                days.Add(CreateTestWithDefaultHours(firstDay, true));
                firstDay = firstDay.AddDays(1);
            }
            if (countOfWeeks > 1)
            {
                days.AddRange(CreateTestWeek(firstDay, countOfDaysOff, countOfWeeks - 1, holidays));
            }
            return days;
        }

        /// <summary>
        /// A day off here has no start, end or work ticks, so HasTime is false and IsDayOff is true
        /// through the zero tick count. A working day gets eight hours, offset by 8 and 16 hours
        /// from whatever time day carries.
        /// </summary>
        public static CalendarDay CreateTestWithDefaultHours(DateTime day, bool dayOff = false)
        {
            var cd = new CalendarDay();
            cd.Day = day;
            if (dayOff == false)
            {
                cd.ScheduleStart = day.AddHours(8);
                cd.ScheduleEnd = day.AddHours(16);
                cd.ScheduleWorkHoursTicks = TimeSpan.FromHours(8).Ticks;
            }
            return cd;
        }

        public CalendarDay(string userId, DateTime day, Guid companyId) : this()
        {
            this.UserId = userId;
            this.Day = day;
            this.CompanyId = companyId;
        }

        /// <summary>
        /// Callers pass the start and end captured before changing the schedule. Only a difference
        /// in start or end raises CalendarDayHoursChangedEvent; changes to durations, flags or
        /// breaks alone raise nothing. Comparing nullable values treats null to null as unchanged
        /// and null to a value as a change.
        /// </summary>
        public void FireCalendarDayEvents(DateTime? scheduleStartBeforeUpdate, DateTime? scheduleEndBeforeUpdate)
        {
            if (scheduleStartBeforeUpdate != this.ScheduleStart
                || scheduleEndBeforeUpdate != this.ScheduleEnd)
            {
                AddDomainEvent(new CalendarDayHoursChangedEvent(this));
            }
        }

        /// <summary>
        /// Parses ScheduleBreakListTicks as a list of entries separated by '|'. Each entry holds
        /// two or three ';'-separated tick values, and ticksToStart is zero when the third is
        /// missing. Example: '432000000000;18000000000' gives one break starting at 12:00 and
        /// lasting 30 minutes. An entry without ';', including an empty one from a doubled or
        /// trailing '|', is skipped, but a non-numeric part makes long.Parse throw.
        /// </summary>
        public List<BreakEntry> GetListOfBreaks()
        {
            List<BreakEntry> result = new List<BreakEntry>();

            if (string.IsNullOrWhiteSpace(this.ScheduleBreakListTicks))
            {
                return result;
            }
            ReadOnlySpan<char> remaining = this.ScheduleBreakListTicks.AsSpan();

            while (!remaining.IsEmpty)
            {
                ReadOnlySpan<char> entry;
                int entrySeparatorIndex = remaining.IndexOf('|');
                if (entrySeparatorIndex == -1)
                {
                    entry = remaining;
                    remaining = ReadOnlySpan<char>.Empty;
                }
                else
                {
                    entry = remaining.Slice(0, entrySeparatorIndex);
                    remaining = remaining.Slice(entrySeparatorIndex + 1);
                }

                // {ticksStart};{breakLength};{ticksToStart})
                int firstSeparatorIndex = entry.IndexOf(';');
                if (firstSeparatorIndex == -1)
                {
                    continue;
                }
                long start = long.Parse(entry.Slice(0, firstSeparatorIndex));
                ReadOnlySpan<char> rest = entry.Slice(firstSeparatorIndex + 1);
                int secondSeparatorIndex = rest.IndexOf(';');
                long duration;
                long ticksToStart;
                if (secondSeparatorIndex == -1)
                {
                    duration = long.Parse(rest);
                    ticksToStart = 0;
                }
                else
                {
                    duration = long.Parse(rest.Slice(0, secondSeparatorIndex));
                    ticksToStart = long.Parse(rest.Slice(secondSeparatorIndex + 1));
                }
                result.Add(new BreakEntry(TimeSpan.FromTicks(start), TimeSpan.FromTicks(duration), TimeSpan.FromTicks(ticksToStart)));
            }
            return result;
        }

        /// <summary>
        /// A non-null ScheduleDayName is taken as the sign that a schedule was applied, and an
        /// empty string still counts.
        /// </summary>
        public bool HasScheduledDay()
        {
            return this.ScheduleDayName != null;
        }

        /// <summary>
        /// True when the sessions overlap the scheduled breaks for at least the total break ticks
        /// minus the break work ticks. Example: 60 minutes total and 15 minutes of break work
        /// require at least 45 minutes of overlap. A zero in either tick value returns false before
        /// any overlap is computed.
        /// </summary>
        public bool IsWorkBreakOverlap(ICollection<WorkTime> sessions)
        {
            if (this.ScheduleBreakWorkHoursTicks == 0)
            {
                return false;
            }

            if (this.ScheduleBreakTotalHoursTicks == 0)
            {
                return false;
            }

            TimeSpan overlapTime = GetOverlapHours(sessions);
            TimeSpan expectedTimeSpan = TimeSpan.FromTicks(ScheduleBreakTotalHoursTicks - ScheduleBreakWorkHoursTicks);
            return overlapTime >= expectedTimeSpan;
        }

        /// <summary>
        /// For every break, placed on the ScheduleStart date, and every session with both ends set,
        /// adds the length of their intersection. Overlaps are summed per session without merging
        /// sessions. Example: a break at 12:00-12:30 and a session from 11:00 to 12:10 add 10
        /// minutes. A day without ScheduleStart gives zero.
        /// </summary>
        public TimeSpan GetOverlapHours(ICollection<WorkTime> sessions)
        {
            if (ScheduleStart.HasValue == false)
            {
                return TimeSpan.Zero;
            }

            TimeSpan overlapTime = TimeSpan.Zero;
            var scheduledBreaks = this.GetListOfBreaks();
            foreach (var scheduledBreak in scheduledBreaks)
            {
                DateTime scheduleBreakSpanStart = this.ScheduleStart.Value.Date.SetTimeSpan(scheduledBreak.StartTime);
                DateTime scheduleBreakSpanEnd = this.ScheduleStart.Value.Date.SetTimeSpan(scheduledBreak.EndTime);
                foreach (var sessionToCheckOverlapping in sessions)
                {
                    if (sessionToCheckOverlapping.StartDate.HasValue == false || sessionToCheckOverlapping.EndDate.HasValue == false)
                    {
                        // session not valid
                        continue;
                    }
                    DateTime breakSpanStart = sessionToCheckOverlapping.StartDate.Value;
                    DateTime breakSpanEnd = sessionToCheckOverlapping.EndDate.Value;

                    // The strict comparisons skip sessions that only touch a break edge, since
                    // they would add zero.
                    if (!(breakSpanEnd > scheduleBreakSpanStart))
                    {
                        continue;
                    }
                    if (!(breakSpanStart < scheduleBreakSpanEnd))
                    {
                        continue;
                    }
                    DateTime maxStart = breakSpanStart > scheduleBreakSpanStart ? breakSpanStart : scheduleBreakSpanStart;
                    DateTime minEnd = breakSpanEnd < scheduleBreakSpanEnd ? breakSpanEnd : scheduleBreakSpanEnd;
                    overlapTime += minEnd - maxStart;
                }
            }
            return overlapTime;
        }

        /// <summary>
        /// True when some interval returned by Gaps() over the sessions fully contains a scheduled
        /// break and extends before and after it by no more than the break work time. Example: a
        /// break at 12:00-12:30 with 15 minutes of break work and a gap of 11:50-12:40 has two
        /// 10-minute margins, so the result is true. A gap of 11:00-12:40 has a 60-minute lead and
        /// does not count. The result is false without a start, a break list or any gap.
        /// </summary>
        public bool HasScheduledBreakGap(ICollection<WorkTime> sessions)
        {
            if (ScheduleStart.HasValue == false)
            {
                return false;
            }
            if (string.IsNullOrWhiteSpace(this.ScheduleBreakListTicks))
            {
                return false;
            }

            // Sessions missing either end are left out before Gaps() runs, so they neither fill
            // nor split a gap.
            List<Interval<DateTime>> workTimeIntervaLs = sessions
                .Where(x => x.StartDate.HasValue && x.EndDate.HasValue)
                .Select(x => new Interval<DateTime>(x.StartDate.Value, x.EndDate.Value))
                .ToList();

            TimeSpan expectedBreakWorkTime = new TimeSpan(ScheduleBreakWorkHoursTicks);

            List<Interval<DateTime>> gaps = workTimeIntervaLs.Gaps().ToList();
            if (gaps.Count == 0)
            {
                return false;
            }

            var breaks = this.GetListOfBreaks();
            foreach (var breakEntry in breaks)
            {
                var gapStart = ScheduleStart.Value.Date.SetTimeSpan(breakEntry.StartTime);
                var gapEnd = ScheduleStart.Value.Date.SetTimeSpan(breakEntry.EndTime);
                var breakGapSpan = new Interval<DateTime>(gapStart, gapEnd);

                foreach (var gap in gaps)
                {
                    var gapContainsBreak = IntervalValidationExtensions.IntervalContains(gap, breakGapSpan);
                    if (gapContainsBreak == false)
                    {
                        continue;
                    }

                    var startDiff = gapStart - gap.Start;
                    var endDiff = gap.End - gapEnd;
                    // Both margins must be at most expectedBreakWorkTime. With zero break work
                    // time, both margins must be zero or less.
                    var startMoreThenDay = startDiff <= expectedBreakWorkTime;
                    var endMoreThenDay = endDiff <= expectedBreakWorkTime;
                    if (startMoreThenDay && endMoreThenDay)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Subtracts the unpaid break length (total break minus break work) only when the hours
        /// cover it, so shorter values come back unchanged instead of negative. Example: 8 hours
        /// with 60 and 15 minutes of break gives 7 h 15 min, while 30 minutes stays 30 minutes.
        /// </summary>
        public TimeSpan MinusBreakHours(TimeSpan workHours)
        {
            TimeSpan breakTotalHours = TimeSpan.FromTicks(this.ScheduleBreakTotalHoursTicks);
            TimeSpan breakWorkHours = TimeSpan.FromTicks(this.ScheduleBreakWorkHoursTicks);

            TimeSpan breakHours = breakTotalHours - breakWorkHours;

            if (workHours >= breakHours)
            {
                workHours -= breakHours;
            }

            return workHours;
        }

        /// <summary>
        /// Gives null unless both ends are set; otherwise it joins the two times with " - " using
        /// ToShortTime.
        /// </summary>
        public string? GetScheduleHours()
        {
            if (ScheduleStart.HasValue == false || ScheduleEnd.HasValue == false)
            {
                return null;
            }
            return ScheduleStart.ToShortTime() + " - " + ScheduleEnd.ToShortTime();
        }

        /// <summary>
        /// True when both ends are set. Without them, it is true only if a positive work tick count
        /// is stored.
        /// </summary>
        public bool HasTime()
        {
            if (ScheduleStart.HasValue == false || ScheduleEnd.HasValue == false)
            {
                return this.ScheduleWorkHoursTicks > 0;
            }
            return true;
        }

        /// <summary>
        /// Only times of day are compared, so an end at or before the start, such as 22:00 to 06:00
        /// or equal times, counts as a night schedule. A missing end gives false.
        /// </summary>
        public bool IsNightSchedule()
        {
            if (this.ScheduleStart.HasValue)
            {
                if (this.ScheduleEnd.HasValue)
                {
                    return this.ScheduleStart.Value.TimeOfDay >= this.ScheduleEnd.Value.TimeOfDay;
                }
            }
            return false;
        }
    }
}
