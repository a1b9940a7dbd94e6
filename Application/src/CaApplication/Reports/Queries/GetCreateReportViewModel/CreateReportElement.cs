/*
 * Carries one selectable report element, linking it to a parent and optionally to an HR component,
 * with typing, placement and grouping flags.
 */
using Domain.Enums;
using Domain.Hr;

namespace Application.CaApplication.Reports.Queries.GetCreateReportViewModel
{
    public class CreateReportElement
    {
        public string Name { get; set; }
        public string ParentName { get; set; }
        public int? HrComponentId { get; set; }
        public int? HrComponentParentId { get; set; }
        /// <summary>
        /// Init-only, so unlike the other properties it is fixed once the object initializer ends.
        /// </summary>
        public ComponentValueType ValueType { get; init; }
        public ReportColumnType ColumnType { get; set; }
        public CreateReportElementSide Side { get; set; }
        public ReportItemType Type { get; set; }
        public string Area { get; set; }
        public bool Grouped { get; set; } = false;
        public bool ChartValue { get; set; } = false;
    }
}
