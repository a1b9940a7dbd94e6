/*
 * Holds one queued reminder notification for a company user and a given day, with a factory that
 * fills in the email defaults.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Domain.WorkTimes
{
    public class WorkTimeNotification
    {
        public int Id { get; set; }
        public Guid CompanyId { get; set; }
        public Company Company { get; set; }
        public DateTime Day { get; set; }
        public WorkTimeNotificationProvider Provider { get; set; }
        public WorkTimeNotificationType Type { get; set; }
        [Required]
        public string To { get; set; }
        [Required]
        public string UserId { get; set; }
        public DateTime? SendDate { get; set; }
        /// <summary>
        /// Set from local time (DateTime.Now) when the object is constructed, not when it is saved.
        /// </summary>
        public DateTime CreatedDate { get; set; } = DateTime.Now;
        public string Error { get; set; }

        /// <summary>
        /// Always picks Email as the provider and NoWorkTimeReminder as the type, and leaves To
        /// unset, so the caller has to assign To before the Required check can pass.
        /// </summary>
        public static WorkTimeNotification Create(Guid companyId, string userId, DateTime day)
        {
            return new WorkTimeNotification()
            {
                CompanyId = companyId,
                Day = day,
                UserId = userId,
                Provider = WorkTimeNotificationProvider.Email,
                Type = WorkTimeNotificationType.NoWorkTimeReminder,
            };
        }
    }
}
