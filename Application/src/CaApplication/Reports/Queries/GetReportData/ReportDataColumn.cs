using Domain.Enums;
using Domain.Hr;

namespace Application.CaApplication.Reports.Queries.GetReportData
{
    public class ReportDataColumn
    {
        public string? DataField { get; set; }
        public string? Caption { get; set; }
        public bool Visible { get; set; }
        public int? GroupIndex { get; set; }
        public int HrComponentId { get; set; }
        public int? HrComponentParentId { get; set; }
        public ComponentValueType ValueType { get; set; }
        public ReportItemType Type { get; set; }
        public string? Area { get; set; }

        public bool ChartValue { get; set; }

        public bool? Currency { get; set; }
        public bool? Multivalue { get; set; }
        public bool? Procent { get; set; }
        public bool? SumMultivalueAmounts { get; set; }
        public bool? PresentHoursAndMinutes { get; set; }

        /// <summary>
        /// Joins the two ids with an underscore, so a null parent adds nothing. Example:
        /// component 12 with parent 3 gives "12_3", and component 1 with parent 23 gives "1_23".
        /// </summary>
        public void GenerateDataFiled()
        {
            DataField = HrComponentParentId.HasValue ? $"{HrComponentId}_{HrComponentParentId}" : $"{HrComponentId}";
        }
    }
}
