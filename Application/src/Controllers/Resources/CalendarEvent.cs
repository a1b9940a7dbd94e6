/*
 * Describes one entry shown on a calendar day, with its type, date and range, start, end and
 * summed times, colors, status, ERP sync state and display hints. Properties are flat and mostly
 * optional; since Newtonsoft.Json skips nulls, only what a given event fills in is sent to the
 * client.
 */
using System;
using System.Collections.Generic;
using Application.Core.Models.Enums;
using Domain;
using Domain.Common;
using Newtonsoft.Json;

namespace Application.Controllers.Resources
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class CalendarEvent
    {
        public int EventId { get; set; }

        public string ScheduleTooltip { get; set; }

        public string EventName { get; set; }
        
        public string DayName { get; set; }

        public string OwnerName { get; set; }

        public string OwnerId { get; set; }

        public string DeputyName { get; set; }

        public CalendarEventType Type { get; set; }

        public UnixTimestamp Date { get; set; }

        public string TimeStart { get; set; }

        public string TimeEnd { get; set; }

        public string TimeSum { get; set; }

        public int Priority { get; set; }

        public string Color { get; set; }

        /// <summary>
        /// White text is the default unless a caller sets another color.
        /// </summary>
        public string FontColor { get; set; } = "#ffffff";

        public string BackgroundColor { get; set; }

        public string StatusColor { get; set; }

        public string Status { get; set; }

        public bool FirstDay { get; set; }

        public bool DayOff { get; set; }

        public int DaysLeft { get; set; }

        public bool Attachments { get; set; }

        /// <summary>
        /// Nullable so that an unset flag is omitted rather than sent as false.
        /// </summary>
        public bool? Invalid { get; set; }

        public DayOfWeek DayOfWeek { get; set; }

        /// <summary>
        /// Start date of event
        /// </summary>
        public UnixTimestamp EventStartDate { get; set; }

        public UnixTimestamp EventEndDate { get; set; }

        public string Sum { get; set; }
        
        public string WorkTime { get; set; }

        public ICollection<Schedule> Schedules { get; set; }

        public ErpStatus ErpStatus { get; set; }

        public string ErpError { get; set; }
        
        public string ScheduleId { get; set; }
        
        /// <summary>
        /// Null means no conflict value was set, and the property is then left out of the JSON.
        /// </summary>
        public bool? ApplicationWorkTimeConflict { get; set; }
        
        public bool Temp { get; set; }
        
        public TimeSpan? WorkTimeSum { get; set; }
        
        public string Icon { get; set; }
        
        public WorkTimeType? TimeType { get; set; }

        public CalendarEventDisplayType DisplayType { get; set; }
        public bool Asterisk { get; set; }
        public string Substantiation { get; set; }
        public bool SynchronizedWithErp { get; set; }

        /// <summary>
        /// WorkTimeSum starts at zero instead of null, so it is serialized as a zero duration
        /// unless set to null; Schedules starts as an empty list.
        /// </summary>
        public CalendarEvent()
        {
            Schedules = new List<Schedule>();
            WorkTimeSum = TimeSpan.Zero;
        }
    }
}
