/*
 * Builds one read-only attendance row for a user, joining schedule and recorded work-time text
 * with the user's details.
 */
using Application.Core.Models;
using Domain.Helpers;

namespace Application.Controllers.Resources
{
    public class Attendance
    {
        /// <summary>
        /// Set from the user's id, so each row is keyed by its user.
        /// </summary>
        public string Key { get; init; }

        public AttendanceType Type { get; init; }

        public string ScheduleEventName { get; init; }

        public string ScheduleHours { get; init; }

        public string WorkTimes { get; init; }

        public string WorkTimesBeforeRound { get; init; }

        public string EventName { get; init; }

        public string WorkPlace { get; init; }

        public UserDetails User { get; init; }

        /// <summary>
        /// userDetails must not be null, since its Id is read for Key.
        /// </summary>
        public Attendance(UserDetails userDetails, AttendanceType attendanceType, string eventName,
            string scheduleDayName, string scheduleEventName, string scheduleHours, string workTimes,
            string workTimesBeforeRound, string workPlace)
        {
            User = userDetails;
            Type = attendanceType;
            Key = userDetails.Id;
            EventName = eventName;
            // The schedule event and day names are merged into one string joined by
            // Constants.DotPrefix(); the day name is kept nowhere else.
            ScheduleEventName = scheduleEventName + Constants.DotPrefix() + scheduleDayName;
            ScheduleHours = scheduleHours;
            WorkTimes = workTimes;
            WorkTimesBeforeRound = workTimesBeforeRound;
            WorkPlace = workPlace;
        }
    }
}
