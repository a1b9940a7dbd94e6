/*
 * Describes one report column: display name, category, starting side, value type, source module,
 * and an Id computed from its column type.
 */
using Domain.Enums;
using Domain.Hr;

namespace Application.CaApplication.Reports.Common
{
    public class ReportColumnBrief
    {
        /// <summary>
        /// Negates the enum value, e.g. a column type with value 12 yields Id -12, so Ids stay
        /// distinct as long as column types do.
        /// </summary>
        public int Id => (int)ReportColumnType * -1;
        public ReportColumnType ReportColumnType { get; set; }
        public Queries.GetCreateReportViewModel.CreateReportElementSide Side { get; set; }
        public ComponentValueType ValueType { get; init; }
        public string Name { get; set; }
        public string Category { get; set; }
        public ReportColumnModule Module { get; set; }

        public ReportColumnBrief(string name, string category, ReportColumnType reportColumnType, Queries.GetCreateReportViewModel.CreateReportElementSide side, ComponentValueType valueType, ReportColumnModule module)
        {
            Name = name;
            Category = category;
            ReportColumnType = reportColumnType;
            Side = side;
            ValueType = valueType;
            Module = module;
        }
    }
}
