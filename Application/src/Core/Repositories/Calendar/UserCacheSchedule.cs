/*
 * Describes one user's schedule for one company and one calendar day: timing, break totals,
 * display colours, day flags, ERP state and the schedules and breaks behind it. Its main behavior
 * is turning the time-of-day start and end into concrete date-times. A schedule that ends at or
 * before its start is treated as running past midnight.
 */
using Application.Controllers.Resources;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Dto;
using System;
using System.Collections.Generic;
using System.Data;
using Domain.CalendarDays;

namespace Application.Core.Repositories.Calendar
{
    public class UserCacheSchedule
    {
        public ErpStatus ErpStatus { get; set; }

        public bool Temp { get; set; }

        public bool Holiday { get; set; }

        public bool Sunday { get; set; }
        public bool DayOff { get; set; }

        public bool ShowOnAdditional { get; set; }

        public string BackgroundColor { get; set; }

        public string FontColor { get; set; }

        public string EventName { get; set; }
        public TimeSpan? ScheduleStart { get; set; }
        public TimeSpan? ScheduleEnd { get; set; }
        public TimeSpan? SumOfTimeHours { get; set; }
        public TimeSpan? SumOfWorkTimeHours { get; set; }
        public TimeSpan BreakWorkHours { get; set; }
        public TimeSpan BreakHours { get; set; }
        public string DayName { get; set; }
        public string ErpError { get; set; }

        public Guid Guid { get; set; }
        public int Priority { get; set; }
        public int? PatternPeriodHash { get; set; }
        public string UniqueShortcut { get; set; }
        public string UserId { get; set; }

        public Guid CompanyId { get; set; }

        public DateTime Day { get; set; }

        /// <summary>
        /// Kept apart from ErpStatus; the two use different types.
        /// </summary>
        public ErpSynchronizationStatus SynchronizationStatus { get; set; }

        public ICollection<Schedule> Schedules { get; set; }

        public IList<BreakEntry> ListOfBreaks { get; set; }

        /// <summary>
        /// The collections start empty rather than null, so callers can add schedules and breaks at
        /// once. The company, user and day are fixed from the start, but their setters stay public.
        /// </summary>
        public UserCacheSchedule(Guid companyId, string userId, DateTime day)
        {
            Schedules = new List<Schedule>();
            ListOfBreaks = new List<BreakEntry>();
            CompanyId = companyId;
            UserId = userId;
            Day = day;
        }

        /// <summary>
        /// Builds absolute start and end date-times by adding ScheduleStart and ScheduleEnd to
        /// midnight of Day. Throws NoNullAllowedException when either time is missing, so callers
        /// must check both before calling.
        /// </summary>
        public DatesCompareModel GetDatesCompareModel()
        {
            if (ScheduleStart == null || ScheduleEnd == null)
            {
                throw new NoNullAllowedException("Schedule is null");
            }

            DatesCompareModel model = new DatesCompareModel()
            {
                StartDate = Day.Date.Add(ScheduleStart.Value),
                EndDate = Day.Date.Add(ScheduleEnd.Value)
            };

            // Overnight handling: a start of 22:00 and an end of 06:00 give Day 22:00 to the next
            // day 06:00. Equal times, such as 08:00 and 08:00, yield a full 24-hour span rather
            // than an empty one.
            if (model.StartDate >= model.EndDate)
                model.EndDate = model.EndDate.AddDays(1);

            return model;
        }
    }
}
