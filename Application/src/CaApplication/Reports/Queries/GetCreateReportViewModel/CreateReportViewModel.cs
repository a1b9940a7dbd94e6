/*
 * Holds the state of the report-creation screen. It carries report metadata, origin and an
 * optional pivot summary type, plus the available categories, tabs, elements, role accesses and
 * group ids.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Domain.Enums;

namespace Application.CaApplication.Reports.Queries.GetCreateReportViewModel
{
    public class CreateReportViewModel
    {
        public string ReportName { get; set; }
        public string ReportCategory { get; set; }
        public string ReportDescription { get; set; }
        public ReportOrigin Origin { get; set; }
        public DxPivotGridSummaryType? SummaryType { get; set; }

        /// <summary>
        /// The collections all start empty, so a fresh model serializes them as empty arrays rather
        /// than null.
        /// </summary>
        public ICollection<string> Categories { get; set; } = new List<string>();
        public List<CreateReportTab> Tabs { get; set; } = new List<CreateReportTab>();
        public List<CreateReportElement> Elements { get; set; } = new List<CreateReportElement>();
        public List<ReportAccessRoleItem> RoleAccesses { get; set; } = new List<ReportAccessRoleItem>();
        public List<int> GroupIds { get; set; } = new List<int>();

        /// <summary>
        /// With System.Text.Json this property is left out of the output when null, instead of
        /// being written as null.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public IReportColumnsVisibility HiddenColumns { get; set; }

        /// <summary>
        /// The same rule applies: it is omitted from the JSON when no filter type is set.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public UserFilterType? UserFilter { get; set; }
    }
}
