/*
 * Names the three column lists used when creating a report: available, visible and hidden.
 */
namespace Application.CaApplication.Reports.Queries.GetCreateReportViewModel;

public enum CreateReportElementSide
{
    AvailableColumns,
    VisibleColumns,
    HiddenColumns
}
