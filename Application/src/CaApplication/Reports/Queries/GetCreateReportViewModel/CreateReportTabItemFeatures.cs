/*
 * A selectable report feature option, with display name, icon, feature value and selection state.
 */
using Domain.Enums;

namespace Application.CaApplication.Reports.Queries.GetCreateReportViewModel
{
    public class CreateReportTabItemFeatures
    {
        public string Name { get; set; }
        public string Icon { get; set; }
        public ReportFeature Feature { get; set; }
        public bool Selected { get; set; }
    }
}
