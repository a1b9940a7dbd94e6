/*
 * Base for a user's application: owner, optional deputy, status, a date range and an optional
 * start and end time. Work time comes from the time window or, failing that, from schedule hours
 * passed in. A positive DecreaseTimeBalanceLimit, in minutes, is deducted from that time, and
 * DecreaseTimeBalance flips its sign.
 */
using System.ComponentModel.DataAnnotations;
using Domain.Enums;
using Domain.Helpers;

namespace Domain.Abstractions
{
    public abstract class UserApplicationCore : BaseEntity
    {
        public int ApplicationId { get; set; }

        [Required]
        public string OwnerId { get; set; } = null!; // kod pracownika lub @username

        public string? DeputyId { get; set; } // accounts.user_id

        public ApplicationStatus Status { get; set; }

        public bool DecreaseTimeBalance { get; set; } = false;
        public int DecreaseTimeBalanceLimit { get; set; } = 0;

        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }

        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public DateTime? GetStartTime()
        {
            return StartTime;
        }

        public DateTime? GetEndTime()
        {
            return EndTime;
        }

        public string? GetStartTimeString()
        {
            return StartTime.ToShortTime();
        }

        public string? GetEndTimeString()
        {
            return EndTime.ToShortTime();
        }

        /// <summary>
        /// True only when both times are set and DecreaseTimeBalanceLimit is above 0. The raw,
        /// uncut difference is what gets checked.
        /// </summary>
        public bool WorkTimeLimitReached()
        {
            TimeSpan? workTime = GetWorkTime(true);
            return workTime != null && LimitReached((TimeSpan)workTime, out _);
        }

        public TimeSpan? GetWorkTime(bool onlyTimeDifference = false)
        {
            if (HasTime() == false)
                return null;

            // Example: 08:00 to 10:00 with limit 30 gives 90 minutes, or -90 when
            // DecreaseTimeBalance is set. A duration at or under the limit becomes zero. An end
            // before the start gives a negative span.
            TimeSpan? result = EndTime!.Value - StartTime!.Value;
            if (onlyTimeDifference)
                return result;

            if (LimitReached((TimeSpan)result, out TimeSpan truncatedWorkTime))
                result = truncatedWorkTime;

            return DecreaseTimeBalance ? result * -1 : result;
        }

        public TimeSpan? GetWorkTime(TimeSpan? scheduleHours)
        {
            // The object's own time window wins and comes back already cut and signed. Schedule
            // hours are used only when a time is missing, and a null input stays null through the
            // negation.
            TimeSpan? result = GetWorkTime();
            if (result != null)
                return result;

            result = scheduleHours;
            if (result != null && LimitReached((TimeSpan)result, out TimeSpan truncatedWorkTime))
                result = truncatedWorkTime;

            return DecreaseTimeBalance ? result * -1 : result;
        }

        private bool LimitReached(TimeSpan workTime, out TimeSpan truncatedWorkTime)
        {
            truncatedWorkTime = TimeSpan.Zero;
            // With a positive limit, one of the two branches always matches, so the method returns
            // true and the cut is max(0, minutes minus limit). A limit of 0 or below returns false
            // with a zero cut.
            if (DecreaseTimeBalanceLimit > 0)
            {
                if (workTime.TotalMinutes <= DecreaseTimeBalanceLimit)
                {
                    truncatedWorkTime = TimeSpan.Zero;
                    return true;
                }
                else if (workTime.TotalMinutes > DecreaseTimeBalanceLimit)
                {
                    truncatedWorkTime = TimeSpan.FromMinutes(workTime.TotalMinutes - DecreaseTimeBalanceLimit);
                    return true;
                }
            }
            return false;
        }

        public bool HasTime()
        {
            return StartTime is not null && EndTime is not null;
        }

        public bool IsDeputy(string userId)
        {
            // This guard stops a null userId from matching a null DeputyId.
            if (string.IsNullOrEmpty(userId))
                return false;

            return DeputyId == userId;
        }

        public bool Rejected()
        {
            return Status is ApplicationStatus.Anulowany or ApplicationStatus.Odrzucony;
        }
    }
}
