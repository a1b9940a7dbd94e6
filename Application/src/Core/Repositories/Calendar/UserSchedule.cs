/*
 * Plain data for one day of a user's schedule pattern. It holds the pattern period and day index,
 * an offset and an optional global start date, start and end times, the work and break lengths,
 * display name and colours, day flags, priority and ownership. Work time appears both as a string
 * and as a TimeSpan.
 */
using System;
using Domain.Enums;

namespace Application.Core.Repositories.Calendar
{
    public class UserSchedule
    {
        public int Offset { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? GlobalStartDate { get; set; }

        public int PatternPeriodId { get; set; }

        public int DayIndex { get; set; }
        public string UserId { get; set; }

        public TimeSpan? StartTime { get; set; }

        public TimeSpan? EndTime { get; set; }

        public string Name { get; set; }

        public string Color { get; set; }

        public string WorkTime { get; set; }

        public TimeSpan? WorkTimeSpan { get; set; }
        public TimeSpan? BreakTimeSpan { get; set; }

        public string Sum { get; set; }

        public string BackgroundColor { get; set; }

        public bool DayOff { get; set; }

        public bool Holiday { get; set; }

        public bool Sunday { get; set; }

        public int Priority { get; set; }

        /// <summary>
        /// Nullable, so a schedule may have no stated owner. ScheduleType is an int rather than an
        /// enum.
        /// </summary>
        public ScheduleBelongs? ScheduleBelongs { get; set; }

        public int? ScheduleType { get; set; }
    }
}
