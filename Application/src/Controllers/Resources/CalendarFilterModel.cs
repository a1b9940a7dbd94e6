/*
 * Holds the criteria for a calendar query: the year and month, toggles for which layers to include
 * and how to show hours, plus lists of users, groups, application statuses and types to narrow the
 * result.
 */
using System.Collections.Generic;
using Domain;
using Domain.Common;
using Domain.Enums;

namespace Application.Controllers.Resources
{
    public class CalendarFilterModel
    {
        public int Year { get; set; }

        public int Month { get; set; }

        public bool ShowDisabled { get; set; }

        public bool ShowSchedule { get; set; }

        public bool ShowRcp { get; set; }

        public bool ShowApplications { get; set; }

        public bool ConvertHours { get; set; }

        public bool HideZero { get; set; }
        
        public bool FilterNoWorkTimeEvent { get; set; }

        /// <summary>
        /// Lists start empty rather than null, so a request that omits them still yields usable
        /// collections.
        /// </summary>
        public List<string> UserIds { get; set; } = new List<string>();

        public List<int> GroupIds { get; set; } = new List<int>();

        public string Language { get; set; }

        /// <summary>
        /// Null when no single day is picked.
        /// </summary>
        public UnixTimestamp? SelectedDay { get; set; }

        public List<ApplicationStatus> FilteredApplicationStatuses { get; set; } = new List<ApplicationStatus>();
        
        public List<int> FilteredApplicationTypes { get; set; } = new List<int>();

        public bool ShowCompanyCalendar { get; set; }

        public bool ShowDepartmentCalendar { get; set; }
    }
}
