/*
 * One reminder entry: a user's id, display name, department and the day it concerns.
 */
namespace Application.Core.Repositories.Calendar
{
    public class WorkTimeReminderModel
    {
        public string UserId { get; set; }
        public string DisplayName { get; set; }
        public string Department { get; set; }
        /// <summary>
        /// Only the Date part is used when reminders are grouped.
        /// </summary>
        public DateTime Day { get; set; }
    }
}
