/*
 * One choosable report entry in a tab, with display details, origin, report type, a selection flag
 * and its own features.
 */
using Domain.Enums;
using System.Collections.Generic;

namespace Application.CaApplication.Reports.Queries.GetCreateReportViewModel
{
    public class CreateReportTabItem
    {
        public string Name { get; set; }
        public string Icon { get; set; }
        public ReportOrigin Origin { get; set; }
        public ReportType Type { get; set; }
        public bool Selected { get; set; }

        /// <summary>
        /// Initialised to an empty list rather than null.
        /// </summary>
        public ICollection<CreateReportTabItemFeatures> Features { get; set; } = new List<CreateReportTabItemFeatures>();
    }
}
