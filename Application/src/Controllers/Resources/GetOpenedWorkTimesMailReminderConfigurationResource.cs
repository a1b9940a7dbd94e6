/*
 * Reminder settings for open work times: an enabled flag, day and schedule-time tolerances, role
 * ids, and flags for which managers of an entrance get mail. Extra recipient roles are listed
 * separately.
 */
using System.Collections.Generic;

namespace Application.Controllers.Resources
{
    public class GetOpenedWorkTimesMailReminderConfigurationResource
    {
        public bool Enabled { get; set; }

        public int DayTolerance { get; set; }

        public int ScheduleTimeTolerance { get; set; }

        public List<int> RoleIds { get; set; }

        public int Id { get; set; }

        public bool SendMailToUserWhenEntranceDepartmentManager { get; set; }

        public bool SendMailToUserWhenEntranceReferenceManager { get; set; }

        public bool SendMailToUserWhenEntranceLocationManager { get; set; }

        public bool SendMailToUserWhenEntranceCompanyManager { get; set; }

        /// <summary>
        /// Both role lists start empty, this one through its initializer and RoleIds through the
        /// constructor, so neither is null after construction.
        /// </summary>
        public List<int> SendMailToUserRoles { get; set; } = new();

        public GetOpenedWorkTimesMailReminderConfigurationResource()
        {
            RoleIds = new List<int>();
        }
    }
}
